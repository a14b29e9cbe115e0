// Stand-in for the game engine's value types, physics, audio, input, time, saved settings and
// platform classes (UnityEngine). Plain stand-in: colliders hold their values, rays hit nothing,
// rigidbodies only move by their velocity, sound and particles are printed.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;

namespace UnityEngine
{
	public struct Vector3
	{
		public float x, y, z;

		public Vector3(float x, float y, float z)
		{
			this.x = x;
			this.y = y;
			this.z = z;
		}

		public static Vector3 zero => new Vector3(0, 0, 0);
		public static Vector3 left => new Vector3(-1, 0, 0);
		public static Vector3 back => new Vector3(0, 0, -1);
		public static Vector3 forward => new Vector3(0, 0, 1);

		public static Vector3 operator +(Vector3 a, Vector3 b) => new Vector3(a.x + b.x, a.y + b.y, a.z + b.z);
		public static Vector3 operator -(Vector3 a, Vector3 b) => new Vector3(a.x - b.x, a.y - b.y, a.z - b.z);
		public static Vector3 operator *(Vector3 a, float d) => new Vector3(a.x * d, a.y * d, a.z * d);
	}

	public struct Quaternion
	{
		public float x, y, z, w;

		public static Quaternion identity => new Quaternion { w = 1 };

		/// <summary>A turn about z by euler.z degrees; every caller turns about z only.</summary>
		public static Quaternion Euler(Vector3 euler)
		{
			double half = euler.z * Math.PI / 360;
			return new Quaternion { z = (float)Math.Sin(half), w = (float)Math.Cos(half) };
		}
	}

	public struct Rect
	{
		public float width, height;

		public Rect(float x, float y, float width, float height)
		{
			this.width = width;
			this.height = height;
		}
	}

	public struct Ray
	{
	}

	public struct RaycastHit
	{
		public Transform transform => null;
	}

	public static class Physics
	{
		public static Vector3 gravity = new Vector3(0, -9.81f, 0);

		/// <summary>Physics is the engine's and is not rebuilt: a ray hits nothing.</summary>
		public static bool Raycast(Ray ray, out RaycastHit hit, float distance)
		{
			hit = default;
			return false;
		}
	}

	public class Rigidbody : Component
	{
		public Vector3 velocity;
		public bool useGravity = true;
	}

	public class Collider : Component
	{
		public bool enabled = true;
		public bool isTrigger;
	}

	public class BoxCollider : Collider { }

	public class Collision
	{
		internal Collision(GameObject other) { gameObject = other; }
		public GameObject gameObject { get; }
	}

	public class AudioClip : Object
	{
		public AudioClip(string name) { this.name = name; }
	}

	public class AudioSource : Behaviour
	{
		public void Play() => Debug.Log($"[music] {gameObject.name} plays");
		public void Stop() => Debug.Log($"[music] {gameObject.name} stops");
		public void PlayOneShot(AudioClip clip) => Debug.Log($"[sound] {clip.name}");
	}

	public class ParticleSystem : Component
	{
		public void Emit(int count) => Debug.Log($"[particles] {gameObject.name} emits {count}");
	}

	public class Camera : Behaviour
	{
		public Ray ScreenPointToRay(Vector3 position) => new Ray();
	}

	public static class Time
	{
		public static float deltaTime;
		public static float timeScale = 1f;
		internal static float time;
	}

	public enum KeyCode { Escape, Home }

	/// <summary>What is pressed holds for one frame; the host presses, Engine.Frame releases.</summary>
	public static class Input
	{
		static bool mouseDown;
		static readonly HashSet<KeyCode> keys = new HashSet<KeyCode>();

		public static Vector3 mousePosition => new Vector3(Screen.width / 2, Screen.height / 2, 0);
		public static bool GetMouseButtonDown(int button) => button == 0 && mouseDown;
		public static bool GetKey(KeyCode key) => keys.Contains(key);
		public static void Tap() => mouseDown = true;
		public static void Hold(KeyCode key) => keys.Add(key);

		internal static void Clear()
		{
			mouseDown = false;
			keys.Clear();
		}
	}

	public static class Screen
	{
		public static int width => 960;
		public static int height => 640;
	}

	public enum RuntimePlatform { Android }

	/// <summary>The game runs as on a phone: Android, not the editor.</summary>
	public static class Application
	{
		public static bool isEditor => false;
		public static RuntimePlatform platform => RuntimePlatform.Android;
		public static void OpenURL(string url) => Debug.Log($"[open URL] {url}");
	}

	public static class Resources
	{
		public static void UnloadUnusedAssets() { }
	}

	/// <summary>Saved ints, kept across runs in a file of key=value lines.</summary>
	public static class PlayerPrefs
	{
		static Dictionary<string, int> values;
		static string path = "PlayerPrefs.txt";

		/// <summary>The file the values are kept in; setting it reads that file anew.</summary>
		public static string FilePath
		{
			set { path = value; values = null; }
		}

		static Dictionary<string, int> Values => values ??= File.Exists(path)
			? File.ReadAllLines(path).Select(l => l.Split('=')).ToDictionary(p => p[0], p => int.Parse(p[1]))
			: new Dictionary<string, int>();

		public static int GetInt(string key, int defaultValue) => Values.TryGetValue(key, out int v) ? v : defaultValue;
		public static void SetInt(string key, int value) => Values[key] = value;
		public static void Save() => File.WriteAllLines(path, Values.Select(p => $"{p.Key}={p.Value}"));
	}

	public static class Random
	{
		static readonly System.Random random = new System.Random();

		/// <summary>From min up to, not including, max.</summary>
		public static int Range(int min, int max) => random.Next(min, max);
	}

	public static class Debug
	{
		public static void Log(object message) => Console.WriteLine(message);
		public static void LogError(object message) => Console.WriteLine("Error: " + message);
	}

	public class WWW
	{
		public static string EscapeURL(string s) => WebUtility.UrlEncode(s);
	}

	/// <summary>Java on the phone: each call prints the Java call it would make.</summary>
	public static class AndroidJNI
	{
		public static int AttachCurrentThread()
		{
			Debug.Log("[java] AttachCurrentThread()");
			return 0;
		}
	}

	public class AndroidJavaObject
	{
		protected readonly string className;

		public AndroidJavaObject(string className) { this.className = className; }

		public override string ToString() => className;
	}

	public class AndroidJavaClass : AndroidJavaObject
	{
		public AndroidJavaClass(string className) : base(className) { }

		public T GetStatic<T>(string field) where T : AndroidJavaObject =>
			(T)Activator.CreateInstance(typeof(T), className + "." + field);

		public void CallStatic(string method, params object[] args) =>
			Debug.Log($"[java] {className}.{method}({string.Join(", ", args)})");
	}
}
