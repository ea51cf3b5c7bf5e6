// Stand-in for the Unity engine: time, input, application, screen, resources, random, debug
// log, device info, render and quality settings, the on-screen keyboard and the GUI calls used.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace UnityEngine
{
	public static class Time
	{
		public static float time, deltaTime, fixedTime, realtimeSinceStartup, timeSinceLevelLoad;
		public static float fixedDeltaTime = 0.02f, timeScale = 1f;
		public static int frameCount;
		internal static void Reset() { time = deltaTime = fixedTime = realtimeSinceStartup = timeSinceLevelLoad = 0f; fixedDeltaTime = 0.02f; timeScale = 1f; frameCount = 0; }
		internal static void BeginFrame(float step)
		{
			frameCount++;
			deltaTime = step * timeScale;
			// realtimeSinceStartup advances by the unscaled frame step, not by the wall clock as
			// in Unity.
			time += deltaTime; timeSinceLevelLoad += deltaTime; realtimeSinceStartup += step;
		}
	}

	public enum KeyCode
	{
		None = 0, Backspace = 8, Tab = 9, Return = 13, Escape = 27, Space = 32,
		Alpha0 = 48, Alpha1, Alpha2, Alpha3, Alpha4, Alpha5, Alpha6, Alpha7, Alpha8, Alpha9,
		A = 97, B, C, D, E, F, G, H, I, J, K, L, M, N, O, P, Q, R, S, T, U, V, W, X, Y, Z,
		UpArrow = 273, DownArrow, RightArrow, LeftArrow,
		Mouse0 = 323, Mouse1, Mouse2,
		JoystickButton0 = 330, JoystickButton1, JoystickButton2, JoystickButton3, JoystickButton4, JoystickButton5,
		JoystickButton6, JoystickButton7, JoystickButton8, JoystickButton9, JoystickButton10, JoystickButton11,
		JoystickButton12, JoystickButton13, JoystickButton14, JoystickButton15, JoystickButton16, JoystickButton17,
		JoystickButton18, JoystickButton19,
		Joystick1Button0 = 350, Joystick2Button0 = 370, Joystick3Button0 = 390, Joystick4Button0 = 410,
	}
	public enum TouchPhase { Began, Moved, Stationary, Ended, Canceled }
	public struct Touch
	{
		public int fingerId, tapCount;
		public Vector2 position, deltaPosition;
		public float deltaTime;
		public TouchPhase phase;
	}

	// Input state is set by the host (Set* members, not Unity's); Down/Up edges are derived per frame.
	public static class Input
	{
		static readonly HashSet<int> keys = new HashSet<int>(), lastKeys = new HashSet<int>();
		static readonly HashSet<string> buttons = new HashSet<string>(), lastButtons = new HashSet<string>();
		static readonly Dictionary<string, float> axes = new Dictionary<string, float>();
		static bool[] mouse = new bool[3], lastMouse = new bool[3];
		static Touch[] touchList = new Touch[0];
		static string[] joysticks = new string[0];
		static bool reset;
		public static Vector3 mousePosition { get; private set; }
		public static Vector3 acceleration { get; private set; }

		internal static void Reset()
		{
			keys.Clear(); lastKeys.Clear(); buttons.Clear(); lastButtons.Clear(); axes.Clear();
			mouse = new bool[3]; lastMouse = new bool[3]; touchList = new Touch[0]; joysticks = new string[0];
			mousePosition = acceleration = Vector3.zero; reset = false;
		}
		internal static void EndFrame()
		{
			lastKeys.Clear(); lastKeys.UnionWith(keys); lastButtons.Clear(); lastButtons.UnionWith(buttons);
			lastMouse = (bool[])mouse.Clone(); reset = false;
		}

		public static void SetKey(KeyCode key, bool down) { if (down) keys.Add((int)key); else keys.Remove((int)key); }
		public static void SetKey(string name, bool down) { SetKey(KeyOf(name), down); }
		public static void SetButton(string name, bool down) { if (down) buttons.Add(name); else buttons.Remove(name); }
		public static void SetAxis(string name, float value) { axes[name] = value; }
		public static void SetMouse(Vector3 position, bool button0) { mousePosition = position; mouse[0] = button0; }
		public static void SetTouches(params Touch[] touches) { touchList = touches; }
		public static void SetAcceleration(Vector3 value) { acceleration = value; }
		public static void SetJoystickNames(params string[] names) { joysticks = names; }

		static KeyCode KeyOf(string name)
		{
			name = name.ToLowerInvariant();
			switch (name)
			{
				case "escape": return KeyCode.Escape;
				case "space": return KeyCode.Space;
				case "return": return KeyCode.Return;
				case "backspace": return KeyCode.Backspace;
				case "tab": return KeyCode.Tab;
				case "up": return KeyCode.UpArrow;
				case "down": return KeyCode.DownArrow;
				case "left": return KeyCode.LeftArrow;
				case "right": return KeyCode.RightArrow;
			}
			if (name.Length == 1 && name[0] >= 'a' && name[0] <= 'z') return (KeyCode)name[0];
			if (name.Length == 1 && name[0] >= '0' && name[0] <= '9') return (KeyCode)name[0];
			string[] p = name.Split(' ');
			if (p.Length == 3 && p[0] == "joystick" && p[1] == "button") return (KeyCode)(330 + int.Parse(p[2]));
			if (p.Length == 4 && p[0] == "joystick" && p[2] == "button") return (KeyCode)(350 + 20 * (int.Parse(p[1]) - 1) + int.Parse(p[3]));
			if (p.Length == 2 && p[0] == "mouse") return (KeyCode)(323 + int.Parse(p[1]));
			throw new ArgumentException("Input Key named: " + name + " is unknown");
		}

		public static bool GetKey(KeyCode key) { return !reset && keys.Contains((int)key); }
		public static bool GetKeyDown(KeyCode key) { return !reset && keys.Contains((int)key) && !lastKeys.Contains((int)key); }
		public static bool GetKeyUp(KeyCode key) { return !reset && !keys.Contains((int)key) && lastKeys.Contains((int)key); }
		public static bool GetKey(string name) { return GetKey(KeyOf(name)); }
		public static bool GetKeyDown(string name) { return GetKeyDown(KeyOf(name)); }
		public static bool GetKeyUp(string name) { return GetKeyUp(KeyOf(name)); }
		/// <summary>
		/// A button or axis that was never set reads as false or 0 here, whereas Unity throws when
		/// the name is not defined in the input settings.
		/// </summary>
		public static bool GetButton(string name) { return !reset && buttons.Contains(name); }
		public static bool GetButtonDown(string name) { return !reset && buttons.Contains(name) && !lastButtons.Contains(name); }
		public static bool GetButtonUp(string name) { return !reset && !buttons.Contains(name) && lastButtons.Contains(name); }
		public static float GetAxis(string name) { float v; return !reset && axes.TryGetValue(name, out v) ? v : 0f; }
		public static bool GetMouseButton(int button) { return !reset && mouse[button]; }
		public static bool GetMouseButtonUp(int button) { return !reset && !mouse[button] && lastMouse[button]; }
		public static int touchCount { get { return touchList.Length; } }
		public static Touch[] touches { get { return (Touch[])touchList.Clone(); } }
		public static Touch GetTouch(int index) { return touchList[index]; }
		public static string[] GetJoystickNames() { return (string[])joysticks.Clone(); }
		public static bool anyKey { get { return !reset && (keys.Count > 0 || buttons.Count > 0 || mouse.Any(m => m)); } }
		// As Unity: input reads as nothing for the rest of this frame only.
		public static void ResetInputAxes() { reset = true; }
	}


	public static class Application
	{
		public static string persistentDataPath = Path.Combine(Path.GetTempPath(), "unity-standin");
		public static int loadedLevel;
		public static string loadedLevelName = "";
		public static bool isPlaying = true;
		// The licence check: the stand-in cannot verify a build, so it always refuses.
		public static bool genuineCheckAvailable { get { return true; } }
		public static bool genuine { get { return false; } }
		internal static void Reset() { loadedLevel = 0; loadedLevelName = ""; isPlaying = true; }

		public static void LoadLevel(int index) { Host.RequestLevel(index, index >= 0 && index < Host.sceneNames.Count ? Host.sceneNames[index] : ""); }
		public static void LoadLevel(string name) { Host.RequestLevel(Host.sceneNames.IndexOf(name), name); }
		public static void Quit() { Host.quitRequested = true; Debug.Log("Application.Quit"); }
		public static void OpenURL(string url) { Host.openedURL = url; Debug.Log("Application.OpenURL " + url); }
		public static void CaptureScreenshot(string filename) { CaptureScreenshot(filename, 0); }
		/// <summary>
		/// Only records the file name and logs it: no image is written and superSize is ignored,
		/// whereas Unity saves a PNG.
		/// </summary>
		public static void CaptureScreenshot(string filename, int superSize) { Host.screenshot = filename; Debug.Log("Application.CaptureScreenshot " + filename); }
	}

	public enum ScreenOrientation { Unknown, Portrait, PortraitUpsideDown, LandscapeLeft, LandscapeRight, AutoRotation }
	public struct Resolution { public int width, height; }
	public static class Screen
	{
		public static int width = 1280, height = 720;
		public static ScreenOrientation orientation = ScreenOrientation.LandscapeLeft;
		public static Resolution currentResolution { get { return new Resolution { width = width, height = height }; } }
		internal static void Reset() { width = 1280; height = 720; orientation = ScreenOrientation.LandscapeLeft; }
	}

	public static class Resources
	{
		static readonly Dictionary<string, Object> registered = new Dictionary<string, Object>();
		internal static void Reset() { registered.Clear(); }
		// Host side (not Unity): an asset of the scene's data that Resources.Load returns by name.
		public static void Register(string name, Object asset) { registered[name] = asset; }

		public static Object Load(string path)
		{
			Object found;
			if (registered.TryGetValue(path, out found)) return found;
			// Apart from registered assets, only a text file named path plus .txt, in a Resources
			// folder beside the program, is found, and it always comes back as a TextAsset; Unity
			// loads any asset type from the build's Resources folders.
			string file = Path.Combine(AppContext.BaseDirectory, "Resources", path + ".txt");
			if (!File.Exists(file)) return null;
			return new TextAsset(File.ReadAllText(file)) { name = Path.GetFileName(path) };
		}
		public static Object Load(string path, Type type) { Object o = Load(path); return type.IsInstanceOfType(o) ? o : null; }
		/// <summary>
		/// Unloads nothing, and the returned operation does no work.
		/// </summary>
		public static AsyncOperation UnloadUnusedAssets() { return new AsyncOperation(); }
	}
	public class AsyncOperation : YieldInstruction { }

	// Deterministic for a seed: the same seed gives the same sequence.
	public sealed class Random
	{
		static uint state = 1;
		static int seedValue;
		public static int seed { get { return seedValue; } set { seedValue = value; state = (uint)value * 2654435761u ^ 0x9E3779B9u; if (state == 0) state = 1; } }
		/// <summary>
		/// A 32-bit xorshift, so the same seed gives a different sequence from Unity's generator.
		/// </summary>
		static uint Next() { state ^= state << 13; state ^= state >> 17; state ^= state << 5; return state; }
		public static float value { get { return (Next() & 0xFFFFFF) / (float)0xFFFFFF; } }
		public static float Range(float min, float max) { return min + (max - min) * value; }
		public static int Range(int min, int max) { return max <= min ? min : min + (int)(Next() % (uint)(max - min)); }
	}

	public enum LogType { Error, Assert, Warning, Log, Exception }
	public static class Debug
	{
		// Host side (not Unity): every message logged since the last reset.
		public static readonly List<KeyValuePair<LogType, string>> messages = new List<KeyValuePair<LogType, string>>();
		public static bool echo = true;
		internal static void Reset() { messages.Clear(); }
		static void Write(LogType type, object message)
		{
			string text = message == null ? "Null" : message.ToString();
			messages.Add(new KeyValuePair<LogType, string>(type, text));
			if (echo) Console.WriteLine((type == LogType.Log ? "" : type + ": ") + text);
		}
		public static void Log(object message) { Write(LogType.Log, message); }
		public static void LogWarning(object message) { Write(LogType.Warning, message); }
		public static void LogError(object message) { Write(LogType.Error, message); }
		public static void LogException(Exception exception) { Write(LogType.Exception, exception); }
	}

	public enum DeviceType { Unknown, Handheld, Console, Desktop }
	public static class SystemInfo
	{
		// A stable identifier of this machine.
		public static string deviceUniqueIdentifier
		{
			get
			{
				string id = File.Exists("/etc/machine-id") ? File.ReadAllText("/etc/machine-id").Trim() : "";
				using (var sha = System.Security.Cryptography.SHA1.Create())
					return Convert.ToHexString(sha.ComputeHash(System.Text.Encoding.UTF8.GetBytes(id + Environment.MachineName))).ToLowerInvariant();
			}
		}
		public static string operatingSystem { get { return Environment.OSVersion.ToString(); } }
		/// <summary>
		/// deviceType, processorType and the graphics figures below are fixed values, not the real
		/// hardware that Unity reports.
		/// </summary>
		public static DeviceType deviceType { get { return DeviceType.Desktop; } }
		public static string processorType { get { return "stand-in"; } }
		public static int processorCount { get { return Environment.ProcessorCount; } }
		public static string graphicsDeviceVendor { get { return "none"; } }
		public static int graphicsMemorySize { get { return 0; } }
		public static int graphicsPixelFillrate { get { return 0; } }
	}

	public static class RenderSettings
	{
		public static bool fog;
		public static Color fogColor, ambientLight;
		public static float fogStartDistance;
		public static Material skybox;
		internal static void Reset() { fog = false; fogColor = ambientLight = new Color(0.2f, 0.2f, 0.2f, 1f); fogStartDistance = 0f; skybox = null; }
	}

	public static class QualitySettings
	{
		static int level = 3;
		public static int GetQualityLevel() { return level; }
		public static void SetQualityLevel(int index) { level = index; }
		/// <summary>
		/// Only stores the index: no quality settings change, and applyExpensiveChanges is ignored.
		/// </summary>
		public static void SetQualityLevel(int index, bool applyExpensiveChanges) { level = index; }
		internal static void Reset() { level = 3; }
	}

	public enum TouchScreenKeyboardType { Default, ASCIICapable, NumbersAndPunctuation, URL, NumberPad, PhonePad, NamePhonePad, EmailAddress }
	// A device: a plain stand-in whose text and done state the host sets.
	public class TouchScreenKeyboard
	{
		public static bool hideInput;
		public string text;
		public bool done, active = true;
		internal static void Reset() { hideInput = false; Host.keyboard = null; }
		public static TouchScreenKeyboard Open(string text, TouchScreenKeyboardType keyboardType, bool autocorrection, bool multiline, bool secure, bool alert)
		{
			// Shows nothing and ignores every option; done stays false until the host sets it,
			// whereas Unity's keyboard is driven by the device.
			return Host.keyboard = new TouchScreenKeyboard { text = text };
		}
	}

	public static class GUI
	{
		static string nextName, focused;
		/// <summary>
		/// Only remembers the names; no control is named or focused as in Unity's GUI.
		/// </summary>
		public static void SetNextControlName(string name) { nextName = name; }
		public static void FocusControl(string name) { focused = name; }
	}
}
