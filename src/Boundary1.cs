using System;
using UnityEngine;

[System.Serializable]
public class Boundary1
{
	public Vector2 min = Vector2.zero;
	public Vector2 max = Vector2.zero;
}
