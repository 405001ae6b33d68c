/*
 * Hides target and its children at start, then activates them again when a Player-tagged collider
 * enters this trigger.
 */
using System;
using UnityEngine;

[Serializable]
public class EnableOnTouch : MonoBehaviour
{
	public GameObject target;

	public virtual void Start()
	{
		target.gameObject.SetActiveRecursively(false);
	}

	public virtual void OnTriggerEnter(Collider other)
	{
		if (other.CompareTag("Player"))
		{
			target.gameObject.SetActiveRecursively(true);
		}
	}

	public virtual void Main()
	{
	}
}
