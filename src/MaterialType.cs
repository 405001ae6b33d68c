/*
 * Declares a serializable MaterialType enum with two members: RendererMaterial and
 * ProjectorMaterial.
 */
using UnityEngine;
using System;

[Serializable]
public enum MaterialType
{
	RendererMaterial,
	ProjectorMaterial,
}
