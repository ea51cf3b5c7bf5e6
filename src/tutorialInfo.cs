/*
 * Serializable settings for one tutorial step that Unity can show and save in the inspector;
 * centerMenu, sideMenu and ttScale default to -1.
 */
using UnityEngine;

	[System.Serializable]
	public class tutorialInfo {
	
	public float pauseLength;
	public string tutorialName = "tutorial";
	public string message;
	public Vector3 messagePos;
	public Vector3 pointerPos;
	public Vector3 pointerRot;
	public int power = 10;
	public string switchDir;
	public int centerMenu = -1;
	public int sideMenu = -1;
	
	public Vector3 roll;
	public float rollTime;
	
	public float ttScale = -1;
	public Transform spawnObject;
	public Vector3 spawnPos;
}
