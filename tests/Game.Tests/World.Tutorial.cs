using System;
using UnityEngine;

// Scene-building helpers shared by the tutorial, pad setup, message, effect and tool tests.
public static partial class World
{
	// A camera tagged "MainCamera" at the path, looking along +z from the origin.
	public static Camera Cam(string path = "Main Camera")
	{
		GameObject go = Make(path, typeof(Camera));
		go.tag = "MainCamera";
		return go.camera;
	}

	// A box the raycast of a tap can hit, at a world position.
	public static GameObject Button(string path, Vector3 pos, params Type[] components)
	{
		GameObject go = Make(path, components);
		go.AddComponent<BoxCollider>();
		go.transform.position = pos;
		return go;
	}

	// A mouse tap on an object: the button held for one frame on its screen point, then let go.
	public static void Tap(GameObject obj)
	{
		Input.SetMouse(Camera.main.WorldToScreenPoint(obj.transform.position), true);
		Host.Step();
		Input.SetMouse(Input.mousePosition, false);
		Host.Step();
	}

	// A mesh of one triangle around a point.
	public static Mesh Triangle(Vector3 at)
	{
		var m = new Mesh();
		m.vertices = new[] { at, at + Vector3.right, at + Vector3.up };
		m.triangles = new[] { 0, 1, 2 };
		return m;
	}
}
