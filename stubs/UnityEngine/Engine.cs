// Stand-in for the Unity engine: its own part, which Unity does not expose to scripts. It runs the
// frames on a fixed clock, holds keys and sets serialized fields, as the player and a scene load do.
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
	public static class Engine
	{
		public const int FramesPerSecond = 60;
		public const float FrameTime = 1f / FramesPerSecond;
		public static bool quit;
		internal static readonly List<Component> components = new List<Component>();
		internal static readonly List<Routine> routines = new List<Routine>();

		internal class Routine
		{
			public MonoBehaviour owner;
			public IEnumerator body;
			public float resume;
			public int frame;
		}

		// Forgets every object and puts clock, keys and random numbers back as at startup.
		public static void Reset()
		{
			components.Clear();
			routines.Clear();
			quit = false;
			Time.Set(0);
			Input.Reset();
			Random.rng = new System.Random(1);
		}

		// Sets a field by name, private [SerializeField] ones too, as loading a scene does.
		public static void Set(object target, string field, object value)
		{
			target.GetType().GetField(field, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic).SetValue(target, value);
		}

		// One frame: Start where due, Update, coroutines, then LateUpdate, in the order components were made.
		public static void Frame()
		{
			Time.Set(Time.frameCount + 1);
			Input.NextFrame();
			foreach (Component c in components.ToArray())
			{
				if (Live(c) && !c.started)
				{
					c.started = true;
					Send(c, "Start");
				}
			}
			foreach (Component c in components.ToArray())
			{
				if (Live(c))
					Send(c, "Update");
			}
			foreach (Routine r in routines.ToArray())
			{
				if (routines.Contains(r) && r.frame < Time.frameCount && r.resume <= Time.time)
					Step(r);
			}
			foreach (Component c in components.ToArray())
			{
				if (Live(c))
					Send(c, "LateUpdate");
			}
		}

		static bool Live(Component c)
		{
			return c.awake && c.gameObject.activeSelf && (!(c is Behaviour b) || b.enabled);
		}

		internal static void Wake(Component c)
		{
			if (!c.awake)
			{
				c.awake = true;
				Send(c, "Awake");
			}
			if (c is Behaviour b && b.enabled && c.gameObject.activeSelf)
				Send(c, "OnEnable");
		}

		internal static void Send(Component c, string message)
		{
			MethodInfo m = c.GetType().GetMethod(message, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, System.Type.EmptyTypes);
			if (m != null)
				m.Invoke(c, BindingFlags.DoNotWrapExceptions, null, null, null);
		}

		// Runs a coroutine to its next yield: null waits a frame, WaitForSeconds its time.
		internal static void Step(Routine r)
		{
			r.frame = Time.frameCount;
			if (!r.body.MoveNext())
			{
				routines.Remove(r);
				return;
			}
			WaitForSeconds wait = r.body.Current as WaitForSeconds;
			r.resume = wait == null ? 0 : Time.time + wait.seconds;
		}
	}
}
