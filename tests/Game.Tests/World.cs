using System;
using System.IO;
using System.Linq;
using System.Collections.Generic;
using System.Reflection;
using System.Runtime.CompilerServices;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

// Shared scene-building helpers: a fresh world per test, objects by path, the game's statics as
// at a new start of the player.
public static partial class World
{
	static List<KeyValuePair<FieldInfo, object>> statics;

	// Resets the host and the game's statics, and points persistentDataPath at a new folder.
	public static string New()
	{
		Host.Reset();
		Debug.echo = false;
		if (statics == null)
		{
			statics = new List<KeyValuePair<FieldInfo, object>>();
			foreach (Type t in typeof(GameMain).Assembly.GetTypes().Where(t => !t.IsGenericTypeDefinition))
			{
				RuntimeHelpers.RunClassConstructor(t.TypeHandle);
				foreach (FieldInfo f in t.GetFields(BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
					if (!f.IsLiteral && !f.IsInitOnly) statics.Add(new KeyValuePair<FieldInfo, object>(f, f.GetValue(null)));
			}
		}
		foreach (var s in statics)
			s.Key.SetValue(null, s.Value is UnityScript.Lang.Array a ? new UnityScript.Lang.Array((object[])a.ToBuiltin(typeof(object)))
				: s.Value is System.Array b ? b.Clone() : s.Value);
		string dir = Path.Combine(Path.GetTempPath(), "gametest-" + Guid.NewGuid().ToString("N"));
		Directory.CreateDirectory(dir);
		Application.persistentDataPath = dir;
		return dir;
	}

	// Finds or creates the object at a path such as "SYSTEM/CamPositioner/Main Camera", adding the
	// given components to its last part.
	public static GameObject Make(string path, params Type[] components)
	{
		Transform parent = null;
		foreach (string part in path.Split('/'))
		{
			Transform found = parent == null ? GameObject.Find(part)?.transform : parent.Find(part);
			if (found == null)
			{
				found = new GameObject(part).transform;
				if (parent != null) found.parent = parent;
			}
			parent = found;
		}
		foreach (Type c in components) parent.gameObject.AddComponent(c);
		return parent.gameObject;
	}

	public static T Add<T>(string path) where T : Component { return (T)Make(path, typeof(T)).GetComponent(typeof(T)); }

	public static bool Logged(string text) { return Debug.messages.Any(m => m.Value.Contains(text)); }
}
