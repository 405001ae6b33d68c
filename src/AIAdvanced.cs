/*
 * Caches the Player-tagged object in target once, when the component starts.
 */
using System;
using UnityEngine;

[Serializable]
public class AIAdvanced : MonoBehaviour
{
	public GameObject target;

	public virtual void Start()
	{
		target = GameObject.FindWithTag("Player");
	}

	public virtual void Main()
	{
	}
}
