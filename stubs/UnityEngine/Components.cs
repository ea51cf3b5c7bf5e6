// Stand-in for the Unity engine: the built-in components and assets the scripts use (state only; no renderer, no physics engine).
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	public enum ForceMode { Force = 0, Impulse = 1, VelocityChange = 2, Acceleration = 5 }
	public enum CameraClearFlags { Skybox = 1, SolidColor = 2, Depth = 3, Nothing = 4 }
	public enum WrapMode { Default = 0, Once = 1, Clamp = 1, Loop = 2, PingPong = 4, ClampForever = 8 }

	public struct Bounds
	{
		public Vector3 center, size;
		public Bounds(Vector3 center, Vector3 size) { this.center = center; this.size = size; }
		public Vector3 extents { get { return size * 0.5f; } set { size = value * 2f; } }
		public Vector3 min { get { return center - extents; } }
		public Vector3 max { get { return center + extents; } }
		public void SetMinMax(Vector3 min, Vector3 max) { center = (min + max) * 0.5f; size = max - min; }
		public void Encapsulate(Vector3 p) { SetMinMax(Min(min, p), Max(max, p)); }
		public void Encapsulate(Bounds b) { Encapsulate(b.min); Encapsulate(b.max); }
		internal static Vector3 Min(Vector3 a, Vector3 b) { return new Vector3(Math.Min(a.x, b.x), Math.Min(a.y, b.y), Math.Min(a.z, b.z)); }
		internal static Vector3 Max(Vector3 a, Vector3 b) { return new Vector3(Math.Max(a.x, b.x), Math.Max(a.y, b.y), Math.Max(a.z, b.z)); }
		// The world-axis box around a local box placed by a matrix.
		internal static Bounds Transformed(Bounds local, Matrix4x4 m)
		{
			Vector3 c = m.MultiplyPoint3x4(local.center), e = local.extents;
			Vector3 ax = m.MultiplyVector(new Vector3(e.x, 0f, 0f)), ay = m.MultiplyVector(new Vector3(0f, e.y, 0f)), az = m.MultiplyVector(new Vector3(0f, 0f, e.z));
			Vector3 w = new Vector3(Math.Abs(ax.x) + Math.Abs(ay.x) + Math.Abs(az.x), Math.Abs(ax.y) + Math.Abs(ay.y) + Math.Abs(az.y), Math.Abs(ax.z) + Math.Abs(ay.z) + Math.Abs(az.z));
			return new Bounds(c, w * 2f);
		}
		public override string ToString() { return "Center: " + center + ", Extents: " + extents; }
	}

	// ---- Assets ----

	public class Shader : Object
	{
		public static Shader Find(string name) { return new Shader { name = name }; }
	}

	public class TextAsset : Object
	{
		readonly string content;
		public TextAsset(string text) { content = text ?? ""; }
		public string text { get { return content; } }
		public override string ToString() { return content; }
	}

	// Properties are kept by shader property name; color is "_Color", mainTextureOffset that of "_MainTex".
	// The table is replaced on every write, so a memberwise clone (Instantiate) never shares changes.
	public class Material : Object
	{
		Dictionary<string, object> props = new Dictionary<string, object> { { "_Color", new Color(1f, 1f, 1f, 1f) } };
		internal Renderer instanceOwner;
		public Shader shader;
		public Material() { }
		public Material(Shader shader) { this.shader = shader; }
		public Material(Material source) { props = source.props; shader = source.shader; name = source.name; }

		T Get<T>(string key, T fallback) { object v; return props.TryGetValue(key, out v) && v is T t ? t : fallback; }
		void Set(string key, object value) { props = new Dictionary<string, object>(props) { [key] = value }; }
		public Color color { get { return GetColor("_Color"); } set { SetColor("_Color", value); } }
		public Vector2 mainTextureOffset { get { return GetTextureOffset("_MainTex"); } set { SetTextureOffset("_MainTex", value); } }
		public Color GetColor(string propertyName) { return Get(propertyName, new Color(0f, 0f, 0f, 0f)); }
		public void SetColor(string propertyName, Color color) { Set(propertyName, color); }
		public Vector2 GetTextureOffset(string propertyName) { return Get(propertyName + "@offset", new Vector2(0f, 0f)); }
		public void SetTextureOffset(string propertyName, Vector2 offset) { Set(propertyName + "@offset", offset); }
	}

	public struct CombineInstance
	{
		public Mesh mesh;
		public int subMeshIndex;
		public Matrix4x4 transform;
	}

	// Arrays are copied in and out, as Unity does, so a clone of a mesh never shares changes.
	public sealed class Mesh : Object
	{
		Vector3[] verts = new Vector3[0], norms = new Vector3[0];
		Vector2[] uvs = new Vector2[0];
		int[] tris = new int[0];
		public Mesh() { }
		public Vector3[] vertices { get { return (Vector3[])verts.Clone(); } set { verts = value == null ? new Vector3[0] : (Vector3[])value.Clone(); } }
		public Vector3[] normals { get { return (Vector3[])norms.Clone(); } set { norms = value == null ? new Vector3[0] : (Vector3[])value.Clone(); } }
		public Vector2[] uv { get { return (Vector2[])uvs.Clone(); } set { uvs = value == null ? new Vector2[0] : (Vector2[])value.Clone(); } }
		public int[] triangles { get { return (int[])tris.Clone(); } set { tris = value == null ? new int[0] : (int[])value.Clone(); } }
		public int vertexCount { get { return verts.Length; } }
		public Bounds bounds
		{
			get
			{
				if (verts.Length == 0) return new Bounds();
				var b = new Bounds(verts[0], Vector3.zero);
				foreach (Vector3 v in verts) b.Encapsulate(v);
				return b;
			}
		}

		// Merges the meshes into this one: vertices and normals placed by each instance's matrix,
		// triangle indices shifted. Missing normals or uvs are filled with zeros.
		public void CombineMeshes(CombineInstance[] combine) { CombineMeshes(combine, true); }
		public void CombineMeshes(CombineInstance[] combine, bool mergeSubMeshes)
		{
			var parts = combine.Where(c => c.mesh != null).ToList();
			bool hasNormals = parts.Any(c => c.mesh.norms.Length > 0), hasUv = parts.Any(c => c.mesh.uvs.Length > 0);
			var v = new List<Vector3>(); var n = new List<Vector3>(); var u = new List<Vector2>(); var t = new List<int>();
			foreach (CombineInstance c in parts)
			{
				Mesh m = c.mesh;
				int offset = v.Count;
				for (int i = 0; i < m.verts.Length; i++)
				{
					v.Add(c.transform.MultiplyPoint3x4(m.verts[i]));
					if (hasNormals) n.Add(i < m.norms.Length ? c.transform.MultiplyVector(m.norms[i]).normalized : Vector3.zero);
					if (hasUv) u.Add(i < m.uvs.Length ? m.uvs[i] : new Vector2(0f, 0f));
				}
				foreach (int index in m.tris) t.Add(index + offset);
			}
			verts = v.ToArray(); norms = n.ToArray(); uvs = u.ToArray(); tris = t.ToArray();
		}
	}

	public class AudioClip : Object
	{
		public float length;
		public AudioClip() { }
	}

	public class AnimationClip : Object
	{
		public float length = 1f;
		public WrapMode wrapMode;
		public AnimationClip() { }
	}

	// ---- Rendering ----

	public class Renderer : Component
	{
		public bool enabled = true;
		// As Unity: true while an enabled camera sees the renderer's box, kept by the frame loop (a
		// new copy starts unseen).
		public bool isVisible { get { return Host.visible.Contains(this); } }
		Material[] mats = new Material[0];

		public Material sharedMaterial
		{
			get { return mats.Length > 0 ? mats[0] : null; }
			set { if (mats.Length == 0) mats = new Material[1]; else mats = (Material[])mats.Clone(); mats[0] = value; }
		}
		public Material[] sharedMaterials { get { return (Material[])mats.Clone(); } set { mats = value == null ? new Material[0] : (Material[])value.Clone(); } }
		// As Unity: the first access makes a copy of the shared material that only this renderer uses.
		public Material material
		{
			get
			{
				Material m = sharedMaterial;
				if (m != null && m.instanceOwner == this) return m;
				m = OwnCopy(m);
				sharedMaterial = m;
				return m;
			}
			set { sharedMaterial = value; }
		}
		Material OwnCopy(Material m)
		{
			Material copy = m == null ? new Material() : Object.Instantiate(m);
			if (m != null) copy.name = m.name + " (Instance)";
			copy.instanceOwner = this;
			return copy;
		}

		// The world box of the mesh on this object; for a TextMesh, an estimate from its text.
		public Bounds bounds
		{
			get
			{
				var filter = GetComponent<MeshFilter>();
				if (filter != null && filter.sharedMesh != null && filter.sharedMesh.vertexCount > 0)
					return Bounds.Transformed(filter.sharedMesh.bounds, transform.localToWorldMatrix);
				var text = GetComponent<TextMesh>();
				if (text != null) return Bounds.Transformed(new Bounds(Vector3.zero, text.EstimateSize()), transform.localToWorldMatrix);
				return new Bounds(transform.position, Vector3.zero);
			}
		}
	}

	public class MeshRenderer : Renderer { }
	public class ParticleSystemRenderer : Renderer { }
	public class ParticleRenderer : Renderer { }

	public class MeshFilter : Component
	{
		public Mesh sharedMesh;
		// As Unity: reading mesh gives this filter its own copy of the shared mesh.
		Mesh owned;
		public Mesh mesh
		{
			get
			{
				if (sharedMesh != null && ReferenceEquals(sharedMesh, owned)) return owned;
				owned = sharedMesh == null ? new Mesh() : Object.Instantiate(sharedMesh);
				if (sharedMesh != null) owned.name = sharedMesh.name + " Instance";
				return sharedMesh = owned;
			}
			set { sharedMesh = owned = value; }
		}
	}

	public class TextMesh : Component
	{
		public string text = "";
		public float characterSize = 1f;
		public int fontSize;
		public Color color = new Color(1f, 1f, 1f, 1f);
		// Local size of the text block: a line is 0.1 × characterSize × font size high (13 when
		// fontSize is 0) and a character half as wide.
		internal Vector3 EstimateSize()
		{
			string[] lines = (text ?? "").Split('\n');
			float line = 0.1f * characterSize * (fontSize > 0 ? fontSize : 13);
			return new Vector3(lines.Max(l => l.Length) * line * 0.5f, lines.Length * line, 0f);
		}
	}

	public class GUIElement : Behaviour { }
	public class GUIText : GUIElement
	{
		public string text = "";
	}
	public class GUITexture : GUIElement
	{
		public Color color = new Color(0.5f, 0.5f, 0.5f, 0.5f);
	}

	public class Light : Behaviour
	{
		public Color color = new Color(1f, 1f, 1f, 1f);
		public float intensity = 1f;
	}

	[RequireComponent(typeof(ParticleSystemRenderer))]
	public class ParticleSystem : Component
	{
		public bool enableEmission = true;
		public Color startColor = new Color(1f, 1f, 1f, 1f);
	}

	public class ParticleEmitter : Component
	{
		public bool emit = true;
	}

	// ---- Camera ----

	public class Camera : Behaviour
	{
		public float fieldOfView = 60f, nearClipPlane = 0.3f, farClipPlane = 1000f, depth;
		public CameraClearFlags clearFlags = CameraClearFlags.Skybox;
		public Color backgroundColor = new Color(0.19215687f, 0.3019608f, 0.4745098f, 0.019607844f);
		public Rect rect = new Rect(0f, 0f, 1f, 1f);

		// The first enabled camera tagged "MainCamera" on an active object.
		public static Camera main
		{
			get
			{
				foreach (GameObject g in GameObject.scene)
					if (g.tag == "MainCamera" && g.activeInHierarchy)
						foreach (Component c in g.GetComponents(typeof(Camera))) if (((Camera)c).enabled) return (Camera)c;
				return null;
			}
		}

		// The part of the screen the camera draws to, in pixels.
		Rect pixelRect
		{
			get
			{
				float x0 = Mathf.Clamp01(rect.x), y0 = Mathf.Clamp01(rect.y), x1 = Mathf.Clamp01(rect.x + rect.width), y1 = Mathf.Clamp01(rect.y + rect.height);
				return new Rect(x0 * Screen.width, y0 * Screen.height, (x1 - x0) * Screen.width, (y1 - y0) * Screen.height);
			}
		}
		public float aspect { get { Rect r = pixelRect; return r.height > 0f ? r.width / r.height : 1f; } }

		float TanHalf { get { return (float)Math.Tan(fieldOfView * Mathf.Deg2Rad * 0.5f); } }
		// Camera space: x right, y up, z forward along the transform (scale is ignored, as in Unity).
		Vector3 ViewportToCamera(Vector3 v)
		{
			float t = TanHalf;
			return new Vector3((v.x * 2f - 1f) * t * aspect * v.z, (v.y * 2f - 1f) * t * v.z, v.z);
		}
		Vector3 CameraToViewport(Vector3 c)
		{
			float t = TanHalf, z = Math.Abs(c.z) < 1e-7f ? 1e-7f : c.z;
			return new Vector3((c.x / (z * t * aspect) + 1f) * 0.5f, (c.y / (z * t) + 1f) * 0.5f, c.z);
		}

		public Vector3 ScreenToViewportPoint(Vector3 p) { Rect r = pixelRect; return new Vector3((p.x - r.x) / r.width, (p.y - r.y) / r.height, p.z); }
		public Vector3 ViewportToScreenPoint(Vector3 v) { Rect r = pixelRect; return new Vector3(r.x + v.x * r.width, r.y + v.y * r.height, v.z); }
		public Vector3 ViewportToWorldPoint(Vector3 v) { return transform.position + transform.rotation * ViewportToCamera(v); }
		public Vector3 WorldToViewportPoint(Vector3 p) { return CameraToViewport(Quaternion.Inverse(transform.rotation) * (p - transform.position)); }
		public Vector3 ScreenToWorldPoint(Vector3 p) { return ViewportToWorldPoint(ScreenToViewportPoint(p)); }
		public Vector3 WorldToScreenPoint(Vector3 p) { return ViewportToScreenPoint(WorldToViewportPoint(p)); }
		// A ray from the near plane through the screen point.
		public Ray ViewportPointToRay(Vector3 v)
		{
			Vector3 near = ViewportToWorldPoint(new Vector3(v.x, v.y, nearClipPlane));
			return new Ray(near, near - transform.position);
		}
		public Ray ScreenPointToRay(Vector3 p) { return ViewportPointToRay(ScreenToViewportPoint(p)); }

		// The camera's view as it stands: whether a world box is at least partly in it, that is not
		// wholly behind one of its six planes (near, far, the sides), each an inward normal and a point.
		internal Func<Bounds, bool> View()
		{
			Quaternion rot = transform.rotation;
			Vector3 at = transform.position, f = rot * Vector3.forward;
			float t = TanHalf, a = t * aspect;
			var planes = new[] { (n: f, p: at + f * nearClipPlane), (n: -f, p: at + f * farClipPlane), (n: rot * new Vector3(-1f, 0f, a), p: at),
				(n: rot * new Vector3(1f, 0f, a), p: at), (n: rot * new Vector3(0f, -1f, t), p: at), (n: rot * new Vector3(0f, 1f, t), p: at) };
			return b => planes.All(q => Vector3.Dot(q.n, b.center - q.p) + Math.Abs(q.n.x) * b.extents.x + Math.Abs(q.n.y) * b.extents.y + Math.Abs(q.n.z) * b.extents.z >= 0f);
		}
	}

	// ---- Physics ----

	public class Collider : Component
	{
		public bool enabled = true;
		public bool isTrigger;
		// The collider's box in the object's local space.
		internal virtual Bounds LocalBox { get { return new Bounds(Vector3.zero, Vector3.one); } }
		// World-axis box: the local centre placed by the transform, the size times the scale.
		public Bounds bounds
		{
			get
			{
				Bounds local = LocalBox;
				Vector3 s = transform.lossyScale;
				return new Bounds(transform.TransformPoint(local.center), Vector3.Scale(local.size, new Vector3(Math.Abs(s.x), Math.Abs(s.y), Math.Abs(s.z))));
			}
		}
	}
	public class BoxCollider : Collider
	{
		public Vector3 center, size = Vector3.one;
		internal override Bounds LocalBox { get { return new Bounds(center, size); } }
	}
	public class SphereCollider : Collider
	{
		public Vector3 center;
		public float radius = 0.5f;
		internal override Bounds LocalBox { get { return new Bounds(center, Vector3.one * (radius * 2f)); } }
	}
	public class MeshCollider : Collider
	{
		public Mesh sharedMesh;
		internal override Bounds LocalBox { get { return sharedMesh != null && sharedMesh.vertexCount > 0 ? sharedMesh.bounds : base.LocalBox; } }
	}
	// Contact state is set by the host.
	public class WheelCollider : Collider
	{
		public bool isGrounded;
	}

	public struct ContactPoint
	{
		public Vector3 point, normal;
		public Collider thisCollider, otherCollider;
	}

	// Built by the host to send OnCollisionEnter: the other object's collider (and rigidbody).
	public class Collision
	{
		public Vector3 relativeVelocity;
		public Collider collider;
		public Rigidbody rigidbody;
		public ContactPoint[] contacts = new ContactPoint[0];
		public Transform transform { get { return rigidbody != null ? rigidbody.transform : collider != null ? collider.transform : null; } }
		public GameObject gameObject { get { Transform t = transform; return t != null ? t.gameObject : null; } }
	}

	// No collisions and no gravity: forces change the velocity each fixed step and the velocity
	// moves the transform. Torques use the mass as the moment of inertia.
	public class Rigidbody : Component
	{
		public Vector3 velocity, angularVelocity;
		public float mass = 1f, drag, angularDrag = 0.05f;
		public bool useGravity = true;
		bool kinematic;
		Vector3 force, acceleration, impulse, velocityChange, torque, angularAcceleration, angularImpulse, angularVelocityChange;

		// A body turned kinematic loses its velocity.
		public bool isKinematic
		{
			get { return kinematic; }
			set { kinematic = value; if (value) { velocity = Vector3.zero; angularVelocity = Vector3.zero; } }
		}

		public void AddForce(Vector3 f) { AddForce(f, ForceMode.Force); }
		public void AddForce(Vector3 f, ForceMode mode)
		{
			if (mode == ForceMode.Force) force += f; else if (mode == ForceMode.Acceleration) acceleration += f;
			else if (mode == ForceMode.Impulse) impulse += f; else velocityChange += f;
		}
		public void AddRelativeForce(Vector3 f) { AddForce(transform.TransformDirection(f), ForceMode.Force); }
		public void AddRelativeForce(float x, float y, float z) { AddRelativeForce(new Vector3(x, y, z)); }
		public void AddTorque(Vector3 t, ForceMode mode)
		{
			if (mode == ForceMode.Force) torque += t; else if (mode == ForceMode.Acceleration) angularAcceleration += t;
			else if (mode == ForceMode.Impulse) angularImpulse += t; else angularVelocityChange += t;
		}
		public void AddRelativeTorque(Vector3 t) { AddTorque(transform.TransformDirection(t), ForceMode.Force); }

		// One fixed step (called by the host for every rigidbody on an active object).
		internal void Integrate(float dt)
		{
			if (!kinematic)
			{
				float m = mass > 0f ? mass : 1f;
				velocity += (force / m + acceleration) * dt + impulse / m + velocityChange;
				angularVelocity += (torque / m + angularAcceleration) * dt + angularImpulse / m + angularVelocityChange;
				velocity *= Math.Max(0f, 1f - drag * dt);
				angularVelocity *= Math.Max(0f, 1f - angularDrag * dt);
				if (angularVelocity.magnitude > Physics.maxAngularVelocity) angularVelocity = angularVelocity.normalized * Physics.maxAngularVelocity;
				transform.position += velocity * dt;
				float angle = angularVelocity.magnitude * dt;
				if (angle > 0f) transform.rotation = Quaternion.AngleAxis(angle * Mathf.Rad2Deg, angularVelocity) * transform.rotation;
			}
			force = acceleration = impulse = velocityChange = torque = angularAcceleration = angularImpulse = angularVelocityChange = Vector3.zero;
		}
	}

	public static class Physics
	{
		public const int IgnoreRaycastLayer = 4, DefaultRaycastLayers = ~IgnoreRaycastLayer, AllLayers = -1;
		public static float maxAngularVelocity = 7f;
		internal static void Reset() { maxAngularVelocity = 7f; }

		public static bool Raycast(Ray ray, out RaycastHit hitInfo) { return Raycast(ray.origin, ray.direction, out hitInfo, Mathf.Infinity, DefaultRaycastLayers); }
		public static bool Raycast(Ray ray, out RaycastHit hitInfo, float distance) { return Raycast(ray.origin, ray.direction, out hitInfo, distance, DefaultRaycastLayers); }
		public static bool Raycast(Ray ray, out RaycastHit hitInfo, float distance, int layerMask) { return Raycast(ray.origin, ray.direction, out hitInfo, distance, layerMask); }
		public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hitInfo, float distance, int layerMask)
		{
			// Every enabled collider of an active object, as a world-axis box; a ray that starts
			// inside a box does not hit it.
			hitInfo = new RaycastHit();
			Vector3 dir = direction.normalized;
			if (dir.sqrMagnitude == 0f) return false;
			bool found = false;
			foreach (GameObject g in GameObject.scene.ToList())
			{
				if (!g.activeInHierarchy || (layerMask & (1 << g.layer)) == 0) continue;
				foreach (Component c in g.GetComponents(typeof(Collider)))
				{
					var col = (Collider)c;
					float t; Vector3 normal;
					if (!col.enabled || !HitBox(col.bounds, origin, dir, out t, out normal) || t > distance || (found && t >= hitInfo.distance)) continue;
					found = true;
					hitInfo = new RaycastHit { point = origin + dir * t, normal = normal, distance = t, collider = col };
				}
			}
			return found;
		}
		static bool HitBox(Bounds box, Vector3 o, Vector3 d, out float tNear, out Vector3 normal)
		{
			tNear = float.NegativeInfinity; normal = Vector3.zero;
			float tFar = float.PositiveInfinity;
			Vector3 lo = box.min, hi = box.max;
			for (int axis = 0; axis < 3; axis++)
			{
				float oa = axis == 0 ? o.x : axis == 1 ? o.y : o.z, da = axis == 0 ? d.x : axis == 1 ? d.y : d.z;
				float la = axis == 0 ? lo.x : axis == 1 ? lo.y : lo.z, ha = axis == 0 ? hi.x : axis == 1 ? hi.y : hi.z;
				if (Math.Abs(da) < 1e-9f) { if (oa < la || oa > ha) return false; continue; }
				float t1 = (la - oa) / da, t2 = (ha - oa) / da;
				float enter = Math.Min(t1, t2), exit = Math.Max(t1, t2);
				if (enter > tNear)
				{
					tNear = enter;
					float sign = da > 0 ? -1f : 1f;
					normal = new Vector3(axis == 0 ? sign : 0f, axis == 1 ? sign : 0f, axis == 2 ? sign : 0f);
				}
				tFar = Math.Min(tFar, exit);
			}
			return tNear >= 0f && tNear <= tFar;
		}
	}

	// ---- Sound ----

	// Playback is timed on real time (audio does not follow Time.timeScale): a clip that has run
	// its length (divided by |pitch|) is no longer playing unless it loops.
	public class AudioSource : Behaviour
	{
		public AudioClip clip;
		public float pitch = 1f;
		float vol = 1f;
		// As Unity: kept in 0..1.
		public float volume { get { return vol; } set { vol = Mathf.Clamp01(value); } }
		public bool loop;
		bool playing, paused;
		float startedAt, startTime, oneShotEnd = float.NegativeInfinity;

		static float Now { get { return Time.realtimeSinceStartup; } }
		float Rate { get { return Math.Abs(pitch); } }
		public float time
		{
			get
			{
				if (!playing) return startTime;
				float t = startTime + (Now - startedAt) * Rate;
				if (clip == null || clip.length <= 0f) return 0f;
				return loop ? t % clip.length : t < clip.length ? t : 0f;
			}
			set { startTime = value; startedAt = Now; }
		}
		public bool isPlaying
		{
			get
			{
				if (Now < oneShotEnd) return true;
				if (!playing || clip == null) return false;
				return loop || startTime + (Now - startedAt) * Rate < clip.length;
			}
		}
		public void Play()
		{
			if (clip == null) return;
			if (!paused) startTime = 0f;
			paused = false; playing = true; startedAt = Now;
		}
		public void Pause() { if (playing && !paused) { startTime = time; paused = true; playing = false; } }
		public void Stop() { playing = paused = false; startTime = 0f; oneShotEnd = float.NegativeInfinity; }
		public void PlayOneShot(AudioClip clip, float volumeScale)
		{
			if (clip == null) return;
			float end = Rate > 0f ? Now + clip.length / Rate : float.PositiveInfinity;
			oneShotEnd = Math.Max(oneShotEnd, end);
		}
	}

	// ---- Animation ----

	// Timed on Time.time (it follows timeScale): a state that is not looping stops at its length.
	public sealed class AnimationState
	{
		float speedField = 1f, timeBase, startedAt;
		bool enabledField;
		public string name;
		public AnimationClip clip;
		public WrapMode wrapMode;
		public float weight = 1f;
		public float length { get { return clip != null ? clip.length : 0f; } }
		public float speed { get { return speedField; } set { timeBase = time; startedAt = Time.time; speedField = value; } }
		public bool enabled { get { return enabledField; } set { timeBase = time; startedAt = Time.time; enabledField = value; } }
		public float time { get { return enabledField ? timeBase + (Time.time - startedAt) * speedField : timeBase; } set { timeBase = value; startedAt = Time.time; } }
		public float normalizedTime { get { return length > 0f ? time / length : 0f; } set { time = value * length; } }
		internal bool playing
		{
			get
			{
				if (!enabledField) return false;
				if (wrapMode == WrapMode.Loop || wrapMode == WrapMode.PingPong || wrapMode == WrapMode.ClampForever) return true;
				float t = time;
				return speedField >= 0f ? t < length : t > 0f;
			}
		}
		internal AnimationState Copy() { return (AnimationState)MemberwiseClone(); }
	}

	public class Animation : Behaviour, IEnumerable
	{
		// Copied state by state when the object is instantiated.
		sealed class StateList : List<AnimationState>, ICloneable { public object Clone() { var l = new StateList(); l.AddRange(this.Select(s => s.Copy())); return l; } }
		StateList states = new StateList();
		WrapMode wrap;
		public AnimationClip clip;

		public WrapMode wrapMode { get { return wrap; } set { wrap = value; foreach (AnimationState s in states) s.wrapMode = value; } }
		public AnimationState this[string name] { get { return states.FirstOrDefault(s => s.name == name); } }
		public void AddClip(AnimationClip clip, string newName)
		{
			states.RemoveAll(s => s.name == newName);
			states.Add(new AnimationState { name = newName, clip = clip, wrapMode = clip != null && clip.wrapMode != WrapMode.Default ? clip.wrapMode : wrap });
		}

		public bool isPlaying { get { return states.Any(s => s.playing); } }
		public bool IsPlaying(string name) { AnimationState s = this[name]; return s != null && s.playing; }

		// The default clip; the stand-in adds a state for it if it was not added with AddClip.
		public bool Play()
		{
			if (clip == null) return false;
			AnimationState s = states.FirstOrDefault(st => st.clip == clip);
			if (s == null) { AddClip(clip, clip.name); s = this[clip.name]; }
			return Play(s);
		}
		public bool Play(string animation)
		{
			AnimationState s = this[animation];
			if (s == null)
			{
				Debug.LogWarning("The animation state " + animation + " could not be played because it couldn't be found!\nPlease attach an animation clip with the name '" + animation + "' or call this function only for existing animations.");
				return false;
			}
			return Play(s);
		}
		// Other states stop; a state that is still playing goes on, one that is not starts over.
		bool Play(AnimationState s)
		{
			foreach (AnimationState other in states) if (other != s && other.enabled) { other.enabled = false; other.time = 0f; }
			if (!s.playing) { s.enabled = false; s.time = 0f; }
			s.enabled = true;
			return true;
		}
		// The fade is not modelled: the same as Play.
		public void CrossFade(string animation) { Play(animation); }
		public void CrossFade(string animation, float fadeLength) { Play(animation); }
		public void Stop() { foreach (AnimationState s in states) { s.enabled = false; s.time = 0f; } }
		public void Rewind() { foreach (AnimationState s in states) s.time = 0f; }
		public IEnumerator GetEnumerator() { return states.ToList().GetEnumerator(); }
	}
}
