// Stand-in for the Unity engine: keys, clock, screen, logging and random numbers.
using System.Collections.Generic;

namespace UnityEngine
{
	public enum KeyCode { None, Return, Space, Escape }

	public static class Input
	{
		static readonly HashSet<KeyCode> held = new HashSet<KeyCode>();
		static HashSet<KeyCode> down = new HashSet<KeyCode>(), pressed = new HashSet<KeyCode>();

		public static bool GetKey(KeyCode key)
		{
			return held.Contains(key);
		}

		// True in the first frame after the key is held.
		public static bool GetKeyDown(KeyCode key)
		{
			return down.Contains(key);
		}

		public static void Hold(KeyCode key)
		{
			if (held.Add(key))
				pressed.Add(key);
		}

		public static void Release(KeyCode key)
		{
			held.Remove(key);
		}

		internal static void NextFrame()
		{
			down = pressed;
			pressed = new HashSet<KeyCode>();
		}

		internal static void Reset()
		{
			held.Clear();
			down.Clear();
			pressed.Clear();
		}
	}

	// The clock runs at a fixed 1/60 s a frame, so runs repeat exactly.
	public static class Time
	{
		public static int frameCount { get; private set; }
		public static float time { get; private set; }
		/// <summary>
		/// This returns the frame clock, unlike Unity, where it counts real time since startup.
		/// </summary>
		public static float realtimeSinceStartup { get { return time; } }
		public static float deltaTime { get { return Engine.FrameTime; } }

		internal static void Set(int frame)
		{
			frameCount = frame;
			time = frame / (float)Engine.FramesPerSecond;
		}
	}

	public struct Resolution
	{
		public int width, height;
	}

	public static class Screen
	{
		// The monitor's resolution, which the engine sets.
		public static Resolution currentResolution { get; set; } = new Resolution { width = 1920, height = 1080 };
		public static int width { get; private set; } = 1920;
		public static int height { get; private set; } = 1080;
		public static bool fullScreen { get; set; } = true;

		/// <summary>
		/// This takes effect at once, whereas Unity applies a resolution change only when the
		/// current frame ends.
		/// </summary>
		public static void SetResolution(int width, int height, bool fullscreen)
		{
			Screen.width = width;
			Screen.height = height;
			fullScreen = fullscreen;
		}
	}

	public static class Debug
	{
		public static void LogWarning(object message)
		{
			System.Console.WriteLine("warning: " + message);
		}
	}

	public static class Application
	{
		public static void Quit()
		{
			Engine.quit = true;
		}
	}

	public static class Random
	{
		internal static System.Random rng = new System.Random(1);

		// Both ends included.
		public static float Range(float min, float max)
		{
			return min + (max - min) * (float)(rng.Next() / (double)(int.MaxValue - 1));
		}

		// max excluded.
		public static int Range(int min, int max)
		{
			return rng.Next(min, max);
		}
	}

	public class SerializeField : System.Attribute { }
	public class ExecuteInEditMode : System.Attribute { }

	public class RangeAttribute : System.Attribute
	{
		public RangeAttribute(float min, float max) { }
	}

	public class RequireComponent : System.Attribute
	{
		/// <summary>
		/// Unity adds the named component when one with this attribute is added; this stub adds
		/// nothing.
		/// </summary>
		public RequireComponent(System.Type type) { }
	}

	public class AddComponentMenu : System.Attribute
	{
		public AddComponentMenu(string menuName) { }
	}
}
