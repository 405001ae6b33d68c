/*
 * Repeatedly spawns a slowed path animation carrying a random box, then destroys it once the run
 * ends.
 */
using UnityEngine;
using System.Collections;
[System.Serializable]
public class animateBoxes : MonoBehaviour {
	public GameObject animationPath;
	public GameObject[] theBoxes;
	public virtual IEnumerator Start () {
		for (;;)
		{
			GameObject thisPath = (GameObject)UnityEngine.Object.Instantiate(animationPath, transform.position, Quaternion.identity);
			thisPath.animation["Take 001"].speed = 0.01f;
			Quaternion thisRotation = Quaternion.identity;
			thisRotation.eulerAngles = new Vector3(0, Random.Range(0, 360), 0);
			GameObject thisBox = (GameObject)UnityEngine.Object.Instantiate(theBoxes[Random.Range(0, theBoxes.Length)], thisPath.transform.position, thisRotation);
			thisBox.transform.parent = thisPath.transform;
			// At speed 0.01 the clip runs 100 times its length, so 101 leaves one extra length
			// before the path and its box are removed.
			Destroy(thisPath, thisPath.animation.clip.length * 101);
			// Integer overload, so the wait is 3 to 14 whole seconds.
			yield return new WaitForSeconds(Random.Range(3, 15));
		}
	}
}
