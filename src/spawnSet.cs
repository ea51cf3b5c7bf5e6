using System;
using UnityEngine;

/// <summary>
/// One spawn point of a BonusSpawn: where and how the item stands, and which item it is.
/// </summary>
[Serializable]
public class spawnSet
{
	public Vector3 position;
	public Vector3 rot;
	public Transform item;
}
