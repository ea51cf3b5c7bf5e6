using System;
using UnityEngine;

// Track pieces: the cart's collider as the track's triggers see it, and prefabs.
public static partial class World
{
	// The object tagged "MineCart" that enters the track's triggers.
	public static Collider TrackCart()
	{
		GameObject cart = GameObject.Find("MineCart") ?? Make("MineCart", typeof(BoxCollider));
		cart.tag = "MineCart";
		return cart.GetComponent<Collider>() ?? cart.AddComponent<BoxCollider>();
	}

	// A prefab built from the components given (out of the scene, a template for Instantiate).
	public static GameObject NewPrefab(string name, params Type[] components)
	{
		return Host.MakePrefab(new GameObject(name, components));
	}
}
