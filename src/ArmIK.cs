using UnityEngine;

/// <summary>
/// Snaps each arm's hand to its weapon grip: the hand moves adjustment of the way (0 none, 1 all)
/// to aimWeapon's position and rotation, after the animation of the frame.
/// </summary>
[System.Serializable]
public class ArmIK : MonoBehaviour
{
	[System.Serializable]
	public class Arm
	{
		public Transform hand;
		public Transform aimWeapon;
		public float adjustment;
	}

	public Arm[] arms = { new Arm() };

	public virtual void LateUpdate()
	{
		foreach (Arm arm in arms)
		{
			if (arm.hand == null || arm.aimWeapon == null || arm.adjustment <= 0)
				continue;
			float a = Mathf.Clamp01(arm.adjustment);
			arm.hand.position = Vector3.Lerp(arm.hand.position, arm.aimWeapon.position, a);
			arm.hand.rotation = Quaternion.Slerp(arm.hand.rotation, arm.aimWeapon.rotation, a);
		}
	}
}
