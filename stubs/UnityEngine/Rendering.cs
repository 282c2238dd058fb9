// Stand-in for the Unity engine: cameras, textures, sprites, animators and audio sources keep their
// state and draw or play nothing.
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	public class Texture : Object
	{
		public int width, height;
	}

	public class RenderTexture : Texture
	{
		public RenderTexture(int width, int height, int depth)
		{
			this.width = width;
			this.height = height;
		}
	}

	public class Camera : Behaviour
	{
		public RenderTexture targetTexture;
		public float orthographicSize = 5f;
		public Color backgroundColor;
		public Rect rect = new Rect(0, 0, 1, 1);

		// The first enabled camera tagged MainCamera.
		public static Camera main
		{
			get { return Engine.components.OfType<Camera>().FirstOrDefault(c => c.enabled && c.gameObject.activeSelf && c.gameObject.tag == "MainCamera"); }
		}

		// Orthographic: orthographicSize is half the height of the view in world units.
		public Vector3 WorldToScreenPoint(Vector3 p)
		{
			float w = rect.width * Screen.width, h = rect.height * Screen.height;
			float unit = h / (2 * orthographicSize);
			return new Vector3(
				rect.x * Screen.width + w / 2 + (p.x - transform.position.x) * unit,
				rect.y * Screen.height + h / 2 + (p.y - transform.position.y) * unit,
				p.z - transform.position.z);
		}
	}

	public class SpriteRenderer : Component { }

	public class AudioSource : Behaviour
	{
		public float volume = 1f;
		public bool isPlaying { get; private set; }

		public void Play()
		{
			isPlaying = true;
		}
	}

	public struct AnimatorStateInfo
	{
		internal string state;

		public bool IsName(string name)
		{
			return state == name;
		}
	}

	// Stays in the state last played.
	public class Animator : Behaviour
	{
		string state = "Default";
		readonly Dictionary<string, int> integers = new Dictionary<string, int>();

		public void Play(string stateName)
		{
			state = stateName;
		}

		public AnimatorStateInfo GetCurrentAnimatorStateInfo(int layerIndex)
		{
			return new AnimatorStateInfo { state = state };
		}

		public void SetInteger(string name, int value)
		{
			integers[name] = value;
		}

		public int GetInteger(string name)
		{
			int value;
			integers.TryGetValue(name, out value);
			return value;
		}
	}
}
