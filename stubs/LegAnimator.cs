// Stand-in for an outside script: the procedural leg animation package; only its switch is kept (written from its callers).
using UnityEngine;

public class LegAnimator : MonoBehaviour
{
	public bool startAutomatically = true;
}
