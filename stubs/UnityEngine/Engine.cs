// Stand-in for the Unity engine's object model: objects, components, the hierarchy, the lifecycle
// (Awake, Start, Update, OnApplicationPause), messages and coroutines. Engine is this stand-in's own
// entry for the host, the part of the engine's player that steps frames.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
	public class Object
	{
		public string name;

		public static void Destroy(Object obj)
		{
			GameObject gameObject = obj as GameObject;
			if (gameObject != null)
			{
				gameObject.transform.SetParent(null, false);
				Engine.roots.Remove(gameObject);
				gameObject.destroyed = true;
			}
		}

		public static void DestroyImmediate(Object obj)
		{
			Destroy(obj);
		}
	}

	[AttributeUsage(AttributeTargets.Field)]
	public class SerializeField : Attribute
	{
	}

	public class GameObject : Object
	{
		internal readonly List<Component> components = new List<Component>();
		internal bool destroyed;

		public GameObject() : this("New Game Object")
		{
		}

		public GameObject(string name)
		{
			this.name = name;
			transform = new RectTransform();
			transform.gameObject = this;
			components.Add(transform);
			Engine.roots.Add(this);
		}

		public Transform transform { get; }
		public bool activeSelf { get; private set; } = true;

		public bool activeInHierarchy
		{
			get { return activeSelf && !destroyed && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); }
		}

		public void SetActive(bool value)
		{
			activeSelf = value;
			AwakeAll();
		}

		// Awake runs once for each component, as soon as its object is active in the hierarchy.
		internal void AwakeAll()
		{
			if (!activeInHierarchy)
				return;
			foreach (Component component in components.ToArray())
				component.DoAwake();
			foreach (Transform child in transform.children.ToArray())
				child.gameObject.AwakeAll();
		}

		public T AddComponent<T>() where T : Component, new()
		{
			if (typeof(T) == typeof(RectTransform))
				return transform as T;
			T component = new T();
			component.gameObject = this;
			components.Add(component);
			if (activeInHierarchy)
				component.DoAwake();
			return component;
		}

		public T GetComponent<T>()
		{
			foreach (Component component in components)
				if (component is T found)
					return found;
			return default(T);
		}

		public static GameObject Find(string name)
		{
			foreach (GameObject gameObject in Engine.Objects())
				if (gameObject.name == name)
					return gameObject;
			return null;
		}
	}

	public class Component : Object
	{
		private bool awoken;

		public GameObject gameObject { get; internal set; }
		public Transform transform { get { return gameObject.transform; } }

		public T GetComponent<T>()
		{
			return gameObject.GetComponent<T>();
		}

		internal void DoAwake()
		{
			if (awoken)
				return;
			awoken = true;
			Engine.Call(this, "Awake");
		}

		// Calls the named method, private too, on every component of this object and its ancestors.
		public void SendMessageUpwards(string methodName, object value = null)
		{
			for (Transform t = transform; t != null; t = t.parent)
				foreach (Component component in t.gameObject.components.ToArray())
					Engine.Call(component, methodName, value);
		}
	}

	public class Behaviour : Component
	{
		public bool enabled = true;

		public bool isActiveAndEnabled
		{
			get { return enabled && gameObject.activeInHierarchy; }
		}
	}

	public class MonoBehaviour : Behaviour
	{
		internal bool started;

		// Runs the routine to its first yield at once; Engine.Step resumes it.
		public void StartCoroutine(IEnumerator routine)
		{
			Engine.Resume(new Engine.Routine { owner = this, routine = routine });
		}
	}

	public class Transform : Component
	{
		internal readonly List<Transform> children = new List<Transform>();

		public Vector3 localPosition;
		public Vector3 localScale = Vector3.one;

		public Transform parent { get; private set; }
		public int childCount { get { return children.Count; } }

		public Transform GetChild(int index)
		{
			return children[index];
		}

		public void SetParent(Transform parent, bool worldPositionStays)
		{
			if (this.parent != null)
				this.parent.children.Remove(this);
			else
				Engine.roots.Remove(gameObject);
			this.parent = parent;
			if (parent != null)
				parent.children.Add(this);
			else
				Engine.roots.Add(gameObject);
			gameObject.AwakeAll();
		}

		public void SetAsLastSibling()
		{
			if (parent == null)
				return;
			parent.children.Remove(this);
			parent.children.Add(this);
		}
	}

	public class RectTransform : Transform
	{
		public Vector2 sizeDelta;

		public Vector2 offsetMin
		{
			get { return new Vector2(-sizeDelta.x / 2, -sizeDelta.y / 2); }
			set { sizeDelta = new Vector2(offsetMax.x - value.x, offsetMax.y - value.y); }
		}

		public Vector2 offsetMax
		{
			get { return new Vector2(sizeDelta.x / 2, sizeDelta.y / 2); }
			set { sizeDelta = new Vector2(value.x - offsetMin.x, value.y - offsetMin.y); }
		}

		public Rect rect
		{
			get { return new Rect(-sizeDelta.x / 2, -sizeDelta.y / 2, sizeDelta.x, sizeDelta.y); }
		}
	}

	public class WaitForSeconds
	{
		internal readonly float seconds;

		public WaitForSeconds(float seconds)
		{
			this.seconds = seconds;
		}
	}

	/// <summary>
	/// The stand-in's player loop, for the host: Step runs one frame of dt game time (Start once,
	/// Update, then the coroutines whose wait is over), Pause sends OnApplicationPause, Reset clears
	/// the scene.
	/// </summary>
	public static class Engine
	{
		internal class Routine
		{
			public MonoBehaviour owner;
			public IEnumerator routine;
			public float resumeAt;
		}

		internal static readonly List<GameObject> roots = new List<GameObject>();
		private static readonly List<Routine> routines = new List<Routine>();
		private static readonly Dictionary<(Type, string), MethodInfo[]> methods = new Dictionary<(Type, string), MethodInfo[]>();

		public static void Reset()
		{
			roots.Clear();
			routines.Clear();
			Time.time = 0;
		}

		public static void Step(float dt)
		{
			Time.deltaTime = dt;
			Time.time += dt;
			List<MonoBehaviour> behaviours = Behaviours();
			foreach (MonoBehaviour behaviour in behaviours)
			{
				if (!behaviour.started && behaviour.isActiveAndEnabled)
				{
					behaviour.started = true;
					Call(behaviour, "Start");
				}
			}
			foreach (MonoBehaviour behaviour in behaviours)
				if (behaviour.started && behaviour.isActiveAndEnabled)
					Call(behaviour, "Update");
			foreach (Routine routine in routines.ToArray())
			{
				if (!routine.owner.gameObject.activeInHierarchy)
					routines.Remove(routine);
				else if (Time.time >= routine.resumeAt)
				{
					routines.Remove(routine);
					Resume(routine);
				}
			}
		}

		public static void Pause(bool paused)
		{
			foreach (MonoBehaviour behaviour in Behaviours())
				Call(behaviour, "OnApplicationPause", paused);
		}

		// Every object active in the hierarchy, parents before their children.
		public static List<GameObject> Objects()
		{
			List<GameObject> found = new List<GameObject>();
			Stack<Transform> open = new Stack<Transform>();
			for (int i = roots.Count - 1; i >= 0; i--)
				open.Push(roots[i].transform);
			while (open.Count > 0)
			{
				Transform t = open.Pop();
				if (!t.gameObject.activeSelf)
					continue;
				found.Add(t.gameObject);
				for (int i = t.childCount - 1; i >= 0; i--)
					open.Push(t.GetChild(i));
			}
			return found;
		}

		private static List<MonoBehaviour> Behaviours()
		{
			List<MonoBehaviour> behaviours = new List<MonoBehaviour>();
			foreach (GameObject gameObject in Objects())
				foreach (Component component in gameObject.components)
					if (component is MonoBehaviour behaviour)
						behaviours.Add(behaviour);
			return behaviours;
		}

		// A null yield resumes next frame, WaitForSeconds after that much game time; a WWW is done
		// when it is made.
		internal static void Resume(Routine routine)
		{
			if (!routine.routine.MoveNext())
				return;
			WaitForSeconds wait = routine.routine.Current as WaitForSeconds;
			routine.resumeAt = Time.time + (wait != null ? wait.seconds : 0);
			routines.Add(routine);
		}

		// Calls a method by name, as the engine does, private ones too: without a parameter, or
		// with value where it takes one.
		internal static void Call(object target, string name, object value = null)
		{
			(Type, string) key = (target.GetType(), name);
			if (!methods.TryGetValue(key, out MethodInfo[] found))
			{
				found = Array.FindAll(key.Item1.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic),
					m => m.Name == name && m.GetParameters().Length <= 1);
				methods[key] = found;
			}
			if (found.Length > 0)
				found[0].Invoke(target, BindingFlags.DoNotWrapExceptions, null, found[0].GetParameters().Length == 0 ? null : new[] { value }, null);
		}
	}
}
