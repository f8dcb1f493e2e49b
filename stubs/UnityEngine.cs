// Stand-in for the Unity engine (UnityEngine): objects, components, the frame loop (Start, Update,
// coroutines, Invoke, Destroy at the end of a frame), messages by name and a file-backed PlayerPrefs.
// Only what the game calls. Engine.Frame/Run/Reset are the stand-in's own: they play Unity's part.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text.Json;

namespace UnityEngine
{
	public class Object
	{
		private string _name;
		internal bool _destroyed;

		public virtual string name { get { return _name; } set { _name = value; } }

		// Unity's null: a destroyed object compares equal to null.
		public static bool operator ==(Object a, Object b)
		{
			bool aNull = a is null || a._destroyed, bNull = b is null || b._destroyed;
			return aNull || bNull ? aNull && bNull : ReferenceEquals(a, b);
		}
		public static bool operator !=(Object a, Object b) { return !(a == b); }

		// Removed at the end of the frame, after OnDisable.
		public static void Destroy(Object obj)
		{
			if (!(obj is null) && !obj._destroyed) Engine._pendingDestroy.Add(obj);
		}

		public static T Instantiate<T>(T original) where T : Object { return Engine.Clone(original, null); }
		public static T Instantiate<T>(T original, Transform parent) where T : Object { return Engine.Clone(original, parent); }

		// Active objects (GameObject) or the components of type T on active objects.
		public static T[] FindObjectsOfType<T>() where T : Object
		{
			var active = Engine._objects.Where(g => !g._destroyed && g.activeInHierarchy);
			if (typeof(T) == typeof(GameObject)) return active.Cast<T>().ToArray();
			return active.SelectMany(g => g._components).OfType<T>().ToArray();
		}
		public static T FindObjectOfType<T>() where T : Object { return FindObjectsOfType<T>().FirstOrDefault(); }
	}

	public sealed class GameObject : Object
	{
		internal readonly List<Component> _components = new List<Component>();
		private bool _activeSelf = true;

		public Transform transform { get; }

		public GameObject(string name)
		{
			this.name = name;
			transform = new Transform();
			transform._go = this;
			_components.Add(transform);
			Engine._objects.Add(this);
		}

		public bool activeSelf { get { return _activeSelf; } }
		public bool activeInHierarchy
		{
			get { return _activeSelf && (transform.parent is null || transform.parent.gameObject.activeInHierarchy); }
		}

		public void SetActive(bool value)
		{
			bool was = activeInHierarchy;
			_activeSelf = value;
			if (was != activeInHierarchy) Engine.ActiveChanged(this, !was);
		}

		public T AddComponent<T>() where T : Component { return (T)AddComponent(typeof(T)); }

		internal Component AddComponent(Type type)
		{
			var c = (Component)Activator.CreateInstance(type, true);
			c._go = this;
			_components.Add(c);
			Engine.FillPlaceholders(c);
			Engine.Wake(c);
			return c;
		}

		// Null when missing, as in Unity; matches base classes and interfaces.
		public T GetComponent<T>()
		{
			foreach (var c in _components) if (c is T t && !c._destroyed) return t;
			return default(T);
		}

		// Only active objects are found.
		public static GameObject Find(string name)
		{
			// The name is compared whole, so a path such as "Parent/Child" finds nothing unless
			// one object has that exact name, unlike Unity, which walks the hierarchy when the
			// name contains a slash.
			return Engine._objects.FirstOrDefault(g => !g._destroyed && g.name == name && g.activeInHierarchy);
		}

		// Calls the method on each script of this object, private ones too: with the value when it
		// takes one parameter, without when it takes none. Nothing reaches an inactive object.
		public void SendMessage(string methodName, object value = null)
		{
			bool received = false;
			if (activeInHierarchy)
			{
				foreach (var mb in _components.OfType<MonoBehaviour>().ToList())
				{
					var m = Engine.FindMethod(mb.GetType(), methodName, ps => ps.Length == 0 ||
						(ps.Length == 1 && (ps[0].ParameterType.IsInstanceOfType(value) || (value == null && !ps[0].ParameterType.IsValueType))));
					if (m == null) continue;
					received = true;
					Engine.Call(mb, m, m.GetParameters().Length == 0 ? null : new[] { value });
				}
			}
			if (!received) Debug.Log("SendMessage " + methodName + " has no receiver!");
		}
	}

	public class Component : Object
	{
		internal GameObject _go;

		public GameObject gameObject { get { return _go; } }
		public Transform transform { get { return _go.transform; } }
		public override string name { get { return _go.name; } set { _go.name = value; } }

		public T GetComponent<T>() { return _go.GetComponent<T>(); }
	}

	public class Transform : Component
	{
		private Transform _parent;
		internal readonly List<Transform> _children = new List<Transform>();

		public Vector3 localPosition;
		public Vector3 localScale = new Vector3(1, 1, 1);

		internal Vector3 lossyScale
		{
			get { return _parent is null ? localScale : Vector3.Scale(_parent.lossyScale, localScale); }
		}

		public Vector3 position
		{
			get { return _parent is null ? localPosition : _parent.position + Vector3.Scale(_parent.lossyScale, localPosition); }
			set { localPosition = _parent is null ? value : Vector3.Divide(value - _parent.position, _parent.lossyScale); }
		}

		// Setting the parent keeps the world position and scale, as Unity does.
		public Transform parent
		{
			get { return _parent; }
			set { SetParent(value, true); }
		}

		internal void SetParent(Transform value, bool worldPositionStays)
		{
			for (var t = value; !(t is null); t = t._parent) if (ReferenceEquals(t, this)) return;
			bool was = gameObject.activeInHierarchy;
			Vector3 pos = position, scale = lossyScale;
			if (!(_parent is null)) _parent._children.Remove(this);
			_parent = value;
			if (!(value is null)) value._children.Add(this);
			if (worldPositionStays)
			{
				position = pos;
				localScale = value is null ? scale : Vector3.Divide(scale, value.lossyScale);
			}
			if (was != gameObject.activeInHierarchy) Engine.ActiveChanged(gameObject, !was);
		}

		// Moves in the object's own axes (no rotation here), unaffected by scale.
		public void Translate(Vector3 translation) { position = position + translation; }
	}

	public class Behaviour : Component
	{
		private bool _enabled = true;

		public bool enabled
		{
			get { return _enabled; }
			set
			{
				if (_enabled == value) return;
				_enabled = value;
				if (_go.activeInHierarchy && !_destroyed) Engine.Message(this, value ? "OnEnable" : "OnDisable");
			}
		}

		internal void CopyEnabled(Behaviour from) { _enabled = from._enabled; }
	}

	public sealed class Coroutine
	{
		internal MonoBehaviour _owner;
		internal string _methodName;
		internal readonly Stack<IEnumerator> _stack = new Stack<IEnumerator>();
		internal int _waitFrame;
		internal float _resumeAt;
		internal bool _done;
	}

	public class MonoBehaviour : Behaviour
	{
		internal bool _awoken, _started;

		// Runs to the first yield at once, then once per frame (after Update) until it ends. Unity
		// refuses it on an inactive object.
		public Coroutine StartCoroutine(IEnumerator routine) { return Engine.StartCoroutine(this, routine, null); }

		public Coroutine StartCoroutine(string methodName)
		{
			var m = Engine.FindMethod(GetType(), methodName, ps => ps.Length == 0);
			if (m == null) { Debug.Log("Coroutine '" + methodName + "' couldn't be started!"); return null; }
			return Engine.StartCoroutine(this, (IEnumerator)m.Invoke(this, null), methodName);
		}

		// Stops only the coroutines this script started by that name (not those started from an IEnumerator).
		public void StopCoroutine(string methodName)
		{
			foreach (var co in Engine._coroutines) if (co._owner == this && co._methodName == methodName) co._done = true;
		}

		public void Invoke(string methodName, float time)
		{
			Engine._invokes.Add(new Engine.PendingInvoke { owner = this, method = methodName, due = Time.time + time, frame = Engine._frameCount });
		}
	}

	public static class Engine
	{
		internal const float FrameTime = 0.02f;
		internal static int _frameCount;
		internal static readonly List<GameObject> _objects = new List<GameObject>();
		internal static readonly List<Object> _pendingDestroy = new List<Object>();
		internal static readonly List<Coroutine> _coroutines = new List<Coroutine>();
		internal static readonly List<PendingInvoke> _invokes = new List<PendingInvoke>();
		private static readonly HashSet<Type> _filling = new HashSet<Type>();
		private static readonly Dictionary<(Type, string), MethodInfo> _messages = new Dictionary<(Type, string), MethodInfo>();

		internal class PendingInvoke { public MonoBehaviour owner; public string method; public float due; public int frame; }

		// One frame of 0.02 s: Start of scripts not yet started, Update, due coroutines and Invokes,
		// then removal of destroyed objects.
		public static void Frame()
		{
			_frameCount++;
			foreach (var mb in Scripts())
			{
				if (mb._started || !Runs(mb)) continue;
				mb._started = true;
				Message(mb, "Start");
			}
			foreach (var mb in Scripts()) if (mb._started && Runs(mb)) Message(mb, "Update");
			foreach (var co in _coroutines.ToList())
			{
				if (!co._done && _frameCount > co._waitFrame && Time.time >= co._resumeAt - 1e-4f) Step(co);
			}
			_coroutines.RemoveAll(co => co._done);
			foreach (var inv in _invokes.ToList())
			{
				if (_frameCount <= inv.frame || Time.time < inv.due - 1e-4f) continue;
				_invokes.Remove(inv);
				if (!inv.owner._destroyed) Call(inv.owner, FindMethod(inv.owner.GetType(), inv.method, ps => ps.Length == 0), null);
			}
			while (_pendingDestroy.Count > 0)
			{
				var obj = _pendingDestroy[0];
				_pendingDestroy.RemoveAt(0);
				DestroyNow(obj);
			}
		}

		// Runs frames until the given time has passed.
		public static void Run(float seconds)
		{
			int frames = (int)Math.Ceiling(seconds / FrameTime - 1e-4);
			for (int i = 0; i < frames; i++) Frame();
		}

		// Drops everything at once (no callbacks): objects, coroutines, Invokes, time and the
		// PlayerPrefs cache.
		public static void Reset()
		{
			foreach (var go in _objects)
			{
				go._destroyed = true;
				foreach (var c in go._components) c._destroyed = true;
			}
			_objects.Clear();
			_pendingDestroy.Clear();
			_coroutines.Clear();
			_invokes.Clear();
			_frameCount = 0;
			PlayerPrefs._cache = null;
		}

		static List<MonoBehaviour> Scripts()
		{
			return _objects.ToList().SelectMany(g => g._components.OfType<MonoBehaviour>()).ToList();
		}

		static bool Runs(MonoBehaviour mb) { return !mb._destroyed && mb.enabled && mb._go.activeInHierarchy; }

		internal static MethodInfo FindMethod(Type type, string name, Func<ParameterInfo[], bool> fits)
		{
			for (var t = type; t != null && t != typeof(MonoBehaviour); t = t.BaseType)
			{
				foreach (var m in t.GetMethods(BindingFlags.DeclaredOnly | BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic))
				{
					if (m.Name == name && fits(m.GetParameters())) return m;
				}
			}
			return null;
		}

		// Engine messages (Awake, Start, Update, OnEnable, OnDisable) to a script that has woken.
		internal static void Message(Component c, string name)
		{
			if (!(c is MonoBehaviour mb) || !mb._awoken) return;
			var key = (c.GetType(), name);
			if (!_messages.TryGetValue(key, out var m)) _messages[key] = m = FindMethod(c.GetType(), name, ps => ps.Length == 0);
			Call(c, m, null);
		}

		// As Unity does, an exception in a script is logged and the engine carries on.
		internal static object Call(object target, MethodInfo m, object[] args)
		{
			if (m == null) return null;
			try { return m.Invoke(target, args); }
			catch (TargetInvocationException e)
			{
				Console.WriteLine("Exception in " + target.GetType().Name + "." + m.Name + ": " + e.InnerException);
				return null;
			}
		}

		internal static void Wake(Component c)
		{
			if (!(c is MonoBehaviour mb) || mb._awoken) return;
			mb._awoken = true;
			Message(mb, "Awake");
			if (mb._go.activeInHierarchy && mb.enabled && !mb._destroyed) Message(mb, "OnEnable");
		}

		// Each unset public GameObject / component field gets a blank child named after the field,
		// as a scene would have wired it.
		internal static void FillPlaceholders(Component c)
		{
			if (!_filling.Add(c.GetType())) return;
			foreach (var f in c.GetType().GetFields(BindingFlags.Public | BindingFlags.Instance))
			{
				Type t = f.FieldType;
				if (f.IsInitOnly || !(f.GetValue(c) is null)) continue;
				if (t != typeof(GameObject) && (!typeof(Component).IsAssignableFrom(t) || t.IsAbstract || _filling.Contains(t))) continue;
				var child = new GameObject(f.Name);
				child.transform.SetParent(c.transform, false);
				f.SetValue(c, t == typeof(GameObject) ? child : t == typeof(Transform) ? child.transform : (object)child.AddComponent(t));
			}
			_filling.Remove(c.GetType());
		}

		internal static void ActiveChanged(GameObject go, bool nowActive)
		{
			foreach (var c in go._components.ToList())
			{
				if (!(c is MonoBehaviour mb) || !mb._awoken || mb._destroyed) continue;
				if (mb.enabled) Message(mb, nowActive ? "OnEnable" : "OnDisable");
				if (!nowActive) foreach (var co in _coroutines) if (co._owner == mb) co._done = true;
			}
			foreach (var child in go.transform._children.ToList())
			{
				if (child.gameObject.activeSelf) ActiveChanged(child.gameObject, nowActive);
			}
		}

		static void DestroyNow(Object obj)
		{
			if (obj._destroyed) return;
			if (obj is GameObject go)
			{
				if (go.activeInHierarchy) ActiveChanged(go, false);
				go.transform.parent?._children.Remove(go.transform);
				MarkDestroyed(go);
			}
			else if (obj is Component c)
			{
				if (c is Behaviour b && b.enabled && c._go.activeInHierarchy) Message(c, "OnDisable");
				c._go._components.Remove(c);
				Forget(c);
			}
			else obj._destroyed = true;
		}

		static void MarkDestroyed(GameObject go)
		{
			go._destroyed = true;
			_objects.Remove(go);
			foreach (var c in go._components) Forget(c);
			foreach (var child in go.transform._children) MarkDestroyed(child.gameObject);
		}

		static void Forget(Component c)
		{
			c._destroyed = true;
			foreach (var co in _coroutines) if (co._owner == c) co._done = true;
			_invokes.RemoveAll(i => i.owner == c);
		}

		internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine, string methodName)
		{
			if (!owner._go.activeInHierarchy)
			{
				Debug.Log("Coroutine couldn't be started because the game object '" + owner.name + "' is inactive!");
				return null;
			}
			var co = new Coroutine { _owner = owner, _methodName = methodName };
			co._stack.Push(routine);
			_coroutines.Add(co);
			Step(co);
			return co;
		}

		// Advances to the next yield: null and WaitForFixedUpdate wait one frame, WaitForSeconds its
		// time, a nested IEnumerator runs inside until it ends.
		static void Step(Coroutine co)
		{
			while (co._stack.Count > 0 && !co._done)
			{
				var top = co._stack.Peek();
				bool more;
				try { more = top.MoveNext(); }
				catch (Exception e)
				{
					Console.WriteLine("Exception in coroutine of " + co._owner.GetType().Name + ": " + e);
					co._done = true;
					return;
				}
				if (!more) { co._stack.Pop(); continue; }
				if (top.Current is IEnumerator nested) { co._stack.Push(nested); continue; }
				co._waitFrame = _frameCount;
				co._resumeAt = top.Current is WaitForSeconds w ? Time.time + w._seconds : 0f;
				return;
			}
			co._done = true;
		}

		// Instantiate: the whole hierarchy with each script's serialized (public) fields; references
		// to objects inside the copied tree point at the copies.
		internal static T Clone<T>(T original, Transform parent) where T : Object
		{
			var source = original as GameObject ?? (original as Component)?._go;
			if (source is null) throw new NotSupportedException("Instantiate of " + original);
			var map = new Dictionary<Object, Object>();
			var root = CopyTree(source, map);
			root.name = source.name + "(Clone)";
			foreach (var pair in map.ToList())
			{
				if (!(pair.Key is Component from) || from is Transform) continue;
				var to = (Component)pair.Value;
				if (from is Behaviour b) ((Behaviour)to).CopyEnabled(b);
				foreach (var f in from.GetType().GetFields(BindingFlags.Public | BindingFlags.Instance))
				{
					if (!f.IsInitOnly && Serialized(f.FieldType)) f.SetValue(to, Copy(f.GetValue(from), map));
				}
			}
			if (parent is null) { root.transform.localPosition = source.transform.position; }
			else root.transform.SetParent(parent, false);
			foreach (var c in map.Values.OfType<MonoBehaviour>().ToList()) Wake(c);
			return (T)map[original];
		}

		static GameObject CopyTree(GameObject source, Dictionary<Object, Object> map)
		{
			var copy = new GameObject(source.name);
			copy.SetActive(source.activeSelf);
			map[source] = copy;
			map[source.transform] = copy.transform;
			copy.transform.localPosition = source.transform.localPosition;
			copy.transform.localScale = source.transform.localScale;
			foreach (var c in source._components)
			{
				if (c is Transform) continue;
				var cc = (Component)Activator.CreateInstance(c.GetType(), true);
				cc._go = copy;
				copy._components.Add(cc);
				map[c] = cc;
			}
			foreach (var child in source.transform._children)
			{
				CopyTree(child.gameObject, map).transform.SetParent(copy.transform, false);
			}
			return copy;
		}

		// What Unity serializes: plain values, engine objects, the game's [Serializable] classes and
		// lists / arrays of these (no delegates, dictionaries or interfaces).
		static bool Serialized(Type t)
		{
			if (t.IsPrimitive || t.IsEnum || t == typeof(string) || t.IsValueType || typeof(Object).IsAssignableFrom(t)) return true;
			if (t.IsArray) return Serialized(t.GetElementType());
			if (t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>)) return Serialized(t.GetGenericArguments()[0]);
			return t.IsClass && t.IsDefined(typeof(SerializableAttribute), false) && t.Assembly == typeof(Engine).Assembly
				&& !typeof(Delegate).IsAssignableFrom(t);
		}

		static object Copy(object value, Dictionary<Object, Object> map)
		{
			if (value is null) return null;
			if (value is Object o) return map.TryGetValue(o, out var mapped) ? mapped : o;
			Type t = value.GetType();
			if (t.IsValueType || value is string) return value;
			if (value is Array a)
			{
				var copy = Array.CreateInstance(t.GetElementType(), a.Length);
				for (int i = 0; i < a.Length; i++) copy.SetValue(Copy(a.GetValue(i), map), i);
				return copy;
			}
			if (value is IList list)
			{
				var copy = (IList)Activator.CreateInstance(t);
				foreach (var item in list) copy.Add(Copy(item, map));
				return copy;
			}
			var obj = Activator.CreateInstance(t, true);
			foreach (var f in t.GetFields(BindingFlags.Public | BindingFlags.Instance))
			{
				if (!f.IsInitOnly && Serialized(f.FieldType)) f.SetValue(obj, Copy(f.GetValue(value), map));
			}
			return obj;
		}
	}

	[Serializable]
	public struct Vector3
	{
		public float x, y, z;

		public Vector3(float x, float y, float z) { this.x = x; this.y = y; this.z = z; }

		public static Vector3 operator +(Vector3 a, Vector3 b) { return new Vector3(a.x + b.x, a.y + b.y, a.z + b.z); }
		public static Vector3 operator -(Vector3 a, Vector3 b) { return new Vector3(a.x - b.x, a.y - b.y, a.z - b.z); }
		internal static Vector3 Scale(Vector3 a, Vector3 b) { return new Vector3(a.x * b.x, a.y * b.y, a.z * b.z); }
		internal static Vector3 Divide(Vector3 a, Vector3 b) { return new Vector3(a.x / b.x, a.y / b.y, a.z / b.z); }

		public override string ToString() { return "(" + x.ToString("F2") + ", " + y.ToString("F2") + ", " + z.ToString("F2") + ")"; }
	}

	[Serializable]
	public struct Color
	{
		public float r, g, b, a;

		public Color(float r, float g, float b, float a) { this.r = r; this.g = g; this.b = b; this.a = a; }

		public static Color white { get { return new Color(1, 1, 1, 1); } }

		public override string ToString() { return "RGBA(" + r.ToString("F3") + ", " + g.ToString("F3") + ", " + b.ToString("F3") + ", " + a.ToString("F3") + ")"; }
	}

	public static class Time
	{
		/// <summary>
		/// Every frame lasts exactly 0.02 s here, so deltaTime never changes and time is the frame
		/// count times 0.02 (after 50 frames, 1.0), unlike Unity, where both follow the real clock
		/// and deltaTime varies from frame to frame.
		/// </summary>
		public static float deltaTime { get { return Engine.FrameTime; } }
		public static float time { get { return (float)(Engine._frameCount * 0.02); } }
	}

	public enum NetworkReachability { NotReachable, ReachableViaCarrierDataNetwork, ReachableViaLocalAreaNetwork }

	public static class Application
	{
		// Settable here, for the example's "net on|off".
		public static NetworkReachability internetReachability { get; set; } = NetworkReachability.ReachableViaLocalAreaNetwork;

		/// <summary>
		/// Only writes a line to the console and the program keeps running, unlike Unity, where
		/// Quit ends the built player.
		/// </summary>
		public static void Quit() { Console.WriteLine("Application.Quit"); }
	}

	public class AudioClip : Object
	{
	}

	public class AudioSource : Behaviour
	{
		public AudioClip clip;

		/// <summary>
		/// Play, PlayOneShot and Stop only write a line to the console naming the source and clip;
		/// no sound is loaded or played, unlike Unity's AudioSource, which plays the clip through
		/// the audio system.
		/// </summary>
		public void Play() { Console.WriteLine("Audio " + name + ": play " + ClipName(clip)); }
		public void PlayOneShot(AudioClip oneShot) { Console.WriteLine("Audio " + name + ": play once " + ClipName(oneShot)); }
		public void Stop() { Console.WriteLine("Audio " + name + ": stop"); }

		static string ClipName(AudioClip c) { return c == null ? "(no clip)" : c.name; }
	}

	public sealed class WaitForSeconds
	{
		internal readonly float _seconds;
		public WaitForSeconds(float seconds) { _seconds = seconds; }
	}

	public sealed class WaitForFixedUpdate
	{
	}

	public static class Debug
	{
		public static void Log(object message) { Console.WriteLine(message); }
	}

	// Keys live in PlayerPrefs.json in the folder named by GAME_PREFS_DIR (default: the current
	// directory); every Set writes the file.
	public static class PlayerPrefs
	{
		internal static Dictionary<string, string> _cache;

		static string FilePath
		{
			get { return Path.Combine(Environment.GetEnvironmentVariable("GAME_PREFS_DIR") ?? ".", "PlayerPrefs.json"); }
		}

		static Dictionary<string, string> Keys
		{
			get
			{
				if (_cache == null)
				{
					_cache = File.Exists(FilePath)
						? JsonSerializer.Deserialize<Dictionary<string, string>>(File.ReadAllText(FilePath))
						: new Dictionary<string, string>();
				}
				return _cache;
			}
		}

		public static bool HasKey(string key) { return Keys.ContainsKey(key); }

		public static string GetString(string key, string defaultValue = "")
		{
			return Keys.TryGetValue(key, out var value) ? value : defaultValue;
		}

		public static void SetString(string key, string value)
		{
			Keys[key] = value;
			Save();
		}

		public static void Save()
		{
			Directory.CreateDirectory(Path.GetDirectoryName(Path.GetFullPath(FilePath)));
			File.WriteAllText(FilePath, JsonSerializer.Serialize(Keys));
		}
	}
}
