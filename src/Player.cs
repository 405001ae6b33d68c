using UnityEngine;

/// <summary>
/// The player's weapon slots and the selected one, its HUD and its health. Slot 0 is the
/// player's own slot; the others hold guns.
/// </summary>
[System.Serializable]
public class Player : MonoBehaviour
{
	[System.Serializable]
	public class WeaponSlot
	{
		public bool hasWeapon;
		public UniversalGun weapon;
	}

	[System.Serializable]
	public class PlayerGUI
	{
		public GUITexture crosshairGUI;
	}

	public int currentWeapon;
	public WeaponSlot[] weapons = { new WeaponSlot() };
	public PlayerGUI playerGUI = new PlayerGUI();
	public FPSPlayer playerHealth;

	const float throwSpeed = 3.0f;

	/// <summary>
	/// Throws the slot's weapon away: it leaves the player (3 units per second forward if it has a
	/// rigidbody) and the slot no longer has it. selectFirst then selects slot 0.
	/// </summary>
	public virtual void Drop(int slot, bool selectFirst)
	{
		UniversalGun gun = weapons[slot].weapon;
		weapons[slot].hasWeapon = false;
		weapons[slot].weapon = null;
		if (gun != null)
		{
			gun.transform.parent = null;
			if (gun.rigidbody != null)
				gun.rigidbody.velocity = transform.forward * throwSpeed;
		}
		if (selectFirst)
			currentWeapon = 0;
	}
}
