using UnityEngine;

/// <summary>
/// The same on-screen touch button as Joystick, under the name the menu and weapon scripts use.
/// </summary>
[System.Serializable]
public class Joystick1 : Joystick
{
}
