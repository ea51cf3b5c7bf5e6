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
	public static GameObject Tappable(string path, Vector3 pos, params Type[] components)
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

	// The tutorial level as the menu starts it: GameMain.tutorialMode set (as the menu sets it
	// before loading), a level scene of the tutorial theme (-1) with the tutorial driver "co" at
	// its start, the hint text and pointer under the GUI camera and the "TutorialOK" button.
	public static co TutorialLevel(out Level lv)
	{
		GameMain.tutorialMode = true;
		co tutor = null;
		lv = LevelScene(1, 0, l =>
		{
			Application.loadedLevelName = "Tutorial1";
			l.levelSettings.thisTheme = -1;
			tutor = Make("TutorialStart", typeof(BoxCollider), typeof(co)).GetComponent<co>();
			tutor.transform.position = new Vector3(40f, 2f, 0f);
			tutor.messageText = new GameObject("TutorialText").transform;
			tutor.messageText.parent = l.main.transform;
			new GameObject("Text", typeof(TextMesh), typeof(MeshRenderer)).transform.parent = tutor.messageText;
			tutor.pointer = new GameObject("TutorialPointer", typeof(MeshRenderer)).transform;
			tutor.pointer.parent = l.main.transform;
			GameObject ok = new GameObject("TutorialOK", typeof(BoxCollider));
			ok.transform.parent = l.main.transform;
			ok.transform.position = new Vector3(0.5f, 32.2f, 0.3f);
			ok.GetComponent<BoxCollider>().size = Vector3.one * 0.04f;
		});
		return tutor;
	}

	// A track trigger the cart runs into: a tagged object with a collider.
	public static Collider TrackTrigger(string name, string tag, params Type[] components)
	{
		GameObject go = Make(name, components);
		go.tag = tag;
		return go.AddComponent<BoxCollider>();
	}
}
