/*
 * Serializable record pairing a key name with an integer code.
 */
using System;
using UnityEngine;

[Serializable]
public class Key 
{
	public string name;
	
	public int code;
}
