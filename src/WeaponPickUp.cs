/*
 * Each frame casts a ray forward from the parent's position, up to distance, against the weapon
 * layers. On a hit it reads the weapon number from the hit object, shows the matching pickup
 * button, and checks the buttons for a tap to switch which weapon model is active. Update writes
 * showWeaponGui and setElement, and WeaponSelectorGUI reads them. Start enables the starting
 * weapon chosen by index.
 */
using UnityEngine;

[System.Serializable]
public class WeaponPickUp : MonoBehaviour
{
	public LayerMask layerMaskWeapon;
	/// <summary>
	/// Start and WeaponPick switch Glock, Scorpion, MP5, Remington, M16A4 and Ak47, and each choice
	/// turns one model on and the other five off.
	/// </summary>
	public GameObject Glock;
	public GameObject Scorpion;
	public GameObject MP5;
	public GameObject Remington;
	public GameObject M16A4;
	public GameObject Ak47;
	public GameObject MG36;
	public GameObject AA12;
 	
	/// <summary>
	/// There is one button per selectable weapon. WeaponSelectorGUI shows at most one of them, and
	/// WeaponPick reads their tapCount.
	/// </summary>
	public Joystick1 m16a4Gui; 
	public Joystick1 glockGui;
	public Joystick1 scorpionGui;
	public Joystick1 mp5Gui;
	public Joystick1 remingtonGui;
	public Joystick1 AK47Gui;

	/// <summary>
	/// After every switch, this root gets the ChangeUpA and ZoomOut broadcasts, which reach its own
	/// scripts and its children's.
	/// </summary>
	public GameObject Weapons;
	
	/// <summary>
	/// Holds the weapon number from the last hit. Values 0 to 5 select a button, and 20, set when
	/// nothing is hit, matches none.
	/// </summary>
	private int setElement; 
	/// <summary>
	/// Reach in world units, shared by the ray in Update and the gizmo.
	/// </summary>
	private float distance = 2;
	private bool showWeaponGui;
	/// <summary>
	/// Sets the starting weapon, with the same numbering as setElement: 0 Glock, 1 M16A4, 2
	/// Scorpion, 3 MP5, 4 Remington, 5 Ak47. Any other value enables none of them.
	/// </summary>
	public int index = 1;
    
	public virtual void  Start (){
		if (index == 0 )  Glock.gameObject.SetActiveRecursively(true);
		if (index == 1 )  M16A4.gameObject.SetActiveRecursively(true);
		if (index == 2 ) Scorpion.gameObject.SetActiveRecursively(true);
		if (index == 3 ) MP5.gameObject.SetActiveRecursively(true);
		if (index == 4 )  Remington.gameObject.SetActiveRecursively(true);
		if (index == 5 ) Ak47.gameObject.SetActiveRecursively(true);
		}
	
	public virtual void  OnDrawGizmos (){
		// Draws the forward ray in the editor from this object's own position, while the ray in
		// Update starts at the parent's position.
		Vector3 direction = transform.TransformDirection(Vector3.forward) * distance;
		Gizmos.color = Color.blue;
		Gizmos.DrawRay(transform.position, direction);
	}
	
	public virtual void  Update (){
		
		// This first call uses the flags left by the previous frame. The call after the raycast
		// refreshes them for the current hit.
		WeaponSelectorGUI();
		RaycastHit hit =new RaycastHit();
		Vector3 forward = transform.TransformDirection(Vector3.forward);
	// The ray starts at the parent's position, so this object needs a parent, but its direction
	// follows this object's own facing.
	Vector3 position = transform.parent.position;
		
		
		if (Physics.Raycast(position, forward, out hit, distance, layerMaskWeapon.value)){
			showWeaponGui = true;
			// Reading setWeapon throws if the hit object has no WeaponIndex component.
			WeaponIndex weaponNumber = (WeaponIndex)hit.transform.GetComponent("WeaponIndex");
			setElement = weaponNumber.setWeapon; 
			
			WeaponSelectorGUI();
			// Taps are checked only while the ray is hitting a weapon.
			WeaponPick();
			}
		else { 
		showWeaponGui = false;
			setElement = 20;
			}
			}
	
	/// <summary>
	/// While a weapon is in reach, shows only the button whose number equals setElement. Otherwise
	/// it hides all six. A setElement outside 0 to 5 while in reach leaves the buttons as they
	/// were.
	/// </summary>
	public virtual void  WeaponSelectorGUI (){
		if ( showWeaponGui) {
			if (setElement == 0)   {
				m16a4Gui.gameObject.active = false;
				glockGui.gameObject.active = true;
				scorpionGui.gameObject.active = false;
				mp5Gui.gameObject.active = false;
				remingtonGui.gameObject.active = false;
				AK47Gui.gameObject.active = false;
				}
			if (setElement == 1)   {
				m16a4Gui.gameObject.active = true;
				glockGui.gameObject.active = false;
				scorpionGui.gameObject.active = false;
				mp5Gui.gameObject.active = false;
				remingtonGui.gameObject.active = false;
				AK47Gui.gameObject.active = false;
				}
				
			if (setElement == 2)   {
				m16a4Gui.gameObject.active = false;
				glockGui.gameObject.active = false;
				scorpionGui.gameObject.active = true;
				mp5Gui.gameObject.active = false;
				remingtonGui.gameObject.active = false;
				AK47Gui.gameObject.active = false;
				}
				
			if (setElement == 3)   {
				m16a4Gui.gameObject.active = false;
				glockGui.gameObject.active = false;
				scorpionGui.gameObject.active = false;
				mp5Gui.gameObject.active = true;
				remingtonGui.gameObject.active = false;
				AK47Gui.gameObject.active = false;
				}
				
			if (setElement == 4)   {
				m16a4Gui.gameObject.active = false;
				glockGui.gameObject.active = false;
				scorpionGui.gameObject.active = false;
				mp5Gui.gameObject.active = false;
				remingtonGui.gameObject.active = true;
				AK47Gui.gameObject.active = false;
				}
			if (setElement == 5)   {
				m16a4Gui.gameObject.active = false;
				glockGui.gameObject.active = false;
				scorpionGui.gameObject.active = false;
				mp5Gui.gameObject.active = false;
				remingtonGui.gameObject.active = false;
				AK47Gui.gameObject.active = true;
				}
			}			
		else {
			m16a4Gui.gameObject.active = false;
			glockGui.gameObject.active = false;
			scorpionGui.gameObject.active = false;
			mp5Gui.gameObject.active = false;
			remingtonGui.gameObject.active = false;
			AK47Gui.gameObject.active = false;
			}
		}
	
	
	/// <summary>
	/// Each block checks one button. If several report a tap count of 1 in the same frame, the
	/// later block decides the final state, so the Ak47 button takes precedence.
	/// </summary>
	public virtual void  WeaponPick (){
		if (glockGui.tapCount == 1)   {
			Glock.gameObject.SetActiveRecursively(true);
			M16A4.gameObject.SetActiveRecursively(false);
			Scorpion.gameObject.SetActiveRecursively(false);
			MP5.SetActiveRecursively(false);
			Remington.SetActiveRecursively(false);
			Ak47.SetActiveRecursively(false);
			Weapons.BroadcastMessage("ChangeUpA");
			Weapons.BroadcastMessage("ZoomOut");
			}
				
		if (m16a4Gui.tapCount == 1) {
			Glock.gameObject.SetActiveRecursively(false);
			M16A4.gameObject.SetActiveRecursively(true);
			Scorpion.gameObject.SetActiveRecursively(false);
			MP5.SetActiveRecursively(false);
			Remington.SetActiveRecursively(false);
			Ak47.SetActiveRecursively(false);
			Weapons.BroadcastMessage("ChangeUpA");
			Weapons.BroadcastMessage("ZoomOut");
			}
			
		if (scorpionGui.tapCount == 1) {
			Glock.gameObject.SetActiveRecursively(false);
			M16A4.gameObject.SetActiveRecursively(false);
			Scorpion.gameObject.SetActiveRecursively(true);
			MP5.SetActiveRecursively(false);
			Remington.SetActiveRecursively(false);
			Ak47.SetActiveRecursively(false);
			Weapons.BroadcastMessage("ChangeUpA");
			Weapons.BroadcastMessage("ZoomOut");
			}
		
		if (mp5Gui.tapCount == 1) {
			Glock.gameObject.SetActiveRecursively(false);
			M16A4.gameObject.SetActiveRecursively(false);
			Scorpion.gameObject.SetActiveRecursively(false);
			MP5.SetActiveRecursively(true);
			Remington.SetActiveRecursively(false);
			Ak47.SetActiveRecursively(false);
			Weapons.BroadcastMessage("ChangeUpA");
			Weapons.BroadcastMessage("ZoomOut");
			}
			
		if (remingtonGui.tapCount == 1) {
			Glock.gameObject.SetActiveRecursively(false);
			M16A4.gameObject.SetActiveRecursively(false);
			Scorpion.gameObject.SetActiveRecursively(false);
			MP5.SetActiveRecursively(false);
			Remington.SetActiveRecursively(true);
			Ak47.SetActiveRecursively(false);
			Weapons.BroadcastMessage("ChangeUpA");
			Weapons.BroadcastMessage("ZoomOut");
			}
			
		if (AK47Gui.tapCount == 1) {
			Glock.gameObject.SetActiveRecursively(false);
			M16A4.gameObject.SetActiveRecursively(false);
			Scorpion.gameObject.SetActiveRecursively(false);
			MP5.SetActiveRecursively(false);
			Remington.SetActiveRecursively(false);
			Ak47.SetActiveRecursively(true);
			Weapons.BroadcastMessage("ChangeUpA");
			Weapons.BroadcastMessage("ZoomOut");
			}
			}
	}
