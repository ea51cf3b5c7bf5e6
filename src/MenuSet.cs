/*
 * Serializable data for a named menu made of columns, each holding transforms and alternative
 * positions.
 */
using System;
using UnityEngine;

[Serializable]
public class MenuSet
{
	public string name;

	public Collums[] collumAr;
}

[Serializable]
public class Collums
{
	public Transform[] collumn;

	public Vector3[] posAlt;
}
