/*
 * Holds serializable settings for one gate; its animation reference and used flag are runtime-only
 * and never saved.
 */
using System;
using UnityEngine;

[Serializable]
public class Gate
{
    public GateType gateType = GateType.GateOff;
    public GameObject gateObject;
    [NonSerialized]
    public Animation gateAnim;
    public GameObject gateCamera;
    [NonSerialized]
    public bool gateUsed;
    public AudioClip gateSound;
    public String gateText = "Gate Opened";
    public float gateTime = 2.0F;
}
