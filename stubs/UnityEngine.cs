// A plain stand-in for the Unity engine: only what this game calls, played a frame at a time by the host.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	public static class Engine
	{
		public static Action<string> LoadScene;
		internal static List<GameObject> objects = new();
		internal static List<Coroutine> routines = new();

		static List<MonoBehaviour> Behaviours() => objects.Where(o => o.active).SelectMany(o => o.components).OfType<MonoBehaviour>().Where(b => b.enabled).ToList();

		public static void Step(float deltaTime)
		{
			if(Application.next != null)
			{
				objects.Clear();
				routines.Clear();
				string level = Application.next;
				Application.next = null;
				Console.WriteLine("Loaded level " + level);
				LoadScene(level);
			}
			Time.deltaTime = deltaTime * Time.timeScale;
			Time.time += Time.deltaTime;
			// Routines started in this frame have run to their first yield already.
			var waiting = routines.ToList();
			var behaviours = Behaviours();
			foreach(var b in behaviours.Where(b => !b.started))
			{
				b.started = true;
				if(b.Call("Start") is IEnumerator routine)
					b.StartCoroutine(routine);
			}
			foreach(var b in behaviours)
				b.Call("Update");
			foreach(var c in waiting.Where(c => c.Ready))
				c.done = !c.routine.MoveNext();
			routines.RemoveAll(c => c.done);
			// Bodies only move by their velocity; Unity would also pull them down by gravity by
			// default.
			foreach(var body in objects.SelectMany(o => o.components).OfType<Rigidbody>())
				body.transform.position += body.velocity * Time.deltaTime;
		}

		public static void Draw()
		{
			foreach(var o in objects.Where(o => o.active && o.renderer != null))
				Console.WriteLine(o.name + " " + o.transform.position + " " + o.renderer.material.color);
			foreach(var b in Behaviours())
				b.Call("OnGUI");
		}
	}

	public static class Application
	{
		internal static string next;

		public static void LoadLevel(string name) => next = name;
	}

	public static class Time
	{
		public static float time, deltaTime, timeScale = 1;
	}

	public static class Random
	{
		public static int Range(int min, int max) => System.Random.Shared.Next(min, max);
	}

	public static class Debug
	{
		public static void Log(object message) => Console.WriteLine(message);
	}

	public static class GUILayout
	{
		public static void Label(string text) => Console.WriteLine(text);
	}

	public class Object
	{
		public string name;

		public static Object Instantiate(Object original, Vector3 position, Quaternion rotation)
		{
			// Anything but a GameObject throws here on the cast, unlike Unity, which also clones a
			// component along with its object.
			var source = (GameObject)original;
			var copy = new GameObject(source.name);
			copy.components.Clear();
			// Fields that point at the original or its components are pointed at the copy's.
			var map = new Dictionary<object, object> { [source] = copy };
			foreach(var c in source.components)
				map[c] = copy.Add((Component)c.MemberwiseClone());
			foreach(var c in copy.components)
				foreach(var f in c.GetType().GetFields())
					if(f.GetValue(c) is object value && map.ContainsKey(value))
						f.SetValue(c, map[value]);
			copy.transform.position = position;
			copy.transform.rotation = rotation;
			return copy;
		}

		/// <summary>
		/// Removal is immediate and a component passed in is not removed, unlike Unity, which
		/// destroys either after the current Update loop.
		/// </summary>
		public static void Destroy(Object obj) => Engine.objects.Remove(obj as GameObject);
	}

	public class GameObject : Object
	{
		internal List<Component> components = new();
		internal bool active = true;

		public GameObject(string name)
		{
			this.name = name;
			Engine.objects.Add(this);
			AddComponent<Transform>();
		}

		public Transform transform => GetComponent<Transform>();
		public Rigidbody rigidbody => GetComponent<Rigidbody>();
		public Renderer renderer => GetComponent<Renderer>();

		public T AddComponent<T>() where T : Component, new() => (T)Add(new T());

		internal Component Add(Component component)
		{
			component.gameObject = this;
			components.Add(component);
			return component;
		}

		public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();

		public void SetActive(bool value) => active = value;
	}

	public class Component : Object
	{
		public GameObject gameObject;

		public Transform transform => gameObject.transform;
		public Rigidbody rigidbody => gameObject.rigidbody;

		public T GetComponent<T>() => gameObject.GetComponent<T>();
	}

	public class Transform : Component
	{
		public Vector3 position;
		public Quaternion rotation = Quaternion.identity;

		public Vector3 forward => rotation.forward;
	}

	public class Rigidbody : Component
	{
		public Vector3 velocity;
	}

	public class Animator : Component
	{
		public string state;

		public void Play(string stateName) => state = stateName;
	}

	public class Renderer : Component
	{
		public Material material;
	}

	public struct Material
	{
		public Color color;
	}

	public class MonoBehaviour : Component
	{
		public bool enabled = true;
		internal bool started;

		public Coroutine StartCoroutine(IEnumerator routine)
		{
			var coroutine = new Coroutine { routine = routine };
			Engine.routines.Add(coroutine);
			coroutine.done = !routine.MoveNext();
			return coroutine;
		}

		/// <summary>
		/// Only non-public instance methods are found, so a public Start or Update is never called,
		/// unlike Unity, which calls these messages whatever their access.
		/// </summary>
		internal object Call(string method) => GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.NonPublic)?.Invoke(this, null);
	}

	public class Coroutine
	{
		internal IEnumerator routine;
		internal bool done;

		internal bool Ready => routine.Current is WaitForSeconds wait ? Time.time >= wait.until : !(routine.Current is Coroutine inner && !inner.done);
	}

	public class WaitForSeconds
	{
		internal float until;

		/// <summary>
		/// The wait is timed from construction, unlike Unity, where it starts when the object is
		/// yielded.
		/// </summary>
		public WaitForSeconds(float seconds) => until = Time.time + seconds;
	}

	public class WaitForFixedUpdate
	{
	}

	public record struct Vector3(float x, float y, float z)
	{
		public static Vector3 zero => new();
		public float magnitude => (float)Math.Sqrt(x * x + y * y + z * z);
		public Vector3 normalized => magnitude > 0 ? this * (1 / magnitude) : zero;

		public static Vector3 operator +(Vector3 a, Vector3 b) => new Vector3(a.x + b.x, a.y + b.y, a.z + b.z);
		public static Vector3 operator *(Vector3 a, float d) => new Vector3(a.x * d, a.y * d, a.z * d);

		public void Normalize() => this = normalized;

		public static Vector3 MoveTowards(Vector3 current, Vector3 target, float maxDistanceDelta)
		{
			Vector3 way = target + current * -1;
			return way.magnitude <= maxDistanceDelta ? target : current + way.normalized * maxDistanceDelta;
		}

		public override string ToString() => $"({x:0.##}, {y:0.##}, {z:0.##})";
	}

	public struct Quaternion
	{
		internal Vector3 forward;

		public static Quaternion identity => LookRotation(new Vector3(0, 0, 1));

		public static Quaternion LookRotation(Vector3 forward) => new Quaternion { forward = forward.normalized };
	}

	public record struct Color(float r, float g, float b);

	public class AudioClip : Object
	{
	}

	public static class AudioSource
	{
		public static void PlayClipAtPoint(AudioClip clip, Vector3 position) => Console.WriteLine("Playing " + clip.name);
	}
}
