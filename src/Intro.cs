/*
 * Holds serializable settings for a level intro: its type, when it plays, the next level name, GUI
 * skin and colours, fade and progress bar prefab. Fields marked NonSerialized hold runtime objects
 * and state, so they are not saved and start empty when deserialized.
 */
using System;
using UnityEngine;

[Serializable]
public class Intro
{
    public IntroType introType = IntroType.NoIntro;
    public bool introOnLevelStart = true;
    public bool isIntroLevel;
    public String introNextLevel = "StartMenu";
    public GUISkin introGuiSkin;
    public Color introGuiColor = Color.white;
    public Color introFadeColor = Color.black;
    public Texture2D introFadeTexture;
    public float introFadeTime = 1.0F;
    [NonSerialized]
    public Texture2D backdropTexture;
    public string loadingTextGuiStyle = "loadingText";
    [NonSerialized]
    public GameObject movieAudioObj;
    public GameObject introProgressBarPrefab;
    [NonSerialized]
    public GameObject progressBar;
    [NonSerialized]
    public GUITexture progressBarGUI;
    [NonSerialized]
    public Rect originalPixelRect;
    public string iPhoneMoviePath = "Intro.mp4";
    public GameObject introCamera;
    public float introTime;
}
