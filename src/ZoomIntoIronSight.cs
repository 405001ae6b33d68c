/*
 * Switches between the start and end objects from an on-screen button and tints the aim HUD when
 * the view points at an enemy. Awake shows start, hides end and sizes the button from the screen.
 * OnGUI flips the shared static isZoomed on a click and applies the matching objects and HUD
 * visibility on every GUI call. Start schedules SetHud, which raycasts forward to pick the HUD
 * color.
 */
using UnityEngine;

[System.Serializable]
public class ZoomIntoIronSight : MonoBehaviour
{
	public GameObject start;
	public GameObject end;
	public Texture btnTexture;
	public int x = 10;
	public int y = 10;
	public GUIStyle customButton;
	private int buttonSize = 50;
	public static bool isZoomed;

	public GUITexture AimHud;
	public Color notAimColor = new Color(0.3f, 0.3f, 0.3f, 1f);
	public Color onEnemyColor = new Color(0.3f, 0.3f, 0.3f, 1f);
	public LayerMask layerMaskEnemy;

	public virtual void Awake()
	{	
		start.SetActiveRecursively(true);
		end.SetActiveRecursively(false);

		// On a 1920x1080 screen the button sits at (1728, 864) and is 162 pixels square.
		x = (int)(Screen.width * 0.9f);
		y = (int)(Screen.height * 0.8f);
		buttonSize = (int)(Screen.height * 0.15f);
	}

	public virtual void Start()
	{
		// SetHud first runs after 0.5 s, then every 0.3 s.
		InvokeRepeating("SetHud", 0.5f, 0.3f);
	}

	public virtual void OnGUI () {
		if (GUI.Button (new Rect (x,y, buttonSize, buttonSize), btnTexture, customButton))
		{
			isZoomed = !isZoomed;

		}
		
		if (isZoomed == true)
		{
			start.SetActiveRecursively(false);
			end.SetActiveRecursively(true);
			AimHud.gameObject.active = false;
		}

		else
		{

			start.SetActiveRecursively(true);
			end.SetActiveRecursively(false);
			AimHud.gameObject.active = true;
		}

	}

	public virtual void ZoomOut()// developer testing
	{
		isZoomed = false;
		
		print ("zoom out");
	}

	public virtual void SetHud() // sets the hud red if hovering over an enemy
	{
		RaycastHit hit;
		Vector3 fwd = transform.TransformDirection(Vector3.forward);
		Vector3 rayPos = transform.parent.position;

		// The ray starts at the parent's position, points along this object's forward, reaches 300
		// units and hits only layers in layerMaskEnemy.
		if ( Physics.Raycast (rayPos, fwd, out hit, 300, layerMaskEnemy.value) )
		{
			AimHud.guiTexture.color = onEnemyColor;
		}
		else
		{
			AimHud.guiTexture.color = notAimColor;
		}
	}
}
