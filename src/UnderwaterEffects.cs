using UnityEngine;
//Make sure that our script appears in the Add Component dialog under the "Miscellaneous" category
[AddComponentMenu ("Shooter Engine/Misc/Underwater Effects")]
//Attach this script to a camera or a player object. This script will look for camera in the scene
public class UnderwaterEffects : MonoBehaviour
{
	//This will be the level of you primary water surface
	public float waterLevel;
	//These array accepts names of script which you want to enable underwater. For example - blur filter
	public string[] underwaterEffects = new string[] {
		"BlurEffect",
		"TwirlEffect"
	};
	//These array accepts names of script which you want to disable underwater. For example - glow
	public string[] disableEffects;
	//A water surface that you will see when below water
	public Renderer underwaterSurface;
	//this object that will be above the waterSurface (this is the usual water surface). This is optional, make
	//this value null if you do not want this feature.
	public Renderer waterSurface;
	//Audio that will be played while above the water surface
	public AudioClip aAudio;
	//A specific object that will have it's audio source enabled while above the water.
	public GameObject aAudioObject;
	//Audio that will be played while under water
	public AudioClip uAudio;
	//This variable will store the color of underwater surface
	public Color uColor = new Color (1, 1, 1, 1);
	//Underwater density
	public float uDensity = 0.05f;
	/// <summary>
	/// Start sets this to the opposite of the camera's side of the water. The first Update then
	/// applies that side's audio, fog and effects.
	/// </summary>
	[HideInInspector]
	public bool belowWater = true;
	
	//Default fog settings
	private Color aColor = new Color (1, 1, 1, 1);
	private float aDensity = 0.008f;
	
	/// <summary>
	/// Fixed distance between the chosen water level and the surface object. It lets the level
	/// follow the surface when the surface moves.
	/// </summary>
	private float offset;
	
	private Transform waterTransform;
	//A reference to the current camera
	private Transform currCamera;
	//A reference to the current camera's audioSource
	private AudioSource currAudio;
	
	//A single reference to our underwater effect (script)
	private MonoBehaviour uEffect;
	//...and disable effect (script)
	private MonoBehaviour dEffect;
	
	/// <summary>
	/// Runs once. Fog captured here becomes the above-water fog, so fog settings changed elsewhere
	/// later are overwritten when the camera surfaces.
	/// </summary>
	void Start ()
	{
		currCamera = Camera.main.transform;
		// This may be null. Every later use checks it before touching the audio source.
		currAudio = currCamera.audio;
		//A little bit of offseting for our water level
		if (waterSurface != null) {
			waterTransform = waterSurface.transform;
			// Example: waterLevel 10 and a surface at y 8 give offset 2. If the surface rises to
			// 9, the level becomes 11.
			offset = waterLevel - waterTransform.position.y;
			waterLevel = waterTransform.position.y + offset;
		}
		//Some simple logic to know where the player is at
		if (waterLevel < currCamera.position.y)
			belowWater = true;
		else
			belowWater = false;
		
		//Save the default settings of our scene
		aDensity = RenderSettings.fogDensity;
		aColor = RenderSettings.fogColor;
	}
	
	void Update ()
	{
		//Always update the water level value if there is a water surface designated
		if (waterSurface != null) {
			waterLevel = waterTransform.position.y + offset;
		}
		//If the camera went above the water surface
		if (belowWater == true) {
			// The comparison is strict, so a camera exactly at waterLevel triggers neither branch
			// and the current state is kept.
			if (waterLevel < currCamera.position.y == true) {
				//First switch audio to above water sounds - if the audio source is assigned and 
				//there's an audio clip for above water sound
				//We also need to check if the player object still has an audio source component
				if (currAudio != null && aAudio != null) {
					currAudio.clip = aAudio;
					currAudio.loop = true;
					currAudio.Play ();
				} else if (currAudio != null) {
					//If there's no above water audio clip - just stop the currAudio
					currAudio.Stop ();
				}
				
				//Enable/disable components on a specific game object
				if (aAudioObject != null) {
					// This activates the whole object and its children, not only its audio source.
					aAudioObject.SetActiveRecursively (true);//Enable audio on this object
				}
				
				//Disable underwater fog
				RenderSettings.fogDensity = aDensity;
				RenderSettings.fogColor = aColor;
				//Disable specified underwater effects
				if (underwaterEffects.Length != 0) {
					foreach (string script in underwaterEffects) {
						// Names are looked up only on the current camera. Names with no matching
						// component there are skipped.
						uEffect = currCamera.GetComponent (script) as MonoBehaviour;
						if (uEffect != null) {
							uEffect.enabled = false;
						}
					}
				}
				//Enable some specified effects when above of the surface
				if (disableEffects.Length != 0) {
					foreach (string script in disableEffects) {
						dEffect = currCamera.GetComponent (script) as MonoBehaviour;
						if (dEffect != null) {
							dEffect.enabled = true;
						}
					}
				}
				//Switch the water surface
				if (waterSurface != null && underwaterSurface != null) {
					waterSurface.enabled = true;
					underwaterSurface.enabled = false; 
				}
				//The final logic action - camera is now above water! So fire this event only once.
				belowWater = false;
			}
		}
		//If the camera went under the water
		if (belowWater == false) {
			// This block runs in the same frame as the one above, but after surfacing the opposite
			// comparison fails, so the state never switches twice.
			if (waterLevel > currCamera.position.y == true) {
				//First things first - switch audio to underwater sounds
				//We also need to check if the player object still has an audio source component
				if (currAudio != null && uAudio != null) {
					currAudio.clip = uAudio;
					currAudio.loop = true;
					currAudio.Play ();
				} else if (currAudio != null) {
					//If there's no underwater sound - just stop the current audio
					currAudio.Stop ();
				}
				//Disable specified game object with an audio source component
				if (aAudioObject != null) {
					aAudioObject.SetActiveRecursively (false);//Disable audio on this object
				}	
				//Activate underwater fog
				RenderSettings.fogDensity = uDensity;
				RenderSettings.fogColor = uColor;
				//Enable specified underwater effects
				if (underwaterEffects.Length != 0) {
					foreach (string script in underwaterEffects) {
						uEffect = currCamera.GetComponent (script) as MonoBehaviour;
						if (uEffect != null) {
							uEffect.enabled = true;
						}
					}
				}
				//Disable some specified effects when below the surface
				if (disableEffects.Length != 0) {
					foreach (string script in disableEffects) {
						dEffect = currCamera.GetComponent (script) as MonoBehaviour;
						if (dEffect != null) {
							dEffect.enabled = false;
						}
					}
				}
				//Switch the water surface
				if (waterSurface != null && underwaterSurface != null) {
					waterSurface.enabled = false;
					underwaterSurface.enabled = true;
				}
				belowWater = true;
			}
		}
	}
	//A callback script for our camera/player controller - calls SwitchCamera() in that script
	//if you wish to use your own player controller, please call this script whenever you are switching your 
	//game perspective. For example between first person controller and third person, or the same with camera's
	public void SwitchCamera (GameObject newCamera)
	{
		//Make sure to stop the current audio because the user has switched the camera
		if (currAudio != null)
			currAudio.Stop ();
		//Set new attributes
		currAudio = newCamera.audio;
		// The same inverted flag is set below, so the next Update reapplies audio, fog and effects
		// for the new camera.
		currCamera = newCamera.transform;
		//Check the camera's position once again after the camera has been switched
		if (waterLevel < currCamera.position.y)
			belowWater = true;
		else
			belowWater = false;
	}
}
