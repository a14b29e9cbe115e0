// Stand-in for the game engine's core (UnityEngine): objects, components, the hierarchy, messages,
// the life cycle, coroutines, Instantiate/Destroy and the frame loop that the console host drives
// through Engine. Plain stand-in: no renderer, no sound, no physics beyond moving rigidbodies.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	public enum SendMessageOptions { RequireReceiver, DontRequireReceiver }

	[AttributeUsage(AttributeTargets.Field)]
	public class SerializeField : Attribute { }

	public class Object
	{
		public string name;
		internal bool destroyed;

		internal Object Copy() => (Object)MemberwiseClone();

		/// <summary>
		/// Only a GameObject can be passed: any other Object makes the cast throw
		/// InvalidCastException, while Unity also clones a component (with its GameObject) or an
		/// asset.
		/// </summary>
		public static Object Instantiate(Object original) => Engine.Clone((GameObject)original);

		public static void Destroy(Object obj, float t = 0f) => Engine.Doom(obj, t);
	}

	public sealed class GameObject : Object
	{
		public string tag = "Untagged";
		internal bool self = true;
		internal readonly List<Component> components = new List<Component>();

		public GameObject(string name)
		{
			this.name = name;
			transform = new Transform { gameObject = this };
			components.Add(transform);
			Engine.roots.Add(transform);
		}

		public Transform transform { get; }
		public GameObject gameObject => this;
		public bool activeSelf => self;
		public bool activeInHierarchy => self && !destroyed && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);
		public bool active { get => activeInHierarchy; set => SetActive(value); }
		public AudioSource audio => GetComponent<AudioSource>();
		public Rigidbody rigidbody => GetComponent<Rigidbody>();
		public Collider collider => GetComponent<Collider>();

		public void SetActive(bool value)
		{
			self = value;
			Engine.Sync(this);
		}

		public void SetActiveRecursively(bool value)
		{
			foreach (GameObject g in Engine.Tree(this).ToList()) g.self = value;
			Engine.Sync(this);
		}

		public T AddComponent<T>() where T : Component, new()
		{
			T c = new T { gameObject = this };
			components.Add(c);
			Engine.Sync(this);
			return c;
		}

		public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();
		public Component GetComponent(string type) => components.FirstOrDefault(c => c.GetType().Name == type);
		public T[] GetComponentsInChildren<T>() =>
			Engine.Tree(this).Where(g => g.activeInHierarchy).SelectMany(g => g.components.OfType<T>()).ToArray();

		public void SendMessage(string method) => Engine.Send(this, method, false, null, SendMessageOptions.RequireReceiver, false);
		public void SendMessage(string method, object value) => Engine.Send(this, method, true, value, SendMessageOptions.RequireReceiver, false);
		public void SendMessage(string method, SendMessageOptions options) => Engine.Send(this, method, false, null, options, false);
		public void SendMessage(string method, object value, SendMessageOptions options) => Engine.Send(this, method, true, value, options, false);
		public void BroadcastMessage(string method) => Engine.Send(this, method, false, null, SendMessageOptions.RequireReceiver, true);
		public void BroadcastMessage(string method, SendMessageOptions options) => Engine.Send(this, method, false, null, options, true);
	}

	public class Component : Object
	{
		public GameObject gameObject { get; internal set; }
		public Transform transform => gameObject.transform;
		public string tag => gameObject.tag;
		public Rigidbody rigidbody => gameObject.rigidbody;
		public Collider collider => gameObject.collider;

		public T GetComponent<T>() => gameObject.GetComponent<T>();
		public T[] GetComponentsInChildren<T>() => gameObject.GetComponentsInChildren<T>();
		public void SendMessage(string method) => gameObject.SendMessage(method);
		public void SendMessage(string method, object value) => gameObject.SendMessage(method, value);
		public void BroadcastMessage(string method) => gameObject.BroadcastMessage(method);
	}

	public class Behaviour : Component
	{
		bool isEnabled = true;
		internal bool awoken, live, started;
		internal List<Routine> routines = new List<Routine>();

		public bool enabled
		{
			get => isEnabled;
			set { isEnabled = value; Engine.Sync(this); }
		}
	}

	public class MonoBehaviour : Behaviour
	{
		public void StartCoroutine(IEnumerator routine) => Engine.StartRoutine(this, routine, null);

		public void StartCoroutine(string method) => Engine.StartRoutine(this, (IEnumerator)Engine.Call(this, method, false, null), method);

		public void StopCoroutine(string method)
		{
			foreach (Routine r in routines.Where(r => r.name == method)) r.done = true;
		}

		public void Invoke(string method, float time) => StartCoroutine(Delayed(method, time));

		IEnumerator Delayed(string method, float time)
		{
			yield return new WaitForSeconds(time);
			Engine.Call(this, method, false, null);
		}
	}

	public class Transform : Component
	{
		internal readonly List<Transform> children = new List<Transform>();
		Transform parentTransform;

		public Vector3 localPosition { get; set; }
		public Vector3 localScale { get; set; } = new Vector3(1, 1, 1);
		public Quaternion rotation { get; set; } = Quaternion.identity;
		public int childCount => children.Count;
		public Transform root => parentTransform == null ? this : parentTransform.root;

		/// <summary>Setting the parent keeps the world position, as the engine does.</summary>
		public Transform parent
		{
			get => parentTransform;
			set
			{
				Vector3 world = position;
				(parentTransform?.children ?? Engine.roots).Remove(this);
				parentTransform = value;
				(value?.children ?? Engine.roots).Add(this);
				position = world;
				Engine.Sync(gameObject);
			}
		}

		/// <summary>World position: the parents' positions added up (no parent scale or rotation).</summary>
		public Vector3 position
		{
			get => (parentTransform == null ? Vector3.zero : parentTransform.position) + localPosition;
			set => localPosition = value - (parentTransform == null ? Vector3.zero : parentTransform.position);
		}

		internal void Attach(Transform p) => parentTransform = p;

		public Transform GetChild(int index) => children[index];

		public Transform FindChild(string path)
		{
			Transform t = this;
			foreach (string part in path.Split('/'))
				t = t?.children.FirstOrDefault(c => c.gameObject.name == part);
			return t;
		}

		/// <summary>
		/// Adds straight to localPosition; Unity's Translate moves along the object's own rotated
		/// axes by default.
		/// </summary>
		public void Translate(Vector3 translation) => localPosition += translation;
	}

	public class WaitForSeconds
	{
		internal readonly float seconds;
		public WaitForSeconds(float seconds) { this.seconds = seconds; }
	}

	internal class Routine
	{
		public IEnumerator body;
		public string name;
		public float until;
		public int frame;
		public bool done;
	}

	/// <summary>
	/// The engine's part that the host drives: the scene's roots, activation, messages, frames.
	/// </summary>
	public static class Engine
	{
		public const float FrameSeconds = 1f / 60f;
		internal static readonly List<Transform> roots = new List<Transform>();
		static readonly List<(Object target, float due)> doomed = new List<(Object, float)>();
		static readonly Dictionary<(Type, string, bool), MethodInfo> methods = new Dictionary<(Type, string, bool), MethodInfo>();
		static int frameCount;

		/// <summary>Empties the scene and puts time and input back, before a scene is built.</summary>
		public static void Reset()
		{
			roots.Clear();
			doomed.Clear();
			Time.timeScale = 1f;
			Time.time = 0f;
			Input.Clear();
		}

		/// <summary>Every object of the scene, parents before children, in child order.</summary>
		public static IEnumerable<GameObject> All() => roots.ToList().SelectMany(r => Tree(r.gameObject));

		internal static IEnumerable<GameObject> Tree(GameObject top)
		{
			yield return top;
			foreach (Transform child in top.transform.children.ToList())
				foreach (GameObject g in Tree(child.gameObject))
					yield return g;
		}

		/// <summary>Gives Awake, OnEnable and OnDisable to the behaviours whose state has changed.</summary>
		internal static void Sync(GameObject top)
		{
			foreach (GameObject g in Tree(top).ToList())
				foreach (Behaviour b in g.components.OfType<Behaviour>().ToList())
					Sync(b);
		}

		internal static void Sync(Behaviour b)
		{
			GameObject g = b.gameObject;
			if (g == null || g.destroyed || !g.components.Contains(b)) return;
			if (g.activeInHierarchy && !b.awoken)
			{
				b.awoken = true;
				Call(b, "Awake", false, null);
			}
			if (g.activeInHierarchy && b.enabled && !b.live)
			{
				b.live = true;
				Call(b, "OnEnable", false, null);
			}
			else if ((!g.activeInHierarchy || !b.enabled) && b.live)
			{
				b.live = false;
				if (!g.activeInHierarchy) b.routines.ForEach(r => r.done = true);
				Call(b, "OnDisable", false, null);
			}
		}

		static MethodInfo Find(Type type, string name, bool withValue)
		{
			if (methods.TryGetValue((type, name, withValue), out MethodInfo found)) return found;
			for (Type t = type; found == null && t != null && t != typeof(MonoBehaviour); t = t.BaseType)
			{
				var candidates = t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
					.Where(m => m.Name == name).ToList();
				found = (withValue ? candidates.FirstOrDefault(m => m.GetParameters().Length == 1) : null)
					?? candidates.FirstOrDefault(m => m.GetParameters().Length == 0);
			}
			return methods[(type, name, withValue)] = found;
		}

		/// <summary>Calls a method of that name as the engine does: an error in it is logged, not thrown.</summary>
		internal static object Call(Behaviour b, string name, bool withValue, object value)
		{
			MethodInfo m = Find(b.GetType(), name, withValue);
			if (m == null) return null;
			try
			{
				return m.Invoke(b, m.GetParameters().Length == 1 ? new[] { value } : null);
			}
			catch (TargetInvocationException e)
			{
				Debug.LogError($"{e.InnerException.GetType().Name} in {b.GetType().Name}.{name}: {e.InnerException.Message}\n{e.InnerException.StackTrace}");
				return null;
			}
		}

		internal static void Send(GameObject target, string name, bool withValue, object value, SendMessageOptions options, bool broadcast)
		{
			bool received = false;
			foreach (GameObject g in (broadcast ? Tree(target) : new[] { target }).ToList())
			{
				foreach (MonoBehaviour b in g.components.OfType<MonoBehaviour>().ToList())
				{
					if (!g.activeInHierarchy || Find(b.GetType(), name, withValue) == null) continue;
					received = true;
					if (Call(b, name, withValue, value) is IEnumerator routine) StartRoutine(b, routine, null);
				}
			}
			if (!received && options == SendMessageOptions.RequireReceiver)
				Debug.LogError($"SendMessage {name} has no receiver on {target.name}!");
		}

		internal static void StartRoutine(Behaviour b, IEnumerator body, string name)
		{
			if (body == null) return;
			Routine r = new Routine { body = body, name = name };
			b.routines.Add(r);
			Step(b, r);
		}

		static void Step(Behaviour b, Routine r)
		{
			try
			{
				if (!r.body.MoveNext()) r.done = true;
				r.until = Time.time + (r.body.Current is WaitForSeconds wait ? wait.seconds : 0f);
				r.frame = frameCount;
			}
			catch (Exception e)
			{
				r.done = true;
				Debug.LogError($"{e.GetType().Name} in a coroutine of {b.GetType().Name}: {e.Message}\n{e.StackTrace}");
			}
		}

		internal static void Doom(Object target, float delay) => doomed.Add((target, Time.time + delay));

		internal static void Remove(Component c)
		{
			c.gameObject.components.Remove(c);
			if (c is Behaviour b)
			{
				b.live = false;
				b.routines.ForEach(r => r.done = true);
			}
		}

		static void DestroyNow(Object target)
		{
			if (target.destroyed) return;
			// Destroying a single component here calls neither OnDisable nor OnDestroy on it;
			// Unity calls both for a destroyed MonoBehaviour that was enabled and awake.
			if (target is Component c)
			{
				Remove(c);
				c.destroyed = true;
				return;
			}
			GameObject top = (GameObject)target;
			List<GameObject> tree = Tree(top).ToList();
			tree.ForEach(g => g.destroyed = true);
			foreach (Behaviour b in tree.SelectMany(g => g.components.OfType<Behaviour>()).ToList())
			{
				if (b.live) Call(b, "OnDisable", false, null);
				b.live = false;
				b.routines.ForEach(r => r.done = true);
				if (b.awoken) Call(b, "OnDestroy", false, null);
			}
			(top.transform.parent?.children ?? roots).Remove(top.transform);
		}

		/// <summary>
		/// Copies an object with its children and components, fields included; references into the
		/// copied tree point at the copies. The copy is a root object.
		/// </summary>
		internal static GameObject Clone(GameObject original)
		{
			var map = new Dictionary<object, object>();
			GameObject copy = CopyTree(original, null, map);
			// MemberwiseClone is shallow and Remap replaces only fields that directly hold an
			// object of the copied tree, so arrays and lists stay shared with the original and
			// their elements keep pointing at the original objects; Unity's Instantiate gives the
			// copy its own serialized arrays and lists with references inside the tree remapped.
			foreach (Component c in map.Values.OfType<Component>().Where(c => !(c is Transform)))
				for (Type t = c.GetType(); t != null && t != typeof(Object); t = t.BaseType)
					foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
						f.SetValue(c, Remap(f.GetValue(c), map));
			Sync(copy);
			return copy;
		}

		static GameObject CopyTree(GameObject original, Transform parent, Dictionary<object, object> map)
		{
			GameObject copy = new GameObject(parent == null ? original.name + "(Clone)" : original.name) { tag = original.tag, self = original.self };
			if (parent != null)
			{
				roots.Remove(copy.transform);
				parent.children.Add(copy.transform);
				copy.transform.Attach(parent);
			}
			copy.transform.localPosition = original.transform.localPosition;
			copy.transform.localScale = original.transform.localScale;
			copy.transform.rotation = original.transform.rotation;
			map[original] = copy;
			map[original.transform] = copy.transform;
			foreach (Component c in original.components.Where(c => !(c is Transform)))
			{
				Component cc = (Component)c.Copy();
				if (cc is Behaviour b)
				{
					b.awoken = b.live = b.started = false;
					b.routines = new List<Routine>();
				}
				copy.components.Add(cc);
				map[c] = cc;
			}
			foreach (Transform child in original.transform.children)
				CopyTree(child.gameObject, copy.transform, map);
			return copy;
		}

		static object Remap(object value, Dictionary<object, object> map)
		{
			if (value is Object o && map.TryGetValue(o, out object copy)) return copy;
			return value;
		}

		/// <summary>
		/// One frame: Start for behaviours that have not started, Update, coroutines that are due,
		/// rigidbodies, then the destroys that are due. Input pressed for this frame is released.
		/// </summary>
		public static void Frame()
		{
			frameCount++;
			Time.deltaTime = FrameSeconds * Time.timeScale;
			Time.time += Time.deltaTime;
			List<MonoBehaviour> behaviours = All().Where(g => g.activeInHierarchy)
				.SelectMany(g => g.components.OfType<MonoBehaviour>()).ToList();
			foreach (MonoBehaviour b in behaviours.Where(b => b.live && !b.started))
			{
				b.started = true;
				Call(b, "Start", false, null);
			}
			foreach (MonoBehaviour b in behaviours.Where(b => b.live)) Call(b, "Update", false, null);
			foreach (MonoBehaviour b in behaviours)
			{
				foreach (Routine r in b.routines.ToList().Where(r => !r.done && r.frame < frameCount && r.until <= Time.time))
					Step(b, r);
				b.routines.RemoveAll(r => r.done);
			}
			// Bodies only move by velocity and gravity: nothing collides, so OnTrigger and
			// OnCollision messages come only from Contact. In Unity the physics step runs before
			// Update and finds contacts itself.
			foreach (GameObject g in All().Where(g => g.activeInHierarchy && g.rigidbody != null))
			{
				Rigidbody body = g.rigidbody;
				if (body.useGravity) body.velocity += Physics.gravity * Time.deltaTime;
				g.transform.position += body.velocity * Time.deltaTime;
			}
			Input.Clear();
			for (var due = Due(); due.Count > 0; due = Due()) due.ForEach(DestroyNow);
		}

		static List<Object> Due()
		{
			List<Object> due = doomed.Where(d => d.due <= Time.time).Select(d => d.target).ToList();
			doomed.RemoveAll(d => d.due <= Time.time);
			return due;
		}

		/// <summary>
		/// Objects A and B meet (or part): with a trigger on either side each gets OnTriggerEnter
		/// (Exit) with the other's collider, else each gets OnCollisionEnter with a Collision of the
		/// other. Returns false when either has no enabled collider.
		/// </summary>
		public static bool Contact(GameObject a, GameObject b, bool enter)
		{
			Collider ca = a.collider, cb = b.collider;
			// No Rigidbody is needed on either side here; in Unity, trigger and collision messages
			// need a Rigidbody on at least one of the two.
			if (ca == null || cb == null || !ca.enabled || !cb.enabled) return false;
			if (ca.isTrigger || cb.isTrigger)
			{
				a.SendMessage(enter ? "OnTriggerEnter" : "OnTriggerExit", cb, SendMessageOptions.DontRequireReceiver);
				b.SendMessage(enter ? "OnTriggerEnter" : "OnTriggerExit", ca, SendMessageOptions.DontRequireReceiver);
			}
			else if (enter)
			{
				a.SendMessage("OnCollisionEnter", new Collision(b), SendMessageOptions.DontRequireReceiver);
				b.SendMessage("OnCollisionEnter", new Collision(a), SendMessageOptions.DontRequireReceiver);
			}
			return true;
		}
	}
}
