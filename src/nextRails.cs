/*
 * Serializable pair of position and rotation vectors for Unity to store.
 */
using UnityEngine;

[System.Serializable]
public class nextRails
{
	public Vector3 pos ;
	public Vector3 rot ;
}
