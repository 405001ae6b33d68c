using UnityEngine;

[System.Serializable]
public class AIWeapons : MonoBehaviour
{
	/// <summary>
	/// The AI's selected weapon; AIAnimation picks its clips by it.
	/// </summary>
	public int weaponIndex;
}
