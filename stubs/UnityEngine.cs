// Stand-in for the Unity engine: the members that src/, example/ and tests/ call.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using Rotation = System.Numerics.Quaternion;

namespace UnityEngine
{
	public class Object
	{
		public static implicit operator bool(Object obj) => obj != null;

		/// <summary>
		/// Removal is immediate and only GameObjects are handled, unlike Unity, which delays
		/// destruction until after the current Update loop and also destroys components passed to
		/// it.
		/// </summary>
		public static void Destroy(Object obj) => GameObject.all.Remove(obj as GameObject);

		public static T[] FindObjectsOfType<T>() where T : Object =>
			GameObject.all.Where(g => g.activeInHierarchy).SelectMany(g => g.components.OfType<T>()).ToArray();
	}

	public class Component : Object
	{
		public GameObject gameObject;

		public Transform transform => gameObject.transform;
	}

	public class MonoBehaviour : Component
	{
		private bool awake;

		// Messages are the scripts' own private methods, found by name.
		internal void Send(string message) => GetType().GetMethod(message, BindingFlags.Instance | BindingFlags.NonPublic)?.Invoke(this, null);

		internal void SetEnabled(bool enabled)
		{
			if (enabled && !awake)
			{
				awake = true;
				Send("Awake");
			}
			Send(enabled ? "OnEnable" : "OnDisable");
		}
	}

	public class GameObject : Object
	{
		internal static List<GameObject> all = new();
		internal List<Component> components = new();
		public string name;
		public Transform transform;
		public bool activeSelf = true;

		public GameObject(string name)
		{
			this.name = name;
			transform = AddComponent<Transform>();
			all.Add(this);
		}

		public bool activeInHierarchy => activeSelf && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);

		public T AddComponent<T>() where T : Component, new()
		{
			T component = new T();
			component.gameObject = this;
			components.Add(component);
			if (component is MonoBehaviour behaviour && activeInHierarchy)
				behaviour.SetEnabled(true);
			return component;
		}

		public T GetComponent<T>() where T : Component => components.OfType<T>().FirstOrDefault();

		public void SetActive(bool value)
		{
			bool was = activeInHierarchy;
			activeSelf = value;
			if (activeInHierarchy != was)
				SendActivation(!was);
		}

		private void SendActivation(bool enabled)
		{
			foreach (MonoBehaviour behaviour in components.OfType<MonoBehaviour>())
				behaviour.SetEnabled(enabled);
			foreach (Transform child in transform)
				if (child.gameObject.activeSelf)
					child.gameObject.SendActivation(enabled);
		}
	}

	public class Transform : Component, IEnumerable
	{
		public Transform parent;
		/// <summary>
		/// This is a plain field with no parent combined in, unlike Unity, where rotation is the
		/// world rotation including the parents'.
		/// </summary>
		public Quaternion rotation = Quaternion.identity;
		public Vector3 localScale = new(1f, 1f, 1f);

		// Degrees about its own axes: z, then x, then y.
		public void Rotate(Vector3 eulers)
		{
			float radians = MathF.PI / 180f;
			Rotation turned = new Rotation(rotation.x, rotation.y, rotation.z, rotation.w) * Rotation.CreateFromYawPitchRoll(eulers.y * radians, eulers.x * radians, eulers.z * radians);
			rotation = new(turned.X, turned.Y, turned.Z, turned.W);
		}

		public void SetParent(Transform parent, bool worldPositionStays) => this.parent = parent;

		// Direct children, copied: the loop may add or remove some.
		public IEnumerator GetEnumerator() => GameObject.all.Select(g => g.transform).Where(t => t.parent == this).ToArray().GetEnumerator();
	}

	public record struct Vector3(float x, float y, float z)
	{
		public static Vector3 right => new(1f, 0f, 0f);
		public static Vector3 up => new(0f, 1f, 0f);

		public static Vector3 operator +(Vector3 a, Vector3 b) => new(a.x + b.x, a.y + b.y, a.z + b.z);
		public static Vector3 operator -(Vector3 a, Vector3 b) => a + -b;
		public static Vector3 operator -(Vector3 a) => a * -1f;
		public static Vector3 operator *(Vector3 a, float d) => new(a.x * d, a.y * d, a.z * d);
	}

	public record struct Quaternion(float x, float y, float z, float w)
	{
		public static Quaternion identity => new(0f, 0f, 0f, 1f);
	}

	public record struct Color(float r, float g, float b, float a);

	public class Mesh : Object
	{
	}

	public class Shader : Object
	{
	}

	public class Material : Object
	{
		internal Dictionary<string, float[]> values = new();
		public Shader shader;

		public Material(Shader shader) => this.shader = shader;

		public Material(Material source) : this(source.shader) => values = new(source.values);

		public void SetInt(string name, int value) => values[name] = new float[] { value };
		public void SetFloat(string name, float value) => values[name] = new[] { value };
		public void SetVector(string name, Color value) => values[name] = new[] { value.r, value.g, value.b, value.a };
	}

	public class MeshFilter : Component
	{
		public Mesh mesh;
	}

	public class MeshRenderer : Component
	{
		private Material assigned, own;

		// The first read after a set gives this renderer its own copy.
		public Material material
		{
			get => own ??= new Material(assigned);
			set => (assigned, own) = (value, null);
		}
	}

	// Keys that went down or up, set by the host for one frame.
	public static class Input
	{
		internal static HashSet<string> down = new(), up = new();

		public static bool GetKeyDown(string name) => down.Contains(name);
		public static bool GetKeyUp(string name) => up.Contains(name);
	}

	public static class Time
	{
		public static float deltaTime;
	}

	public static class Application
	{
		public static event Action quitting;

		/// <summary>
		/// This only raises the event, whereas Unity's Quit also ends the player, so the host loop
		/// must stop itself.
		/// </summary>
		public static void Quit() => quitting?.Invoke();
	}
}

namespace UnityEngine.UI
{
	public class Slider : MonoBehaviour
	{
		/// <summary>
		/// Setting value fires no change event here, unlike Unity's Slider, which invokes
		/// onValueChanged.
		/// </summary>
		public float value;
	}

	public class Toggle : MonoBehaviour
	{
		public bool isOn;
	}
}
