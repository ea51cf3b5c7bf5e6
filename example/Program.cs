// The start: plays the host's part for the game's first scene, the boot scene, as Unity does when
// the game is started. It creates the scene's objects, sets what the scene holds in the inspector,
// steps frames until the scene asks for the next level, and prints what the scripts showed.
using System;
using System.IO;
using System.Linq;
using UnityEngine;

static class Program
{
	static void Main(string[] args)
	{
		// The save file's folder: the first argument, or one in the temp folder that the next run
		// finds again.
		Application.persistentDataPath = args.Length > 0 ? args[0] : Path.Combine(Path.GetTempPath(), "minecart-example");
		Directory.CreateDirectory(Application.persistentDataPath);
		Debug.echo = false;
		// The build's scene list: the boot scene, then the menu it asks for.
		Host.sceneNames.AddRange(new[] { "Boot", "MainMenu" });

		// The boot scene. GameMain is there only for Logo to use its language reader; it is switched
		// off, so its menu start (profile, licence check) waits for the menu scene.
		var system = new GameObject("SYSTEM", typeof(Settings), typeof(PlayerMain), typeof(GameMain), typeof(Logo));
		system.GetComponent<GameMain>().enabled = false;
		GameObject cam = Child(Child(system, "CamPositioner"), "Main Camera", typeof(Camera));
		cam.tag = "MainCamera";
		GameObject fader = Child(cam, "ScreenFader", typeof(MeshRenderer), typeof(FadeInOut));
		new GameObject("Directional Light", typeof(Light)).GetComponent<Light>().enabled = false;
		new GameObject("SplashScreen", typeof(MeshRenderer));
		string[] sceneTexts = { "A minecart ride", "made with Unity", "Loading", "" };
		TextMesh[] texts = sceneTexts.Select((t, i) => Child(cam, "LogoText" + i, typeof(MeshRenderer), typeof(TextMesh)).GetComponent<TextMesh>()).ToArray();
		for (int i = 0; i < texts.Length; i++) texts[i].text = sceneTexts[i];
		foreach (Renderer r in new[] { fader, GameObject.Find("SplashScreen") }.Concat(texts.Select(t => t.gameObject)).Select(g => g.renderer)) r.enabled = false;
		Logo logo = system.GetComponent<Logo>();
		logo.level = 1;
		logo.text = texts;
		logo.funText = new[] { "fun line 0", "fun line 1", "fun line 2", "fun line 3" };
		logo.fader = fader.GetComponent<FadeInOut>();
		Material screen = fader.renderer.material;

		Console.WriteLine("Save folder: " + Application.persistentDataPath);
		Host.Step();
		// What Settings logged tells a missing file from one that did not decode (another device's
		// or a damaged one); either way it made a new profile and saved it.
		Console.WriteLine(Logged("Could not find data file.") ? "No save file: a new profile was made and saved."
			: Logged("Corrupt file or password") ? "The save file did not decode (another device's, or damaged): a new profile was made and saved in its place."
			: "Save file read.");
		Host.RunUntil(() => GameMain.langArray.length > 0 || Time.time > 0.5f);
		string profile = Settings.ReadString("currentProfile");
		Console.WriteLine("Profile " + profile + ": name \"" + Settings.ReadString("playerName" + profile) + "\", gold " + Settings.ReadNumber("gold" + profile)
			+ ", lives " + Settings.ReadNumber("lifes" + profile) + "; language " + GameMain.gameLanguage + " (" + GameMain.langArray.length + " lines loaded)");

		Host.RunUntil(() => texts[3].renderer.enabled);
		Console.WriteLine(string.Format("At {0:0.00} s: splash screen {1}, light {2}, screen faded in; the texts:", Time.time,
			On(GameObject.Find("SplashScreen").renderer.enabled), On(GameObject.Find("Directional Light").GetComponent<Light>().enabled)));
		foreach (TextMesh t in texts) Console.WriteLine("  " + t.gameObject.name + (t.renderer.enabled ? " (shown): \"" : " (hidden): \"") + t.text.Replace("\n", " / ") + "\"");

		Host.RunUntil(() => Host.levelRequested != null);
		Console.WriteLine(string.Format("At {0:0.00} s the screen had faded out (fader opacity {1:0.00}) and the scene asked for level {2}: \"{3}\"",
			Time.time, screen.color.a, Application.loadedLevel, Host.levelRequested));
	}

	static GameObject Child(GameObject parent, string name, params Type[] components)
	{
		var go = new GameObject(name, components);
		go.transform.parent = parent.transform;
		return go;
	}

	static bool Logged(string text) { return Debug.messages.Any(m => m.Value.Contains(text)); }

	static string On(bool on) { return on ? "on" : "off"; }
}
