/*
 * Serializable record of a pointer's transform, menu name, and column and row positions.
 */
using System;
using UnityEngine;

[Serializable]
public class activePointer
{
	public Transform transform;

	public string menuName;

	public int collumPos;

	public int rowPos;
}
