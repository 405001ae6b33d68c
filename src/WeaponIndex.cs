/*
 * Holds a single integer, setWeapon, which defaults to 1.
 */
using UnityEngine;

[System.Serializable]
public class WeaponIndex : MonoBehaviour {

	public int setWeapon= 1;
	
	public virtual void Main() {
	}
}
