// Stand-in for the Unity engine: objects, components and the messages the engine sends them.
// No rendering, audio output or physics.
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	public class Object
	{
		public virtual string name { get; set; }

		/// <summary>
		/// Only null is false here; in Unity a destroyed object also counts as false.
		/// </summary>
		public static implicit operator bool(Object o)
		{
			return o != null;
		}
	}

	public class GameObject : Object
	{
		public string tag = "Untagged";
		public Transform transform { get; private set; }
		public bool activeSelf { get; private set; }
		internal readonly List<Component> components = new List<Component>();

		public GameObject(string name)
		{
			this.name = name;
			transform = new Transform { gameObject = this };
			activeSelf = true;
		}

		public T AddComponent<T>() where T : Component, new()
		{
			T c = new T { gameObject = this };
			components.Add(c);
			Engine.components.Add(c);
			if (activeSelf)
				Engine.Wake(c);
			return c;
		}

		public T GetComponent<T>() where T : Component
		{
			return components.OfType<T>().FirstOrDefault();
		}

		// Awake and OnEnable as the object first turns on, OnDisable and the end of its coroutines as it turns off.
		public void SetActive(bool value)
		{
			if (activeSelf == value)
				return;
			activeSelf = value;
			foreach (Component c in components.ToArray())
			{
				if (value)
					Engine.Wake(c);
				else if (c.awake && c is Behaviour b && b.enabled)
					Engine.Send(c, "OnDisable");
			}
			if (!value)
				Engine.routines.RemoveAll(r => r.owner.gameObject == this);
		}
	}

	public class Component : Object
	{
		internal bool awake, started;
		public GameObject gameObject { get; internal set; }
		public Transform transform { get { return gameObject.transform; } }
		public Camera camera { get { return GetComponent<Camera>(); } }

		public override string name
		{
			get { return gameObject.name; }
			set { gameObject.name = value; }
		}

		public T GetComponent<T>() where T : Component
		{
			return gameObject.GetComponent<T>();
		}
	}

	// No parenting: position and localPosition are one.
	public class Transform : Component
	{
		public Vector3 position, localScale = new Vector3(1, 1, 1);

		public Vector3 localPosition
		{
			get { return position; }
			set { position = value; }
		}
	}

	public class Behaviour : Component
	{
		bool _enabled = true;

		public bool enabled
		{
			get { return _enabled; }
			set
			{
				if (_enabled == value)
					return;
				_enabled = value;
				if (awake && gameObject.activeSelf)
					Engine.Send(this, value ? "OnEnable" : "OnDisable");
			}
		}
	}

	public class MonoBehaviour : Behaviour
	{
		/// <summary>
		/// Here this starts even on an inactive object, which Unity refuses with an error, and it
		/// returns nothing where Unity returns a Coroutine.
		/// </summary>
		public void StartCoroutine(IEnumerator routine)
		{
			Engine.Routine r = new Engine.Routine { owner = this, body = routine };
			Engine.routines.Add(r);
			Engine.Step(r);
		}
	}

	public class WaitForSeconds
	{
		internal float seconds;

		public WaitForSeconds(float seconds)
		{
			this.seconds = seconds;
		}
	}
}
