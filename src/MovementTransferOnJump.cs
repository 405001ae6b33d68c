/*
 * Declares a serializable MovementTransferOnJump enum with four members, of which None is the
 * default.
 */
using UnityEngine;
using System;

[Serializable]
public enum MovementTransferOnJump
{
	None,
	InitTransfer,
	PermaTransfer,
	PermaLocked
}
