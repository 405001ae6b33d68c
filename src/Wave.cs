/*
 * Plain data for one wave: enemies, spawn wait and its type.
 */
using System;
using UnityEngine;

[Serializable]
public class Wave
{
	public int spawnWait;
	public GameObject[] enemies;
	public Wave.WaveType waveType;
	[Serializable]
	public enum WaveType{Kill,Timed}
	public Wave(){
	}
}
