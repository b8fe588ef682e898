// Stand-in for the Unity engine (not Unity): objects, components and the frame loop that a host runs.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	public class Object
	{
		public string name;

		// Copies a GameObject with its components; the copy's behaviours wake at once.
		public static Object Instantiate(Object original, Vector3 position, Quaternion rotation)
		{
			GameObject copy = ((GameObject)original).Copy();
			copy.transform.position = position;
			copy.transform.localRotation = rotation;
			Engine.Join(copy);
			return copy;
		}

		public static void Destroy(Object obj)
		{
			Engine.Leave((GameObject)obj);
		}
	}

	public class GameObject : Object
	{
		internal List<Component> components = new List<Component>();
		public bool activeSelf { get; private set; } = true;
		public Transform transform { get { return (Transform)components[0]; } }

		public GameObject(string name)
		{
			this.name = name;
			AddComponent<Transform>();
		}

		public void SetActive(bool value) { activeSelf = value; }

		public T GetComponent<T>() where T : Component { return components.OfType<T>().FirstOrDefault(); }

		public T AddComponent<T>() where T : Component, new()
		{
			T component = new T { gameObject = this };
			components.Add(component);
			return component;
		}

		// Field values are copied as the inspector's are; a field that points at this object or one
		// of its components points at the copy's.
		internal GameObject Copy()
		{
			GameObject copy = (GameObject)MemberwiseClone();
			copy.components = components.Select(c => c.CopyTo(copy)).ToList();
			foreach (Component c in copy.components)
				foreach (FieldInfo f in c.GetType().GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic))
				{
					object value = f.GetValue(c);
					int part = value is Component component ? components.IndexOf(component) : -1;
					if (value == this)
						f.SetValue(c, copy);
					else if (part >= 0)
						f.SetValue(c, copy.components[part]);
				}
			return copy;
		}
	}

	public class Component : Object
	{
		public GameObject gameObject { get; internal set; }
		public Transform transform { get { return gameObject.transform; } }

		public T GetComponent<T>() where T : Component { return gameObject.GetComponent<T>(); }

		internal Component CopyTo(GameObject copy)
		{
			Component c = (Component)MemberwiseClone();
			c.gameObject = copy;
			return c;
		}
	}

	public class Transform : Component
	{
		public Vector3 position;
		public Quaternion localRotation;
	}

	public class Behaviour : Component
	{
		public bool enabled = true;
	}

	public class MonoBehaviour : Behaviour
	{
		internal bool started;

		internal void Send(string message)
		{
			GetType().GetMethod(message, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)
				?.Invoke(this, BindingFlags.DoNotWrapExceptions, null, null, null);
		}
	}

	/// <summary>
	/// The host's side of the stand-in: it loads the scene that the host built and runs its frames.
	/// Objects made or destroyed during a frame join or leave the scene at its end.
	/// </summary>
	public static class Engine
	{
		public static readonly List<GameObject> scene = new List<GameObject>();
		static readonly List<GameObject> joining = new List<GameObject>();
		static readonly List<GameObject> leaving = new List<GameObject>();

		// The objects passed are the scene and all wake before any starts; the others stay prefabs.
		public static void Load(IEnumerable<GameObject> objects)
		{
			scene.Clear();
			joining.Clear();
			leaving.Clear();
			Time.time = 0;
			scene.AddRange(objects);
			foreach (MonoBehaviour b in Behaviours())
				b.Send("Awake");
			EndFrame();
		}

		// Time advances by the fixed step; new behaviours start, then all update in the order they were made.
		public static void Frame()
		{
			Time.time += Time.deltaTime;
			foreach (MonoBehaviour b in Behaviours().Where(b => !b.started))
			{
				b.started = true;
				b.Send("Start");
			}
			foreach (MonoBehaviour b in Behaviours())
				b.Send("Update");
			EndFrame();
			Input.Clear();
		}

		static List<MonoBehaviour> Behaviours()
		{
			return scene.Where(o => o.activeSelf).SelectMany(o => o.components.OfType<MonoBehaviour>()).Where(b => b.enabled).ToList();
		}

		internal static void Join(GameObject copy)
		{
			joining.Add(copy);
			foreach (MonoBehaviour b in copy.components.OfType<MonoBehaviour>())
				b.Send("Awake");
		}

		internal static void Leave(GameObject obj) { leaving.Add(obj); }

		static void EndFrame()
		{
			scene.AddRange(joining);
			scene.RemoveAll(leaving.Contains);
			joining.Clear();
			leaving.Clear();
		}
	}
}
