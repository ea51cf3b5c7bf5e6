/*
 * One credit entry: its text and how many seconds it shows.
 */
using System;
using UnityEngine;
using Object = UnityEngine.Object;

[Serializable]
public class movieCredit
{
	public string line;

	public float displTime;

	public Color color;

	public movieCredit()
	{
	}
}
