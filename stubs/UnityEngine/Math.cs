// Stand-in for the Unity engine: vectors, colours, rects and maths.
namespace UnityEngine
{
	public record struct Vector2(float x, float y);

	/// <summary>
	/// Equality here is exact in all three parts, whereas Unity's == on Vector3 treats very close
	/// vectors as equal.
	/// </summary>
	public record struct Vector3(float x, float y, float z)
	{
		public static Vector3 operator +(Vector3 a, Vector3 b)
		{
			return new Vector3(a.x + b.x, a.y + b.y, a.z + b.z);
		}

		public static Vector3 Lerp(Vector3 a, Vector3 b, float t)
		{
			return new Vector3(Mathf.Lerp(a.x, b.x, t), Mathf.Lerp(a.y, b.y, t), Mathf.Lerp(a.z, b.z, t));
		}
	}

	public record struct Color(float r, float g, float b, float a = 1f)
	{
		public static Color Lerp(Color a, Color b, float t)
		{
			return new Color(Mathf.Lerp(a.r, b.r, t), Mathf.Lerp(a.g, b.g, t), Mathf.Lerp(a.b, b.b, t), Mathf.Lerp(a.a, b.a, t));
		}
	}

	public record struct Rect(float x, float y, float width, float height);

	public static class Mathf
	{
		public const float PI = (float)System.Math.PI;

		public static float Clamp(float value, float min, float max)
		{
			return value < min ? min : value > max ? max : value;
		}

		// t is clamped to 0..1.
		public static float Lerp(float a, float b, float t)
		{
			return a + (b - a) * Clamp(t, 0, 1);
		}

		public static float MoveTowards(float current, float target, float maxDelta)
		{
			return System.Math.Abs(target - current) <= maxDelta ? target : current + System.Math.Sign(target - current) * maxDelta;
		}

		public static float Sin(float f)
		{
			return (float)System.Math.Sin(f);
		}

		public static float Cos(float f)
		{
			return (float)System.Math.Cos(f);
		}
	}
}
