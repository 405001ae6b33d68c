/*
 * Declares a serializable IntroType enum on one line, with NoIntro as its default.
 */
using UnityEngine;

[System.Serializable]
public enum IntroType{NoIntro, IntroMovie, IntroCamera}
