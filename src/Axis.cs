/*
 * Serializable record holding an axis name, joystick index and linked axis name.
 */
using System;
using UnityEngine;

[Serializable]
public class Axis 
{
	public string name;
	
	public string joyIndex;
	
	public string linkedAxis;
}
