/*
 * Reads input each frame: Fire1 broadcasts Fire to this object and its children, and keys 1 and 2
 * activate the first or second child while deactivating the others.
 */
using UnityEngine;

[System.Serializable]
public class PlayerWeaponsP : MonoBehaviour
{
	public virtual void Awake()
	{
		SelectWeapon(0);
	}

	public virtual void Update()
	{
		if( Input.GetButton("Fire1") )
			BroadcastMessage("Fire");
			
		if( Input.GetKeyDown("1") )
			SelectWeapon(0);
		else if( Input.GetKeyDown("2") )
			SelectWeapon(1);
	}

	public virtual void SelectWeapon( int index )  //selects the machine gun
	{
		for (int i=0; i<transform.childCount; i++)	
			if (i == index)
				transform.GetChild(i).gameObject.SetActiveRecursively(true);		
			else	
				transform.GetChild(i).gameObject.SetActiveRecursively( false );
	}
}
