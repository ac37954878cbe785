// Stand-in for the Unity engine, not its code: only the members the game's scripts call, plus
// Engine, the host's entry that holds the loaded scene and runs one frame of the engine's loop.
// Physics is a fall under gravity onto collider boxes and a ray test; nothing else is simulated.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	public struct Vector3
	{
		public float x, y, z;
		public Vector3(float x, float y, float z) { this.x = x; this.y = y; this.z = z; }
		public static Vector3 up => new Vector3(0, 1, 0);
		public static Vector3 back => new Vector3(0, 0, -1);
		public float this[int i] => i == 0 ? x : i == 1 ? y : z;
		public static Vector3 operator *(Vector3 v, float f) => new Vector3(v.x * f, v.y * f, v.z * f);
		public static Vector3 operator +(Vector3 a, Vector3 b) => new Vector3(a.x + b.x, a.y + b.y, a.z + b.z);
		public static Vector3 operator -(Vector3 v) => v * -1;
		public override string ToString() => $"({x:0.##}, {y:0.##}, {z:0.##})";
	}

	public struct Quaternion { public float x, y, z, w; }

	public struct Bounds
	{
		public Vector3 center, extents;
		public Bounds(Vector3 center, Vector3 size) { this.center = center; extents = size * 0.5f; }
	}

	public class GameObject
	{
		public string name, tag = "Untagged";
		readonly List<Component> components = new List<Component>();
		public GameObject(string name) { this.name = name; transform = AddComponent<Transform>(); Engine.objects.Add(this); }
		public Transform transform { get; }
		public GameObject gameObject => this;
		public bool activeSelf { get; private set; } = true;
		public void SetActive(bool value) { activeSelf = value; }
		public T AddComponent<T>() where T : Component => (T)AddComponent(typeof(T));
		public Component AddComponent(Type type)
		{
			var component = (Component)Activator.CreateInstance(type);
			component.gameObject = this;
			components.Add(component);
			return component;
		}
		public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();
		public T[] GetComponents<T>() => components.OfType<T>().ToArray();
		public static GameObject FindGameObjectWithTag(string tag) => Engine.objects.FirstOrDefault(o => o.activeSelf && o.tag == tag);
		/// <summary>Calls the method on each component that has it, as the engine sends OnTriggerEnter; nothing while inactive.</summary>
		public void SendMessage(string methodName, object value = null)
		{
			if (!activeSelf) return;
			foreach (var component in components.ToArray())
			{
				MethodInfo method = component.GetType().GetMethod(methodName, BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance);
				method?.Invoke(component, method.GetParameters().Length == 0 ? null : new[] { value });
			}
		}
	}

	public class Component
	{
		public GameObject gameObject { get; internal set; }
		public Transform transform => gameObject.transform;
		public T GetComponent<T>() => gameObject.GetComponent<T>();
	}

	public class Transform : Component
	{
		public Vector3 position;
		public Quaternion rotation;
	}

	public class Behaviour : Component { public bool enabled = true; }

	public class MonoBehaviour : Behaviour
	{
		internal bool started;
		public static void print(object message) => Console.WriteLine(message);
		public void Invoke(string methodName, float time) => Engine.invokes.Add((this, methodName, time));
	}

	public class Renderer : Component { public bool enabled = true; }

	/// <summary>A box centred on its object's position.</summary>
	public class Collider : Component
	{
		public Vector3 size = new Vector3(1, 1, 1);
		public Bounds bounds => new Bounds(transform.position, size);
	}

	public class Rigidbody : Component
	{
		public Vector3 velocity, angularVelocity;
		public void AddRelativeTorque(Vector3 torque) { angularVelocity = angularVelocity + torque; }
	}

	public static class Physics
	{
		/// <summary>True when the ray meets an active collider's box within the distance; a box holding the origin is not hit.</summary>
		public static bool Raycast(Vector3 origin, Vector3 direction, float maxDistance)
		{
			foreach (Collider collider in Engine.colliders(null))
			{
				Bounds box = collider.bounds;
				float near = 0, far = maxDistance;
				bool inside = true;
				for (int i = 0; i < 3; i++)
				{
					float min = box.center[i] - box.extents[i], max = box.center[i] + box.extents[i];
					inside &= origin[i] >= min && origin[i] <= max;
					if (direction[i] == 0)
					{
						if (origin[i] < min || origin[i] > max) far = -1;
						continue;
					}
					float t1 = (min - origin[i]) / direction[i], t2 = (max - origin[i]) / direction[i];
					near = Math.Max(near, Math.Min(t1, t2));
					far = Math.Min(far, Math.Max(t1, t2));
				}
				if (!inside && near <= far) return true;
			}
			return false;
		}
	}

	public class AudioClip
	{
		public string name;
		public AudioClip(string name) { this.name = name; }
	}

	public class AudioSource : Behaviour
	{
		public AudioClip clip;
		public float pitch = 1;
		/// <summary>The clips played, for the host to read.</summary>
		public readonly List<AudioClip> played = new List<AudioClip>();
		public void Play() { if (gameObject.activeSelf) played.Add(clip); }
	}

	/// <summary>What the host set for the current frame; Engine.Frame clears it after the frame.</summary>
	public static class Input
	{
		public static readonly Dictionary<string, float> axes = new Dictionary<string, float>();
		public static readonly HashSet<string> keysDown = new HashSet<string>();
		public static float GetAxis(string axisName) => axes.TryGetValue(axisName, out float value) ? value : 0;
		public static bool GetKeyDown(string name) => keysDown.Contains(name);
	}

	public static class Time
	{
		public static float deltaTime;
		public static float timeScale = 1;
	}

	public static class Screen { public static int sleepTimeout; }

	public static class SleepTimeout { public const int NeverSleep = -1; }

	public static class Random
	{
		static readonly System.Random random = new System.Random();
		public static int Range(int min, int max) => random.Next(min, max);
		public static float Range(float min, float max) => min + (max - min) * random.Next(int.MaxValue) / (float)(int.MaxValue - 1);
	}

	/// <summary>Held in memory; where the host names a file (Keep), also saved there between runs, as a device keeps them.</summary>
	public static class PlayerPrefs
	{
		static Dictionary<string, int> ints = new Dictionary<string, int>();
		static string file;
		public static int GetInt(string key) => ints.TryGetValue(key, out int value) ? value : 0;
		public static void SetInt(string key, int value) { ints[key] = value; save(); }
		public static void DeleteAll() { ints.Clear(); save(); }
		public static void Keep(string path)
		{
			file = path;
			if (System.IO.File.Exists(path))
				ints = System.IO.File.ReadAllLines(path).Select(line => line.Split(' ')).ToDictionary(pair => pair[0], pair => int.Parse(pair[1]));
		}
		static void save() { if (file != null) System.IO.File.WriteAllLines(file, ints.Select(pair => pair.Key + " " + pair.Value)); }
	}

	/// <summary>The host's entry, not the engine's API: the loaded scene's objects and one frame of the loop.</summary>
	public static class Engine
	{
		public static readonly List<GameObject> objects = new List<GameObject>();
		internal static readonly List<(MonoBehaviour target, string method, double left)> invokes = new List<(MonoBehaviour, string, double)>();
		const BindingFlags any = BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance;

		internal static IEnumerable<Collider> colliders(GameObject except) =>
			objects.Where(o => o.activeSelf && o != except).SelectMany(o => o.GetComponents<Collider>());

		/// <summary>
		/// One frame of the given seconds: bodies fall, due Invokes fire (scaled time), then Start once and
		/// Update on each enabled MonoBehaviour of an active object, at timeScale 0 too.
		/// </summary>
		public static void Frame(float seconds)
		{
			Time.deltaTime = seconds * Time.timeScale;
			foreach (Rigidbody body in objects.Where(o => o.activeSelf).SelectMany(o => o.GetComponents<Rigidbody>()).ToArray())
				fall(body);
			for (int i = 0; i < invokes.Count; i++)
				invokes[i] = (invokes[i].target, invokes[i].method, invokes[i].left - Time.deltaTime);
			foreach (var call in invokes.Where(c => c.left <= 1e-6).ToArray())
			{
				invokes.Remove(call);
				call.target.GetType().GetMethod(call.method, any).Invoke(call.target, null);
			}
			foreach (GameObject o in objects.ToArray())
				foreach (MonoBehaviour behaviour in o.GetComponents<MonoBehaviour>())
				{
					if (!o.activeSelf || !behaviour.enabled) continue;
					if (!behaviour.started)
					{
						behaviour.started = true;
						behaviour.GetType().GetMethod("Start", any)?.Invoke(behaviour, null);
					}
					behaviour.GetType().GetMethod("Update", any)?.Invoke(behaviour, null);
				}
			Input.axes.Clear();
			Input.keysDown.Clear();
		}

		/// <summary>Moves the body by its velocity under gravity; it stops falling where its box comes down on another box's top.</summary>
		static void fall(Rigidbody body)
		{
			Transform t = body.transform;
			Bounds own = body.GetComponent<Collider>().bounds;
			float bottom = own.center.y - own.extents.y;
			body.velocity.y -= 9.81f * Time.deltaTime;
			t.position = t.position + body.velocity * Time.deltaTime;
			float moved = t.position.y - own.extents.y;
			foreach (Collider other in colliders(body.gameObject))
			{
				Bounds box = other.bounds;
				float top = box.center.y + box.extents.y;
				if (Math.Abs(t.position.x - box.center.x) < own.extents.x + box.extents.x
					&& Math.Abs(t.position.z - box.center.z) < own.extents.z + box.extents.z
					&& bottom >= top - 1e-4f && moved < top)
				{
					t.position.y += top - moved;
					body.velocity.y = 0;
				}
			}
		}
	}
}
