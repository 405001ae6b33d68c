/*
 * Tints a HUD texture by whether an enemy is in the aim line. Start schedules SetHud every 0.3
 * seconds after a 0.5 second delay, and SetHud picks one of two colors.
 */
using UnityEngine;

[System.Serializable]
public class ChangeGuiColor : MonoBehaviour {

	public Color notAimColor= new Color(0.3f,0.3f,0.3f,1.0f);
	public Color onEnemyColor= new Color(0.3f,0.3f,0.3f,1.0f);
	public LayerMask layerMaskEnemy;
	public GUITexture hud;
	
	public virtual void OnDrawGizmos() {
		Vector3 trueFwd= transform.TransformDirection(Vector3.forward) * 300;
		Gizmos.color= Color.green;
		Gizmos.DrawRay(transform.position, trueFwd);
	}
	
	public virtual void SetHud() {
		RaycastHit hit;
		Vector3 fwd= transform.TransformDirection(Vector3.forward);
		// The ray starts at the parent's position but follows this object's forward axis, so the
		// object needs a parent. It reaches up to 300 units and hits only the enemy layers.
		Vector3 pos= transform.parent.position;
		if (Physics.Raycast(pos, fwd, out hit, 300, layerMaskEnemy.value)) hud.guiTexture.color= onEnemyColor;
		else hud.guiTexture.color= notAimColor;
	}
	
	public virtual void Start() {
		InvokeRepeating("SetHud", 0.5f, 0.3f);
	}
}
