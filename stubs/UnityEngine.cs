// Stand-in for Unity 4's UnityEngine: only the members that src/ calls, plus EngineLoop, the host's
// part (run a frame, empty the scene, mark a prefab). Maths and times give real values; no physics,
// rendering or sound is simulated; what reaches outside the game prints one line through Debug.Log.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine {
	public struct Vector2 {
		public float x, y;
		public Vector2(float x, float y) { this.x = x; this.y = y; }
		public static Vector2 zero { get { return new Vector2(0, 0); } }
		public float magnitude { get { return (float)Math.Sqrt(x * x + y * y); } }
		public static Vector2 operator -(Vector2 a, Vector2 b) { return new Vector2(a.x - b.x, a.y - b.y); }
	}

	public struct Vector3 {
		public float x, y, z;
		public Vector3(float x, float y, float z) { this.x = x; this.y = y; this.z = z; }
		public static Vector3 zero { get { return new Vector3(0, 0, 0); } }
		public static Vector3 one { get { return new Vector3(1, 1, 1); } }
		public static Vector3 up { get { return new Vector3(0, 1, 0); } }
		public static Vector3 right { get { return new Vector3(1, 0, 0); } }
		public static Vector3 left { get { return new Vector3(-1, 0, 0); } }
		public static Vector3 forward { get { return new Vector3(0, 0, 1); } }
		public float magnitude { get { return (float)Math.Sqrt(Dot(this, this)); } }
		public Vector3 normalized { get { float m = magnitude; return m > 1e-5f ? this / m : zero; } }
		public void Normalize() { this = normalized; }
		public static Vector3 operator +(Vector3 a, Vector3 b) { return new Vector3(a.x + b.x, a.y + b.y, a.z + b.z); }
		public static Vector3 operator -(Vector3 a, Vector3 b) { return new Vector3(a.x - b.x, a.y - b.y, a.z - b.z); }
		public static Vector3 operator -(Vector3 a) { return new Vector3(-a.x, -a.y, -a.z); }
		public static Vector3 operator *(Vector3 a, float d) { return new Vector3(a.x * d, a.y * d, a.z * d); }
		public static Vector3 operator *(float d, Vector3 a) { return a * d; }
		public static Vector3 operator /(Vector3 a, float d) { return new Vector3(a.x / d, a.y / d, a.z / d); }
		public static float Dot(Vector3 a, Vector3 b) { return a.x * b.x + a.y * b.y + a.z * b.z; }
		public static Vector3 Cross(Vector3 a, Vector3 b) { return new Vector3(a.y * b.z - a.z * b.y, a.z * b.x - a.x * b.z, a.x * b.y - a.y * b.x); }
		public static Vector3 Scale(Vector3 a, Vector3 b) { return new Vector3(a.x * b.x, a.y * b.y, a.z * b.z); }
		public static float Angle(Vector3 from, Vector3 to) {
			return (float)Math.Acos(Mathf.Clamp(Dot(from.normalized, to.normalized), -1, 1)) * Mathf.Rad2Deg;
		}
		public static Vector3 MoveTowards(Vector3 current, Vector3 target, float maxDistanceDelta) {
			Vector3 d = target - current;
			float m = d.magnitude;
			return m <= maxDistanceDelta || m == 0 ? target : current + d / m * maxDistanceDelta;
		}
		public override string ToString() { return "(" + x.ToString("0.00") + ", " + y.ToString("0.00") + ", " + z.ToString("0.00") + ")"; }
	}

	public struct Quaternion {
		public float x, y, z, w;
		public Quaternion(float x, float y, float z, float w) { this.x = x; this.y = y; this.z = z; this.w = w; }
		public static Quaternion identity { get { return new Quaternion(0, 0, 0, 1); } }
		public static Quaternion AngleAxis(float angle, Vector3 axis) {
			float h = angle * Mathf.Deg2Rad / 2;
			Vector3 v = axis.normalized * (float)Math.Sin(h);
			return new Quaternion(v.x, v.y, v.z, (float)Math.Cos(h));
		}
		// Unity's order: z first, then x, then y.
		public static Quaternion Euler(Vector3 e) { return AngleAxis(e.y, Vector3.up) * AngleAxis(e.x, Vector3.right) * AngleAxis(e.z, Vector3.forward); }
		public static Quaternion Euler(float x, float y, float z) { return Euler(new Vector3(x, y, z)); }
		public static Quaternion Inverse(Quaternion q) { return new Quaternion(-q.x, -q.y, -q.z, q.w); }
		public Vector3 eulerAngles {
			get {
				float ex = (float)Math.Asin(Mathf.Clamp(2 * (w * x - y * z), -1, 1));
				float ey = (float)Math.Atan2(2 * (w * y + x * z), 1 - 2 * (x * x + y * y));
				float ez = (float)Math.Atan2(2 * (w * z + x * y), 1 - 2 * (x * x + z * z));
				return new Vector3(Degrees(ex), Degrees(ey), Degrees(ez));
			}
		}
		static float Degrees(float radians) { return (radians * Mathf.Rad2Deg + 360) % 360; }
		public void ToAngleAxis(out float angle, out Vector3 axis) {
			float cw = Mathf.Clamp(w, -1, 1);
			angle = 2 * (float)Math.Acos(cw) * Mathf.Rad2Deg;
			float s = (float)Math.Sqrt(1 - cw * cw);
			axis = s < 1e-5f ? Vector3.right : new Vector3(x / s, y / s, z / s);
		}
		public static Quaternion operator *(Quaternion a, Quaternion b) {
			return new Quaternion(a.w * b.x + a.x * b.w + a.y * b.z - a.z * b.y, a.w * b.y + a.y * b.w + a.z * b.x - a.x * b.z,
				a.w * b.z + a.z * b.w + a.x * b.y - a.y * b.x, a.w * b.w - a.x * b.x - a.y * b.y - a.z * b.z);
		}
		public static Vector3 operator *(Quaternion q, Vector3 v) {
			Vector3 u = new Vector3(q.x, q.y, q.z);
			Vector3 t = Vector3.Cross(u, v) * 2;
			return v + t * q.w + Vector3.Cross(u, t);
		}
	}

	public struct Color {
		public float r, g, b, a;
		public Color(float r, float g, float b, float a) { this.r = r; this.g = g; this.b = b; this.a = a; }
		public static Color black { get { return new Color(0, 0, 0, 1); } }
		public static Color white { get { return new Color(1, 1, 1, 1); } }
		public static Color Lerp(Color a, Color b, float t) {
			t = Mathf.Clamp01(t);
			return new Color(a.r + (b.r - a.r) * t, a.g + (b.g - a.g) * t, a.b + (b.b - a.b) * t, a.a + (b.a - a.a) * t);
		}
	}

	public struct Bounds {
		public Vector3 size;
	}

	public static class Mathf {
		public const float PI = (float)Math.PI, Deg2Rad = PI / 180, Rad2Deg = 180 / PI;
		public static float Sin(float f) { return (float)Math.Sin(f); }
		public static float Asin(float f) { return (float)Math.Asin(f); }
		public static float Atan2(float y, float x) { return (float)Math.Atan2(y, x); }
		public static float Abs(float f) { return Math.Abs(f); }
		public static float Max(float a, float b) { return Math.Max(a, b); }
		public static float Clamp(float v, float min, float max) { return v < min ? min : v > max ? max : v; }
		public static float Clamp01(float v) { return Clamp(v, 0, 1); }
		public static float Lerp(float a, float b, float t) { return a + (b - a) * Clamp01(t); }
		public static float MoveTowards(float current, float target, float maxDelta) {
			return Math.Abs(target - current) <= maxDelta ? target : current + Math.Sign(target - current) * maxDelta;
		}
	}

	public static class Random {
		/// <summary>
		/// Seeded with 0 and reseeded by EngineLoop.Clear, so each run draws the same sequence;
		/// Unity seeds its generator differently on each run.
		/// </summary>
		internal static System.Random generator = new System.Random(0);
		public static float value { get { return (float)generator.NextDouble(); } }
		public static int Range(int min, int max) { return max > min ? generator.Next(min, max) : min; }
	}

	public static class Time {
		/// <summary>
		/// deltaTime is always 0.02 times timeScale, so game time depends only on how many frames
		/// are run; in Unity it is the real time the last frame took.
		/// </summary>
		public const float frameLength = 0.02f;
		public static float timeScale = 1;
		public static float deltaTime { get { return frameLength * timeScale; } }
		public static float timeSinceLevelLoad { get; internal set; }
	}

	public enum TouchPhase { Began, Moved, Stationary, Ended, Canceled }

	public struct Touch {
		public Vector2 position;
		public TouchPhase phase;
		public int fingerId;
	}

	// The host sets the touches of the coming frame and the screen's size.
	public static class Input {
		public static Touch[] touches = new Touch[0];
		public static int touchCount { get { return touches.Length; } }
	}

	public static class Screen {
		/// <summary>
		/// A fixed 800 by 480 screen, where Unity reports the real display or window size.
		/// </summary>
		public static int width = 800, height = 480;
	}

	public static class Debug {
		public static void Log(object message) { Console.WriteLine(message); }
	}

	public static class Application {
		/// <summary>
		/// OpenURL, Quit and CaptureScreenshot only print a line here; Unity opens the URL, ends
		/// the player and writes the image file.
		/// </summary>
		public static void OpenURL(string url) { Debug.Log("Application: open URL " + url); }
		public static void Quit() { Debug.Log("Application: quit"); }
		public static void CaptureScreenshot(string filename) { Debug.Log("Application: screenshot " + filename); }
	}

	public static class PlayerPrefs {
		// Nothing in the game saves a preference, so the default is what is stored.
		public static int GetInt(string key, int defaultValue) { return defaultValue; }
	}

	public static class Graphics {
		public static void Blit(Texture source, RenderTexture dest, Material mat) {
			Debug.Log("Graphics: blit " + source.name + " to " + dest.name + " through " + mat.name);
		}
	}

	public class HideInInspector : Attribute { }

	[AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
	public class RequireComponent : Attribute {
		public Type type;
		public RequireComponent(Type type) { this.type = type; }
	}

	public class Object {
		string objectName;
		internal bool destroyed;
		public virtual string name { get { return objectName; } set { objectName = value; } }

		// Like Unity, a destroyed object equals null.
		public static bool operator ==(Object a, Object b) {
			bool aNull = (object)a == null || a.destroyed, bNull = (object)b == null || b.destroyed;
			return aNull || bNull ? aNull && bNull : ReferenceEquals(a, b);
		}
		public static bool operator !=(Object a, Object b) { return !(a == b); }

		public static void Destroy(Object obj) { Destroy(obj, 0); }
		public static void Destroy(Object obj, float t) { EngineLoop.destroys.Add(new KeyValuePair<Object, float>(obj, Time.timeSinceLevelLoad + t)); }

		// A live copy of the object's whole GameObject tree; references into the tree point at the copies.
		public static Object Instantiate(Object original) {
			GameObject source = original as GameObject ?? ((Component)original).gameObject;
			Dictionary<Object, Object> copies = new Dictionary<Object, Object>();
			// Awake waits for the next EngineLoop.Frame here, while Unity calls Awake on an active
			// copy's components inside Instantiate itself.
			GameObject copy = Copy(source, null, copies);
			copy.name = source.name + "(Clone)";
			foreach (KeyValuePair<Object, Object> pair in copies) {
				if (pair.Key is Component && !(pair.Key is Transform)) {
					for (Type t = pair.Key.GetType(); t != typeof(Component); t = t.BaseType) {
						foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)) {
							// Every public field is copied, serializable or not, and every field
							// of UnityEngine's own types; a private field of a game class keeps
							// its constructor value even where Unity would serialize it.
							// References to plain class objects are shared with the original,
							// where Unity copies serializable class fields by value.
							bool serialized = f.IsPublic || t.Assembly == typeof(Object).Assembly;
							if (serialized && !typeof(Delegate).IsAssignableFrom(f.FieldType)) {
								f.SetValue(pair.Value, Remap(f.GetValue(pair.Key), copies));
							}
						}
					}
				}
			}
			return copies[original];
		}

		static GameObject Copy(GameObject source, Transform parent, Dictionary<Object, Object> copies) {
			GameObject copy = new GameObject(source.name);
			copy.transform.parent = parent;
			copy.transform.localPosition = source.transform.localPosition;
			copy.transform.localRotation = source.transform.localRotation;
			copy.transform.localScale = source.transform.localScale;
			copy.SetActive(source.activeSelf);
			copy.layer = source.layer;
			copy.tag = source.tag;
			copies[source] = copy;
			copies[source.transform] = copy.transform;
			foreach (Component c in source.components) {
				if (!(c is Transform)) {
					copies[c] = copy.Attach((Component)Activator.CreateInstance(c.GetType(), true));
				}
			}
			foreach (Transform child in source.transform.children.ToArray()) {
				Copy(child.gameObject, copy.transform, copies);
			}
			return copy;
		}

		static object Remap(object value, Dictionary<Object, Object> copies) {
			Object copy;
			if (value is Object && copies.TryGetValue((Object)value, out copy)) {
				return copy;
			}
			if (value is Array) {
				Array array = (Array)((Array)value).Clone();
				for (int i = 0; i < array.Length; i++) {
					array.SetValue(Remap(array.GetValue(i), copies), i);
				}
				return array;
			}
			if (value is IList && value.GetType().IsGenericType) {
				IList list = (IList)Activator.CreateInstance(value.GetType());
				foreach (object item in (IList)value) {
					list.Add(Remap(item, copies));
				}
				return list;
			}
			return value;
		}
	}

	public sealed class GameObject : Object {
		internal List<Component> components = new List<Component>();
		internal bool isPrefab;
		public Transform transform { get; private set; }
		public bool activeSelf { get; private set; }
		public int layer;
		public string tag = "Untagged";

		public GameObject(string name) {
			this.name = name;
			activeSelf = true;
			transform = (Transform)Attach(new Transform());
			EngineLoop.objects.Add(this);
		}

		/// <summary>
		/// This only sets the flag. Unlike Unity, it sends no OnEnable or OnDisable, and components
		/// of a newly active object first Awake on the next Frame.
		/// </summary>
		public void SetActive(bool value) { activeSelf = value; }

		public bool activeInHierarchy {
			get { return activeSelf && !destroyed && (transform.parent == null ? !isPrefab : transform.parent.gameObject.activeInHierarchy); }
		}

		public T GetComponent<T>() where T : Component { return (T)GetComponent(typeof(T)); }

		internal Component GetComponent(Type type) {
			foreach (Component c in components) {
				if (type.IsInstanceOfType(c)) {
					return c;
				}
			}
			return null;
		}

		public T AddComponent<T>() where T : Component { return (T)AddComponent(typeof(T)); }

		Component AddComponent(Type type) {
			foreach (RequireComponent required in type.GetCustomAttributes(typeof(RequireComponent), true)) {
				if (GetComponent(required.type) == null) {
					AddComponent(required.type);
				}
			}
			// The new component is not awoken here; Unity calls Awake at once when the object is
			// active.
			return Attach((Component)Activator.CreateInstance(type, true));
		}

		internal Component Attach(Component c) {
			c.gameObject = this;
			components.Add(c);
			return c;
		}

		// How the host delivers OnCollisionEnter, OnTriggerEnter, OnMouseDown, OnRenderImage and the like.
		public void SendMessage(string methodName, params object[] args) {
			foreach (Component c in components.ToArray()) {
				EngineLoop.Call(c, methodName, args);
			}
		}

		internal void MarkDestroyed() {
			destroyed = true;
			EngineLoop.objects.Remove(this);
			foreach (Component c in components) {
				c.destroyed = true;
			}
			foreach (Transform child in transform.children) {
				child.gameObject.MarkDestroyed();
			}
		}
	}

	public class Component : Object {
		internal bool awoken, started;
		public GameObject gameObject { get; internal set; }
		public Transform transform { get { return gameObject.transform; } }
		public override string name { get { return gameObject.name; } set { gameObject.name = value; } }
		public string tag { get { return gameObject.tag; } set { gameObject.tag = value; } }
		public T GetComponent<T>() where T : Component { return gameObject.GetComponent<T>(); }
		public Rigidbody rigidbody { get { return GetComponent<Rigidbody>(); } }
		public Collider collider { get { return GetComponent<Collider>(); } }
		public Animation animation { get { return GetComponent<Animation>(); } }
		public Renderer renderer { get { return GetComponent<Renderer>(); } }
	}

	public class Behaviour : Component {
		public bool enabled = true;
	}

	public class MonoBehaviour : Behaviour { }

	public class Transform : Component {
		Transform parentTransform;
		internal List<Transform> children = new List<Transform>();
		public Vector3 localPosition;
		public Quaternion localRotation = Quaternion.identity;
		public Vector3 localScale = Vector3.one;

		// Keeps the world position and rotation, as Unity does.
		public Transform parent {
			get { return parentTransform; }
			set {
				Vector3 p = position;
				Quaternion r = rotation;
				if (parentTransform != null) {
					parentTransform.children.Remove(this);
				}
				parentTransform = value;
				if (value != null) {
					value.children.Add(this);
				}
				position = p;
				rotation = r;
			}
		}
		public Vector3 lossyScale { get { return parent == null ? localScale : Vector3.Scale(parent.lossyScale, localScale); } }
		public Vector3 position {
			get { return parent == null ? localPosition : parent.position + parent.rotation * Vector3.Scale(parent.lossyScale, localPosition); }
			set {
				if (parent == null) {
					localPosition = value;
				} else {
					Vector3 s = parent.lossyScale;
					Vector3 p = Quaternion.Inverse(parent.rotation) * (value - parent.position);
					localPosition = new Vector3(p.x / s.x, p.y / s.y, p.z / s.z);
				}
			}
		}
		public Quaternion rotation {
			get { return parent == null ? localRotation : parent.rotation * localRotation; }
			set { localRotation = parent == null ? value : Quaternion.Inverse(parent.rotation) * value; }
		}
		public Vector3 forward { get { return rotation * Vector3.forward; } }
		public Vector3 up { get { return rotation * Vector3.up; } }
		public void Rotate(Vector3 eulerAngles) { localRotation = localRotation * Quaternion.Euler(eulerAngles); }
		public void LookAt(Vector3 worldPosition) {
			Vector3 d = (worldPosition - position).normalized;
			if (d.magnitude > 0) {
				rotation = Quaternion.Euler(-Mathf.Asin(d.y) * Mathf.Rad2Deg, Mathf.Atan2(d.x, d.z) * Mathf.Rad2Deg, 0);
			}
		}
	}

	public class Rigidbody : Component {
		public bool isKinematic;
		public Vector3 velocity, angularVelocity;
		public float drag, angularDrag = 0.05f;
		public void Sleep() {
			velocity = Vector3.zero;
			angularVelocity = Vector3.zero;
		}
	}

	public class Collider : Component {
		public bool enabled = true, isTrigger;
	}

	public class BoxCollider : Collider {
		public Vector3 size = Vector3.one;
	}

	// Made by the host when it delivers a hit.
	public class Collision {
		public Collider collider;
		public Vector3 relativeVelocity;
		public GameObject gameObject { get { return collider.gameObject; } }
	}

	public class Texture : Object {
		public int width, height;
	}

	public class Texture2D : Texture {
		public Texture2D(int width, int height) { this.width = width; this.height = height; }
	}

	public class RenderTexture : Texture {
		public RenderTexture(int width, int height) { this.width = width; this.height = height; }
	}

	public class Material : Object {
		public Texture mainTexture;
		public Vector2 mainTextureOffset;
	}

	// The bounds are those of a unit mesh, scaled as the object is.
	public class Renderer : Component {
		public bool enabled = true;
		public Material material = new Material();
		public Bounds bounds { get { return new Bounds { size = transform.lossyScale }; } }
	}

	public class MeshRenderer : Renderer { }

	public class Camera : Behaviour {
		// A plain orthographic mapping, 100 pixels a unit, the screen's centre on the camera.
		public Vector3 ScreenToWorldPoint(Vector3 p) {
			Vector3 c = transform.position;
			return new Vector3(c.x + (p.x - Screen.width / 2f) / 100, c.y + (p.y - Screen.height / 2f) / 100, p.z);
		}
		public Vector3 WorldToScreenPoint(Vector3 p) {
			Vector3 c = transform.position;
			return new Vector3((p.x - c.x) * 100 + Screen.width / 2f, (p.y - c.y) * 100 + Screen.height / 2f, p.z - c.z);
		}
	}

	public class AnimationClip : Object {
		public float length;
	}

	// Plays a clip until its length has passed in game time.
	public class Animation : Behaviour {
		public AnimationClip clip;
		AnimationClip playing;
		float playEnd;
		public void Play() {
			playing = clip;
			playEnd = Time.timeSinceLevelLoad + (clip == null ? 0 : clip.length);
		}
		public bool isPlaying { get { return playing != null && Time.timeSinceLevelLoad < playEnd; } }
	}

	public class AudioSource : Behaviour {
		/// <summary>
		/// isPlaying stays true until Stop. No clip is held, so it never runs out as a non-looping
		/// clip does in Unity.
		/// </summary>
		public bool isPlaying { get; private set; }
		public void Play() { isPlaying = true; }
		public void Stop() { isPlaying = false; }
	}

	public class AudioLowPassFilter : Behaviour { }

	public class Light : Behaviour {
		public float intensity = 1;
	}

	public class Projector : Behaviour { }

	// The engine's part, for the host: the scene's objects and the frame loop.
	public static class EngineLoop {
		internal static List<GameObject> objects = new List<GameObject>();
		internal static List<KeyValuePair<Object, float>> destroys = new List<KeyValuePair<Object, float>>();
		static Dictionary<string, MethodInfo> methods = new Dictionary<string, MethodInfo>();

		// A prefab held by the scene does not run: only its copies do.
		public static void Prefab(GameObject prefab) { prefab.isPrefab = true; }

		// One frame: Awake for new components, Start before the first Update, Update, LateUpdate, due Destroys.
		public static void Frame() {
			List<Component> live = new List<Component>();
			foreach (GameObject go in objects.ToArray()) {
				if (go.activeInHierarchy) {
					live.AddRange(go.components);
				}
			}
			foreach (Component c in live) {
				if (!c.awoken && !c.destroyed && c.gameObject.activeInHierarchy) {
					c.awoken = true;
					Call(c, "Awake");
				}
			}
			foreach (Component c in live) {
				if (!c.started && Running(c)) {
					c.started = true;
					Call(c, "Start");
				}
			}
			// Frame sends no FixedUpdate, OnEnable or OnDisable, unlike Unity.
			foreach (string message in new[] { "Update", "LateUpdate" }) {
				foreach (Component c in live) {
					if (c.started && Running(c)) {
						Call(c, message);
					}
				}
			}
			foreach (KeyValuePair<Object, float> due in destroys.ToArray()) {
				if (due.Value <= Time.timeSinceLevelLoad + 1e-4f) {
					destroys.Remove(due);
					DestroyNow(due.Key);
				}
			}
			Time.timeSinceLevelLoad += Time.deltaTime;
		}

		public static void Frames(int count) {
			for (int i = 0; i < count; i++) {
				Frame();
			}
		}

		// Empties the scene and resets time, input and the random sequence.
		public static void Clear() {
			objects.Clear();
			destroys.Clear();
			Time.timeScale = 1;
			Time.timeSinceLevelLoad = 0;
			Input.touches = new Touch[0];
			Random.generator = new System.Random(0);
		}

		static bool Running(Component c) {
			return !c.destroyed && c.gameObject.activeInHierarchy && (!(c is Behaviour) || ((Behaviour)c).enabled);
		}

		static void DestroyNow(Object obj) {
			GameObject go = obj as GameObject;
			if (go != null) {
				if (go.transform.parent != null) {
					go.transform.parent.children.Remove(go.transform);
				}
				go.MarkDestroyed();
			} else if (obj is Component) {
				obj.destroyed = true;
				((Component)obj).gameObject.components.Remove((Component)obj);
			}
		}

		internal static void Call(Component c, string name, params object[] args) {
			string key = c.GetType().FullName + "." + name + "/" + args.Length;
			MethodInfo method;
			if (!methods.TryGetValue(key, out method)) {
				for (Type t = c.GetType(); method == null && t != null; t = t.BaseType) {
					foreach (MethodInfo m in t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)) {
						if (m.Name == name && m.GetParameters().Length == args.Length) {
							method = m;
						}
					}
				}
				methods[key] = method;
			}
			if (method != null) {
				try {
					method.Invoke(c, args);
				} catch (TargetInvocationException e) {
					// The component's exception is rethrown with its own stack trace and stops the
					// frame, where Unity logs it and goes on with the frame.
					System.Runtime.ExceptionServices.ExceptionDispatchInfo.Capture(e.InnerException).Throw();
				}
			}
		}
	}
}
