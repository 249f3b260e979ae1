// Stand-in for the Unity engine: the members the game's scripts call, run on a fixed time step,
// and Harness, the host's side: the build list, scene loads, taps, swipes, calls and the screen.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Reflection;

namespace UnityEngine {
	public enum SendMessageOptions { RequireReceiver, DontRequireReceiver }

	[AttributeUsage(AttributeTargets.Field)]
	public class SerializeField : Attribute { }
	[AttributeUsage(AttributeTargets.Field)]
	public class TextArea : Attribute { }

	public class Object {
		private string objName;
		public virtual string name {
			get { return objName; }
			set { objName = value; }
		}
	}

	public class GameObject : Object {
		internal readonly List<Component> components = new List<Component>();
		private bool active = true;
		public string tag = "Untagged";
		public Transform transform { get; private set; }

		public GameObject(string _name) {
			name = _name;
			transform = AddComponent<Transform>();
			Harness.objects.Add(this);
		}
		public bool activeSelf {
			get { return active; }
		}
		public void SetActive(bool _value) {
			if (active == _value) {
				return;
			}
			active = _value;
			Harness.Print(name + (_value ? " shown" : " hidden"));
		}
		public T GetComponent<T>() where T : Component {
			return (T)GetComponent(typeof(T));
		}
		public Component GetComponent(Type _type) {
			return components.FirstOrDefault(_type.IsInstanceOfType);
		}
		public T AddComponent<T>() where T : Component {
			return (T)AddComponent(typeof(T));
		}
		public Component AddComponent(Type _type) {
			Component component = (Component)Activator.CreateInstance(_type);
			component.gameObject = this;
			components.Add(component);
			return component;
		}
		/// <summary>
		/// Calls the named method on every component, private ones included: the one that takes
		/// the value when there is one, else the one with no parameter; an IEnumerator method
		/// runs as a coroutine.
		/// </summary>
		public void SendMessage(string _method, object _value = null, SendMessageOptions _options = SendMessageOptions.RequireReceiver) {
			bool received = false;
			foreach (Component component in components.ToArray()) {
				MethodInfo[] methods = Harness.Methods(component.GetType(), _method);
				// A whole number serves a float parameter, as an animation event's number does.
				object value = _value is int && methods.Any(m => m.GetParameters().Length == 1 && m.GetParameters()[0].ParameterType == typeof(float)) ? (float)(int)_value : _value;
				MethodInfo method = methods.FirstOrDefault(m => m.GetParameters().Length == 1 && value != null && m.GetParameters()[0].ParameterType.IsInstanceOfType(value))
					?? methods.FirstOrDefault(m => m.GetParameters().Length == 0);
				if (method == null) {
					continue;
				}
				received = true;
				object result = Harness.Invoke(method, component, method.GetParameters().Length == 0 ? null : new[] { value });
				if (result is IEnumerator) {
					((MonoBehaviour)component).StartCoroutine((IEnumerator)result);
				}
			}
			if (!received && _options == SendMessageOptions.RequireReceiver) {
				Harness.Print("SendMessage " + _method + " has no receiver");
			}
		}
	}

	public class Component : Object {
		public GameObject gameObject { get; internal set; }
		public override string name {
			get { return gameObject.name; }
			set { gameObject.name = value; }
		}
		public Transform transform {
			get { return gameObject.transform; }
		}
		public string tag {
			get { return gameObject.tag; }
		}
		public Collider collider {
			get { return GetComponent<Collider>(); }
		}
		public Collider2D collider2D {
			get { return GetComponent<Collider2D>(); }
		}
		public Animation animation {
			get { return GetComponent<Animation>(); }
		}
		public T GetComponent<T>() where T : Component {
			return gameObject.GetComponent<T>();
		}
		public void SendMessage(string _method, object _value = null, SendMessageOptions _options = SendMessageOptions.RequireReceiver) {
			gameObject.SendMessage(_method, _value, _options);
		}
	}

	public class Transform : Component {
		public Vector3 localPosition;
		public Quaternion localRotation = Quaternion.Euler(0, 0, 0);
		public Vector3 eulerAngles {
			get { return localRotation.eulerAngles; }
		}
	}

	public class Behaviour : Component {
		public bool enabled = true;
	}

	public class Collider : Behaviour { }
	public class Collider2D : Behaviour { }

	public class Animation : Behaviour {
		public void Play() {
			Harness.Print(name + " animation played");
		}
	}

	public class AudioSource : Behaviour {
		public void Play() {
			Harness.Print("sound " + name);
		}
	}

	public class SpriteRenderer : Behaviour {
		private Color tint = Color.white;
		public Color color {
			get { return tint; }
			set { tint = Harness.Tint(this, tint, value); }
		}
	}

	public class YieldInstruction { }

	public class WaitForSeconds : YieldInstruction {
		internal readonly float seconds;
		public WaitForSeconds(float _seconds) {
			seconds = _seconds;
		}
	}

	/// <summary>A running coroutine; yielding one waits until it ends.</summary>
	public class Coroutine : YieldInstruction {
		internal readonly IEnumerator routine;
		internal bool done;
		private float wakeTime;
		private int wakeFrame;
		private Coroutine waitFor;

		internal Coroutine(IEnumerator _routine) {
			routine = _routine;
		}
		internal bool Ready {
			get { return Harness.time >= wakeTime && Harness.frame >= wakeFrame && (waitFor == null || waitFor.done); }
		}
		internal void Step() {
			try {
				if (!routine.MoveNext()) {
					done = true;
					return;
				}
			} catch (Exception _error) {
				Harness.Error(_error);
				done = true;
				return;
			}
			wakeFrame = Harness.frame + 1;
			waitFor = routine.Current as Coroutine;
			WaitForSeconds wait = routine.Current as WaitForSeconds;
			wakeTime = wait == null ? 0 : Harness.time + wait.seconds;
		}
	}

	public class MonoBehaviour : Behaviour {
		public Coroutine StartCoroutine(IEnumerator _routine) {
			Coroutine coroutine = new Coroutine(_routine);
			Harness.coroutines.Add(coroutine);
			coroutine.Step();
			return coroutine;
		}
		public Coroutine StartCoroutine(string _method) {
			return StartCoroutine((IEnumerator)Harness.Methods(GetType(), _method).First(m => m.GetParameters().Length == 0).Invoke(this, null));
		}
	}

	public struct Vector2 {
		public float x, y;
		public Vector2(float _x, float _y) {
			x = _x;
			y = _y;
		}
		public static implicit operator Vector2(Vector3 _v) {
			return new Vector2(_v.x, _v.y);
		}
		public static Vector2 operator -(Vector2 _a, Vector2 _b) {
			return new Vector2(_a.x - _b.x, _a.y - _b.y);
		}
	}

	public struct Vector3 {
		public float x, y, z;
		public Vector3(float _x, float _y, float _z) {
			x = _x;
			y = _y;
			z = _z;
		}
	}

	/// <summary>Keeps the Euler angles it was made from.</summary>
	public struct Quaternion {
		public Vector3 eulerAngles;
		public static Quaternion Euler(float _x, float _y, float _z) {
			return new Quaternion { eulerAngles = new Vector3(_x, _y, _z) };
		}
	}

	public struct Color {
		public float r, g, b, a;
		public Color(float _r, float _g, float _b, float _a = 1f) {
			r = _r;
			g = _g;
			b = _b;
			a = _a;
		}
		public static Color white {
			get { return new Color(1, 1, 1, 1); }
		}
	}

	public static class Mathf {
		public static float Lerp(float _a, float _b, float _t) {
			return _t >= 1f ? _b : _a + (_b - _a) * Math.Clamp(_t, 0f, 1f);
		}
	}

	public static class Time {
		public static float deltaTime {
			get { return Harness.step; }
		}
	}

	public static class Input {
		public static Vector3 mousePosition {
			get { return Harness.pointerPosition; }
		}
		public static bool GetMouseButtonDown(int _button) {
			return _button == 0 && Harness.pointerDown;
		}
		public static bool GetMouseButtonUp(int _button) {
			return _button == 0 && Harness.pointerUp;
		}
	}

	public struct Ray { }

	public class Camera {
		public static Camera main = new Camera();
		public Ray ScreenPointToRay(Vector3 _position) {
			return new Ray();
		}
	}

	public struct RaycastHit {
		public Collider collider;
		public Transform transform {
			get { return collider == null ? null : collider.transform; }
		}
	}

	public struct RaycastHit2D {
		public Collider2D collider;
		public Transform transform {
			get { return collider == null ? null : collider.transform; }
		}
	}

	/// <summary>A ray hits the object under the pointer while it is active and its collider is on.</summary>
	public static class Physics {
		public static bool Raycast(Ray _ray, out RaycastHit _hit) {
			_hit = new RaycastHit { collider = Harness.PointedCollider<Collider>() };
			return _hit.collider != null;
		}
	}

	public static class Physics2D {
		public static RaycastHit2D GetRayIntersection(Ray _ray) {
			return new RaycastHit2D { collider = Harness.PointedCollider<Collider2D>() };
		}
	}

	public static class Application {
		public static int loadedLevel {
			get { return Array.IndexOf(Harness.BuildList, Harness.scene); }
		}
		public static string loadedLevelName {
			get { return Harness.scene; }
		}
		/// <summary>The scene changes at the end of the frame, as in Unity.</summary>
		public static void LoadLevel(string _name) {
			Harness.pendingScene = _name;
		}
		public static void LoadLevel(int _index) {
			LoadLevel(Harness.BuildList[_index]);
		}
	}

	/// <summary>Kept in memory for the run.</summary>
	public static class PlayerPrefs {
		private static readonly Dictionary<string, object> prefs = new Dictionary<string, object>();
		public static void SetInt(string _key, int _value) {
			Set(_key, _value);
		}
		public static void SetString(string _key, string _value) {
			Set(_key, _value);
		}
		private static void Set(string _key, object _value) {
			prefs[_key] = _value;
			Harness.Print("saved " + _key + " = " + _value);
		}
		public static int GetInt(string _key, int _default = 0) {
			return prefs.ContainsKey(_key) ? (int)prefs[_key] : _default;
		}
		public static string GetString(string _key, string _default = "") {
			return prefs.ContainsKey(_key) ? (string)prefs[_key] : _default;
		}
		public static void DeleteAll() {
			prefs.Clear();
		}
	}

	/// <summary>
	/// The host: the build list, the scenes' root components and inspector values (given by the
	/// example), scene loads, the player's taps, swipes and calls, frames, and the printed screen.
	/// </summary>
	public static class Harness {
		public static string[] BuildList = new string[0];
		/// <summary>Per scene, the components of its root objects, one object each, named after it.</summary>
		public static Dictionary<string, Type[]> Scenes = new Dictionary<string, Type[]>();
		/// <summary>(scene, component, field): a value, a placeholder's name, or an array's names.</summary>
		public static Dictionary<(string, string, string), object> Inspector = new Dictionary<(string, string, string), object>();
		/// <summary>Per scene, objects that start hidden, and objects whose collider starts off.</summary>
		public static Dictionary<string, string[]> Hidden = new Dictionary<string, string[]>();
		public static Dictionary<string, string[]> Untappable = new Dictionary<string, string[]>();
		/// <summary>Per scene, objects whose colour starts at alpha 0, to be faded in.</summary>
		public static Dictionary<string, string[]> Transparent = new Dictionary<string, string[]>();
		public static Action<string> Screen = Console.WriteLine;
		public const int ArrayLength = 20;
		public const float step = 0.02f;
		public const float MaxRun = 120f;

		internal static List<GameObject> objects = new List<GameObject>();
		internal static List<Coroutine> coroutines = new List<Coroutine>();
		internal static string scene = "";
		internal static string pendingScene;
		internal static float time;
		internal static int frame;
		internal static GameObject pointed;
		internal static Vector3 pointerPosition;
		internal static bool pointerDown, pointerUp;
		private static bool quiet;

		internal static void Print(string _line) {
			if (!quiet) {
				Screen(_line);
			}
		}
		/// <summary>A colour change that makes the object fully seen or unseen is printed.</summary>
		internal static Color Tint(Object _obj, Color _from, Color _to) {
			if (_to.a != _from.a && (_to.a == 0f || _to.a == 1f)) {
				Print(_obj.name + (_to.a == 1f ? " visible" : " invisible"));
			}
			return _to;
		}
		/// <summary>A script's exception is logged as one line and the play goes on, as the engine does.</summary>
		internal static void Error(Exception _error) {
			Screen("error: " + _error.Message);
		}
		internal static object Invoke(MethodInfo _method, object _target, object[] _args) {
			try {
				return _method.Invoke(_target, _args);
			} catch (TargetInvocationException _error) {
				Error(_error.InnerException);
				return null;
			}
		}
		internal static MethodInfo[] Methods(Type _type, string _name) {
			List<MethodInfo> found = new List<MethodInfo>();
			for (Type type = _type; type != null; type = type.BaseType) {
				found.AddRange(type.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
					.Where(m => m.Name == _name && !found.Any(f => f.GetBaseDefinition() == m.GetBaseDefinition())));
			}
			return found.ToArray();
		}
		internal static T PointedCollider<T>() where T : Behaviour {
			T collider = pointed == null ? null : pointed.GetComponent<T>();
			return pointed != null && pointed.activeSelf && collider != null && collider.enabled ? collider : null;
		}

		public static GameObject Find(string _name) {
			return objects.FirstOrDefault(o => o.name == _name);
		}
		public static T Find<T>() where T : Component {
			return objects.Select(o => o.GetComponent<T>()).FirstOrDefault(c => c != null);
		}

		/// <summary>Loads the scene and runs until nothing is pending.</summary>
		public static void Load(string _scene) {
			Application.LoadLevel(_scene);
			Run();
		}
		private static void LoadNow(string _scene) {
			objects = new List<GameObject>();
			coroutines = new List<Coroutine>();
			scene = _scene;
			Screen("scene " + _scene);
			quiet = true;
			List<Component> roots = new List<Component>();
			foreach (Type type in Scenes.ContainsKey(_scene) ? Scenes[_scene] : new Type[0]) {
				roots.Add(new GameObject(type.Name).AddComponent(type));
			}
			foreach (Component root in roots) {
				Fill(root, roots);
			}
			foreach (string name in Listed(Hidden)) {
				Find(name).SetActive(false);
			}
			foreach (string name in Listed(Untappable)) {
				foreach (Behaviour collider in Find(name).components.Where(c => c is Collider || c is Collider2D)) {
					collider.enabled = false;
				}
			}
			foreach (string name in Listed(Transparent)) {
				foreach (Component widget in Find(name).components) {
					PropertyInfo color = widget.GetType().GetProperty("color");
					if (color != null) {
						Color tint = (Color)color.GetValue(widget);
						color.SetValue(widget, new Color(tint.r, tint.g, tint.b, 0f));
					}
				}
			}
			Message(roots, "Awake");
			quiet = false;
			Message(roots, "Start");
		}
		private static string[] Listed(Dictionary<string, string[]> _lists) {
			return _lists.ContainsKey(scene) ? _lists[scene] : new string[0];
		}
		private static void Message(List<Component> _roots, string _method) {
			foreach (Component root in _roots) {
				MethodInfo method = Methods(root.GetType(), _method).FirstOrDefault();
				object result = method == null ? null : Invoke(method, root, null);
				if (result is IEnumerator) {
					((MonoBehaviour)root).StartCoroutine((IEnumerator)result);
				}
			}
		}
		/// <summary>
		/// Sets the inspector values, then fills each empty serialized or public field of an
		/// engine type as the scene would: the scene's component of that type, else a placeholder.
		/// </summary>
		private static void Fill(Component _root, List<Component> _roots) {
			for (Type type = _root.GetType(); type != typeof(MonoBehaviour); type = type.BaseType) {
				foreach (FieldInfo field in type.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)) {
					if (!field.IsPublic && field.GetCustomAttribute<SerializeField>() == null) {
						continue;
					}
					object given;
					Inspector.TryGetValue((scene, _root.GetType().Name, field.Name), out given);
					Type element = field.FieldType.IsArray ? field.FieldType.GetElementType() : field.FieldType;
					if (!typeof(Object).IsAssignableFrom(element)) {
						if (given != null) {
							field.SetValue(_root, given);
						}
						continue;
					}
					if (field.GetValue(_root) != null) {
						continue;
					}
					if (field.FieldType.IsArray) {
						string[] names = given as string[] ?? Enumerable.Range(0, ArrayLength).Select(i => field.Name + i).ToArray();
						Array array = Array.CreateInstance(element, names.Length);
						for (int index = 0; index < names.Length; index++) {
							array.SetValue(Placeholder(names[index], element), index);
						}
						field.SetValue(_root, array);
					} else {
						field.SetValue(_root, (object)_roots.FirstOrDefault(element.IsInstanceOfType) ?? Placeholder((string)given ?? field.Name, element));
					}
				}
			}
		}
		/// <summary>
		/// A blank object of that name carrying the component, an Animation, and a Collider2D for
		/// NGUI widgets or a Collider otherwise; one of the same name and component is shared.
		/// </summary>
		private static Object Placeholder(string _name, Type _type) {
			GameObject gameObject = objects.FirstOrDefault(o => o.name == _name && (_type == typeof(GameObject) || o.GetComponent(_type) != null));
			if (gameObject == null) {
				gameObject = new GameObject(_name);
				if (_type != typeof(GameObject)) {
					gameObject.AddComponent(_type);
				}
				gameObject.AddComponent<Animation>();
				gameObject.AddComponent(typeof(UIWidget).IsAssignableFrom(_type) ? typeof(Collider2D) : typeof(Collider));
			}
			return _type == typeof(GameObject) ? gameObject : (Object)gameObject.GetComponent(_type);
		}

		/// <summary>One frame: Update of the scene's components, then coroutines, then a pending load.</summary>
		public static void Frame() {
			foreach (GameObject gameObject in objects.ToArray()) {
				foreach (Component component in gameObject.components.ToArray()) {
					MethodInfo update = component is MonoBehaviour ? Methods(component.GetType(), "Update").FirstOrDefault() : null;
					if (update != null && ((Behaviour)component).enabled) {
						Invoke(update, component, null);
					}
				}
			}
			foreach (Coroutine coroutine in coroutines.ToArray()) {
				if (!coroutine.done && coroutine.Ready) {
					coroutine.Step();
				}
			}
			coroutines.RemoveAll(c => c.done);
			pointerDown = pointerUp = false;
			time += step;
			frame++;
			if (pendingScene != null) {
				string next = pendingScene;
				pendingScene = null;
				LoadNow(next);
			}
		}
		/// <summary>Runs frames until no coroutine or load is pending (capped).</summary>
		public static void Run() {
			float end = time + MaxRun;
			do {
				Frame();
			} while ((coroutines.Count > 0 || pendingScene != null) && time < end);
		}
		public static void Wait(float _seconds) {
			float end = time + _seconds;
			while (time < end) {
				Frame();
			}
		}

		/// <summary>
		/// Taps an object by name ("Tag:Name" first gives it that tag, making a blank scene sprite
		/// with a Collider where there is none; a bare name the scene lacks is a blank UI button).
		/// </summary>
		public static void Tap(string _target) {
			string[] parts = _target.Split(':');
			string name = parts[parts.Length - 1];
			GameObject target = Find(name);
			if (target == null) {
				target = new GameObject(name);
				target.AddComponent(parts.Length > 1 ? typeof(Collider) : typeof(Collider2D));
				if (parts.Length > 1) {
					target.AddComponent<tk2dSprite>();
				}
			}
			if (parts.Length > 1) {
				target.tag = parts[0];
			}
			Pointer(target, 0, 0);
		}
		public static void Swipe(float _dx, float _dy) {
			Pointer(null, _dx, _dy);
		}
		private static void Pointer(GameObject _target, float _dx, float _dy) {
			pointed = _target;
			pointerPosition = new Vector3(0, 0, 0);
			pointerDown = true;
			Frame();
			pointed = null;
			pointerPosition = new Vector3(_dx, _dy, 0);
			pointerUp = true;
			Run();
		}
		/// <summary>
		/// Sends "Component.Method" as a message, as a button or an animation event does, with _value
		/// as an int where it parses as one, else a float, else the text; false when there is no such component.
		/// </summary>
		public static bool Call(string _target, string _value = null) {
			string[] parts = _target.Split('.');
			GameObject target = parts.Length == 2 ? objects.FirstOrDefault(o => o.components.Any(c => c.GetType().Name == parts[0])) : null;
			if (target == null) {
				return false;
			}
			int whole;
			float number;
			target.SendMessage(parts[1], _value == null ? null : int.TryParse(_value, out whole) ? whole : float.TryParse(_value, NumberStyles.Float, CultureInfo.InvariantCulture, out number) ? number : (object)_value);
			Run();
			return true;
		}
	}
}
