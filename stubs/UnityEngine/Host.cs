// Host driver of the stand-in (not part of Unity): it plays the engine's frame loop for tests and
// the example. Reset the world, step one frame, run for some seconds, or run until a condition.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	public static class Host
	{
		// Length of one frame in real seconds; Time.deltaTime is this times Time.timeScale.
		public static float frameTime = 0.02f;
		// Exceptions thrown by scripts are logged as Unity does, or (false, the default) thrown to the host.
		public static bool catchScriptErrors;
		// The build's scene list, for Application.LoadLevel by index or name.
		public static List<string> sceneNames = new List<string>();
		// What the scripts asked of the application: a level to load (applied at the end of the
		// frame, as Unity does), quit, a URL to open, a screenshot, the last on-screen keyboard.
		public static string levelRequested;
		public static bool quitRequested;
		public static string openedURL, screenshot;
		public static TouchScreenKeyboard keyboard;
		static int pendingLevel = -2;
		static string pendingLevelName;

		static readonly List<Coroutine> coroutines = new List<Coroutine>();
		static readonly List<KeyValuePair<Object, float>> destroys = new List<KeyValuePair<Object, float>>();
		static readonly List<Invocation> invokes = new List<Invocation>();
		internal static readonly HashSet<Renderer> visible = new HashSet<Renderer>();
		static readonly Dictionary<string, MethodInfo> methods = new Dictionary<string, MethodInfo>();
		static float fixedAccumulator;
		static int fixedCount;

		class Invocation { public MonoBehaviour owner; public string method; public float at, repeat; }

		// Clears the world and the engine's global state, as a fresh start of the player.
		public static void Reset()
		{
			foreach (GameObject g in GameObject.scene.ToList()) g.destroyed = true;
			GameObject.scene.Clear();
			coroutines.Clear(); destroys.Clear(); invokes.Clear(); visible.Clear();
			fixedAccumulator = 0f; frameTime = 0.02f; catchScriptErrors = false;
			sceneNames = new List<string>(); levelRequested = null; quitRequested = false; openedURL = screenshot = null; pendingLevel = -2;
			Time.Reset(); Input.Reset(); Application.Reset(); Resources.Reset(); Screen.Reset();
			RenderSettings.Reset(); QualitySettings.Reset(); TouchScreenKeyboard.Reset(); Debug.Reset(); Physics.Reset();
			Random.seed = 0;
		}

		// Makes a prefab of a built object: it leaves the scene and is only a template for Instantiate.
		public static T MakePrefab<T>(T obj) where T : Object
		{
			GameObject go = obj is GameObject g ? g : ((Component)(object)obj).gameObject;
			foreach (Transform t in go.AllTransforms()) { GameObject.scene.Remove(t.gameObject); t.gameObject.isAsset = true; }
			return obj;
		}

		// Runs one frame: start, fixed steps, Update, coroutines, LateUpdate, OnGUI, then destroys.
		public static void Step()
		{
			Time.BeginFrame(frameTime);
			RunStarts();
			fixedAccumulator += Time.deltaTime;
			float dt = Time.deltaTime;
			while (Time.fixedDeltaTime > 0 && fixedAccumulator >= Time.fixedDeltaTime - 1e-6f)
			{
				fixedAccumulator -= Time.fixedDeltaTime;
				Time.deltaTime = Time.fixedDeltaTime;
				Time.fixedTime += Time.fixedDeltaTime; fixedCount++;
				Broadcast("FixedUpdate");
				foreach (Rigidbody rb in Behaviours<Rigidbody>().ToList()) rb.Integrate(Time.fixedDeltaTime);
				ResumeCoroutines(true);
				Time.deltaTime = dt;
			}
			Broadcast("Update");
			RunInvokes();
			ResumeCoroutines(false);
			Broadcast("LateUpdate");
			UpdateVisibility();
			Broadcast("OnGUI");
			RunDestroys();
			if (pendingLevel != -2)
			{
				Application.loadedLevel = pendingLevel; Application.loadedLevelName = pendingLevelName; pendingLevel = -2;
				UnloadScene(); Time.timeSinceLevelLoad = 0f;
			}
			Input.EndFrame();
		}
		public static void Run(float seconds) { for (float t = 0; t < seconds - 1e-5f; t += frameTime) Step(); }
		public static bool RunUntil(Func<bool> condition, float maxSeconds = 30f)
		{
			for (float t = 0; t < maxSeconds; t += frameTime) { if (condition()) return true; Step(); }
			return condition();
		}

		static IEnumerable<T> Behaviours<T>() where T : Component
		{
			return GameObject.scene.Where(g => g.activeInHierarchy).SelectMany(g => g.components.OfType<T>()).Where(c => !c.destroyed);
		}
		// As the engine's culling: a renderer is visible while an enabled camera sees it, and a
		// change sends OnBecameVisible or OnBecameInvisible to its object.
		static void UpdateVisibility()
		{
			visible.RemoveWhere(r => r.destroyed);
			List<Func<Bounds, bool>> views = Behaviours<Camera>().Where(c => c.enabled).Select(c => c.View()).ToList();
			foreach (Renderer r in GameObject.scene.SelectMany(g => g.components.OfType<Renderer>()).Where(r => !r.destroyed).ToList())
			{
				bool seen = r.enabled && r.gameObject.activeInHierarchy;
				if (seen) { Bounds box = r.bounds; seen = views.Any(v => v(box)); }
				if (seen == visible.Contains(r)) continue;
				if (seen) visible.Add(r); else visible.Remove(r);
				if (r.gameObject.activeInHierarchy) r.gameObject.SendMessage(seen ? "OnBecameVisible" : "OnBecameInvisible", SendMessageOptions.DontRequireReceiver);
			}
		}
		static void RunStarts()
		{
			List<MonoBehaviour> pending;
			while ((pending = Behaviours<MonoBehaviour>().Where(m => m.enabled && m.awoken && !m.started).ToList()).Count > 0)
				foreach (MonoBehaviour m in pending)
					if (!m.started && !m.destroyed && m.enabled && m.gameObject.activeInHierarchy) { m.started = true; m.Call("Start"); }
		}
		static void Broadcast(string method)
		{
			foreach (MonoBehaviour m in Behaviours<MonoBehaviour>().ToList())
				if (m.enabled && m.started && !m.destroyed && m.gameObject.activeInHierarchy) m.Call(method);
		}

		// Finds a method Unity would call by name: any visibility, most derived first; with one
		// argument, the overload that fits it.
		internal static MethodInfo FindMethod(Type type, string name, object arg)
		{
			string key = type.FullName + ":" + name + ":" + (arg == null ? "" : arg.GetType().FullName);
			MethodInfo found;
			if (methods.TryGetValue(key, out found)) return found;
			for (Type t = type; t != null && found == null && t != typeof(MonoBehaviour); t = t.BaseType)
			{
				var candidates = t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
					.Where(m => m.Name == name && m.GetParameters().Length <= 1).ToList();
				found = candidates.FirstOrDefault(m => m.GetParameters().Length == 1 && arg != null && m.GetParameters()[0].ParameterType.IsInstanceOfType(arg))
					?? candidates.FirstOrDefault(m => m.GetParameters().Length == 0)
					?? candidates.FirstOrDefault(m => m.GetParameters().Length == 1 && (arg == null || IsConvertible(arg, m.GetParameters()[0].ParameterType)));
			}
			methods[key] = found;
			return found;
		}
		static bool IsConvertible(object arg, Type to) { return arg is IConvertible && to.IsPrimitive; }

		internal static Type FindType(string name)
		{
			return AppDomain.CurrentDomain.GetAssemblies().Select(a => a.GetType(name) ?? a.GetType("UnityEngine." + name)).FirstOrDefault(t => t != null);
		}
		internal static bool IsOfTypeName(object o, string name)
		{
			for (Type t = o.GetType(); t != null; t = t.BaseType) if (t.Name == name) return true;
			return false;
		}

		// Coroutines: the first step runs at once, the rest after Update as their waits allow.
		internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine)
		{
			var co = new Coroutine { routine = routine, owner = owner, methodName = MethodNameOf(routine) };
			coroutines.Add(co);
			Advance(co);
			return co;
		}
		static string MethodNameOf(IEnumerator routine)
		{
			string n = routine.GetType().Name;
			int a = n.IndexOf('<'), b = n.IndexOf('>');
			return a >= 0 && b > a ? n.Substring(a + 1, b - a - 1) : n;
		}
		static void Advance(Coroutine co)
		{
			co.waitFor = null; co.fixedWait = false; co.frame = Time.frameCount; co.fixedCount = fixedCount;
			bool more;
			try { more = co.routine.MoveNext(); }
			catch (Exception e) when (catchScriptErrors) { Debug.LogException(e); more = false; }
			if (!more) { co.done = true; coroutines.Remove(co); return; }
			object y = co.routine.Current;
			if (y is WaitForSeconds w) co.resumeAt = Time.time + w.seconds;
			else if (y is WaitForFixedUpdate) co.fixedWait = true;
			else if (y is IEnumerator nested) co.waitFor = StartCoroutine(co.owner, nested);
			co.waitFor = co.waitFor ?? y;
		}
		static void ResumeCoroutines(bool fixedStep)
		{
			foreach (Coroutine co in coroutines.ToList())
			{
				if (co.done || !coroutines.Contains(co)) continue;
				if (co.owner.destroyed || !co.owner.gameObject.activeInHierarchy) { coroutines.Remove(co); continue; }
				if (co.fixedWait != fixedStep || (fixedStep ? co.fixedCount >= fixedCount : co.frame >= Time.frameCount)) continue;
				if (co.waitFor is Coroutine inner && !inner.done) continue;
				if (co.waitFor is WaitForSeconds && Time.time < co.resumeAt - 1e-5f) continue;
				Advance(co);
			}
		}
		internal static void StopCoroutines(MonoBehaviour owner, string methodName)
		{
			foreach (Coroutine co in coroutines.Where(c => c.owner == owner && (methodName == null || c.methodName == methodName)).ToList()) { co.done = true; coroutines.Remove(co); }
		}
		internal static void StopCoroutine(IEnumerator routine)
		{
			foreach (Coroutine co in coroutines.Where(c => c.routine == routine).ToList()) { co.done = true; coroutines.Remove(co); }
		}

		internal static void AddInvoke(MonoBehaviour owner, string method, float time, float repeat) { invokes.Add(new Invocation { owner = owner, method = method, at = Time.time + time, repeat = repeat }); }
		internal static void CancelInvoke(MonoBehaviour owner, string method) { invokes.RemoveAll(i => i.owner == owner && (method == null || i.method == method)); }
		internal static bool IsInvoking(MonoBehaviour owner, string method) { return invokes.Any(i => i.owner == owner && i.method == method); }
		static void RunInvokes()
		{
			foreach (Invocation i in invokes.ToList())
			{
				if (i.owner.destroyed) { invokes.Remove(i); continue; }
				if (Time.time < i.at - 1e-5f || !i.owner.gameObject.activeInHierarchy) continue;
				if (i.repeat > 0) i.at += i.repeat; else invokes.Remove(i);
				i.owner.Call(i.method);
			}
		}

		internal static void QueueDestroy(Object obj, float t) { destroys.Add(new KeyValuePair<Object, float>(obj, Time.time + t)); }
		static void RunDestroys()
		{
			foreach (var d in destroys.ToList())
				if (Time.time >= d.Value - 1e-5f) { destroys.Remove(d); if (d.Key) DestroyNow(d.Key); }
		}
		internal static void DestroyNow(Object obj)
		{
			if (obj is GameObject go)
			{
				foreach (Transform child in go.transform.children.ToList()) DestroyNow(child.gameObject);
				foreach (Component c in go.components.ToList()) DestroyComponent(c);
				go.transform.SetParentRaw(null);
				GameObject.scene.Remove(go);
				go.destroyed = true;
			}
			else if (obj is Transform tr) DestroyNow(tr.gameObject);
			else if (obj is Component c) { DestroyComponent(c); c.gameObject.components.Remove(c); }
			else obj.destroyed = true;
		}
		static void DestroyComponent(Component c)
		{
			if (c is MonoBehaviour m)
			{
				StopCoroutines(m, null); CancelInvoke(m, null);
				if (m.awoken) m.Call("OnDestroy");
			}
			c.destroyed = true;
		}

		internal static void RequestLevel(int index, string name)
		{
			Debug.Log("Application.LoadLevel " + (name != "" ? name : index.ToString()));
			levelRequested = name != "" ? name : index.ToString();
			pendingLevel = index < 0 ? -1 : index; pendingLevelName = name;
		}
		// Application.LoadLevel: every object not kept with DontDestroyOnLoad goes.
		internal static void UnloadScene()
		{
			foreach (GameObject g in GameObject.scene.Where(g => g.transform.parent == null && !g.keepOnLoad).ToList()) DestroyNow(g);
		}
	}
}
