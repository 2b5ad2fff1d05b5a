// Plain stand-in of the Unity engine's types for running the game's code on .NET: vectors, quaternion, colour, rect, bounds, Mathf, Random, LayerMask.
using System;

namespace UnityEngine
{
	public struct Vector2
	{
		public float x;
		public float y;

		public Vector2(float x, float y) { this.x = x; this.y = y; }

		public static Vector2 zero { get { return new Vector2(0f, 0f); } }

		public float SqrMagnitude() { return x * x + y * y; }

		public static Vector2 operator *(float d, Vector2 a) { return new Vector2(a.x * d, a.y * d); }

		public override string ToString() { return string.Format("({0:F1}, {1:F1})", x, y); }
	}

	public struct Vector3
	{
		public float x;
		public float y;
		public float z;

		public Vector3(float x, float y, float z) { this.x = x; this.y = y; this.z = z; }
		public Vector3(float x, float y) { this.x = x; this.y = y; this.z = 0f; }

		public static Vector3 zero { get { return new Vector3(0f, 0f, 0f); } }
		public static Vector3 one { get { return new Vector3(1f, 1f, 1f); } }
		public static Vector3 back { get { return new Vector3(0f, 0f, -1f); } }
		public static Vector3 forward { get { return new Vector3(0f, 0f, 1f); } }
		/// <summary>
		/// Internal here, unlike Unity, where up and right are public, so game code cannot use them
		/// with this stub.
		/// </summary>
		internal static Vector3 up { get { return new Vector3(0f, 1f, 0f); } }
		internal static Vector3 right { get { return new Vector3(1f, 0f, 0f); } }

		/// <summary>
		/// Internal here; Unity makes magnitude public.
		/// </summary>
		internal float magnitude { get { return (float)Math.Sqrt(x * x + y * y + z * z); } }

		public void Normalize()
		{
			float m = magnitude;
			if (m > 1E-05f) { x /= m; y /= m; z /= m; }
			else { x = 0f; y = 0f; z = 0f; }
		}

		public static Vector3 Lerp(Vector3 a, Vector3 b, float t)
		{
			t = Mathf.Clamp01(t);
			return new Vector3(a.x + (b.x - a.x) * t, a.y + (b.y - a.y) * t, a.z + (b.z - a.z) * t);
		}

		public static float Distance(Vector3 a, Vector3 b) { return (a - b).magnitude; }

		/// <summary>
		/// Scale and Cross are internal here, though public in Unity.
		/// </summary>
		internal static Vector3 Scale(Vector3 a, Vector3 b) { return new Vector3(a.x * b.x, a.y * b.y, a.z * b.z); }

		internal static Vector3 Cross(Vector3 a, Vector3 b)
		{
			return new Vector3(a.y * b.z - a.z * b.y, a.z * b.x - a.x * b.z, a.x * b.y - a.y * b.x);
		}

		public static Vector3 operator +(Vector3 a, Vector3 b) { return new Vector3(a.x + b.x, a.y + b.y, a.z + b.z); }
		public static Vector3 operator -(Vector3 a, Vector3 b) { return new Vector3(a.x - b.x, a.y - b.y, a.z - b.z); }
		public static Vector3 operator *(float d, Vector3 a) { return new Vector3(a.x * d, a.y * d, a.z * d); }
		public override string ToString() { return string.Format("({0:F1}, {1:F1}, {2:F1})", x, y, z); }
	}

	public struct Vector4
	{
		public float x;
		public float y;
		public float z;
		public float w;

		public Vector4(float x, float y, float z, float w) { this.x = x; this.y = y; this.z = z; this.w = w; }
	}

	public struct Quaternion
	{
		/// <summary>
		/// Internal components, unlike Unity's public x, y, z and w fields.
		/// </summary>
		internal float x;
		internal float y;
		internal float z;
		internal float w;

		internal Quaternion(float x, float y, float z, float w) { this.x = x; this.y = y; this.z = z; this.w = w; }

		public static Quaternion identity { get { return new Quaternion(0f, 0f, 0f, 1f); } }

		// Unity's order: Z, then X, then Y (degrees).
		public static Quaternion Euler(Vector3 euler)
		{
			return Mul(Mul(AngleAxis(euler.y, Vector3.up), AngleAxis(euler.x, Vector3.right)), AngleAxis(euler.z, Vector3.forward));
		}

		internal static Quaternion AngleAxis(float angle, Vector3 axis)
		{
			axis.Normalize();
			double half = angle * Mathf.Deg2Rad * 0.5;
			float s = (float)Math.Sin(half);
			return new Quaternion(axis.x * s, axis.y * s, axis.z * s, (float)Math.Cos(half));
		}

		internal static Quaternion Inverse(Quaternion q) { return new Quaternion(-q.x, -q.y, -q.z, q.w); }

		internal static Quaternion LookRotation(Vector3 forward, Vector3 up)
		{
			forward.Normalize();
			if (forward.magnitude < 1E-05f) return identity;
			Vector3 right = Vector3.Cross(up, forward);
			if (right.magnitude < 1E-05f) right = Vector3.right;
			right.Normalize();
			Vector3 u = Vector3.Cross(forward, right);
			float m00 = right.x, m01 = u.x, m02 = forward.x;
			float m10 = right.y, m11 = u.y, m12 = forward.y;
			float m20 = right.z, m21 = u.z, m22 = forward.z;
			float trace = m00 + m11 + m22;
			Quaternion q;
			if (trace > 0f)
			{
				float s = (float)Math.Sqrt(trace + 1f) * 2f;
				q = new Quaternion((m21 - m12) / s, (m02 - m20) / s, (m10 - m01) / s, 0.25f * s);
			}
			else if (m00 > m11 && m00 > m22)
			{
				float s = (float)Math.Sqrt(1f + m00 - m11 - m22) * 2f;
				q = new Quaternion(0.25f * s, (m01 + m10) / s, (m02 + m20) / s, (m21 - m12) / s);
			}
			else if (m11 > m22)
			{
				float s = (float)Math.Sqrt(1f + m11 - m00 - m22) * 2f;
				q = new Quaternion((m01 + m10) / s, 0.25f * s, (m12 + m21) / s, (m02 - m20) / s);
			}
			else
			{
				float s = (float)Math.Sqrt(1f + m22 - m00 - m11) * 2f;
				q = new Quaternion((m02 + m20) / s, (m12 + m21) / s, 0.25f * s, (m10 - m01) / s);
			}
			return q;
		}

		public Vector3 eulerAngles
		{
			get
			{
				// Inverse of Euler above (Y * X * Z), angles in 0..360.
				float sinX = 2f * (w * x - y * z);
				float ex, ey, ez;
				if (Math.Abs(sinX) >= 0.9999f)
				{
					ex = (float)(Math.Sign(sinX) * Math.PI / 2);
					ey = (float)Math.Atan2(2f * (w * y - x * z), 1f - 2f * (y * y + z * z));
					ez = 0f;
				}
				else
				{
					ex = (float)Math.Asin(sinX);
					ey = (float)Math.Atan2(2f * (w * y + x * z), 1f - 2f * (x * x + y * y));
					ez = (float)Math.Atan2(2f * (w * z + x * y), 1f - 2f * (x * x + z * z));
				}
				return new Vector3(Wrap(ex * Mathf.Rad2Deg), Wrap(ey * Mathf.Rad2Deg), Wrap(ez * Mathf.Rad2Deg));
			}
		}

		static float Wrap(float a)
		{
			a %= 360f;
			if (a < 0f) a += 360f;
			if (a > 359.999f) a = 0f;
			return a;
		}

		internal static Quaternion Mul(Quaternion a, Quaternion b)
		{
			return new Quaternion(
				a.w * b.x + a.x * b.w + a.y * b.z - a.z * b.y,
				a.w * b.y + a.y * b.w + a.z * b.x - a.x * b.z,
				a.w * b.z + a.z * b.w + a.x * b.y - a.y * b.x,
				a.w * b.w - a.x * b.x - a.y * b.y - a.z * b.z);
		}

		internal static Vector3 Rotate(Quaternion q, Vector3 v)
		{
			Vector3 u = new Vector3(q.x, q.y, q.z);
			Vector3 t = 2f * Vector3.Cross(u, v);
			return v + q.w * t + Vector3.Cross(u, t);
		}
	}

	public struct Color
	{
		public float r;
		public float g;
		public float b;
		public float a;

		/// <summary>
		/// The four-value constructor is internal here while Unity's is public, so game code can
		/// only build colours with alpha 1 through the three-value one.
		/// </summary>
		internal Color(float r, float g, float b, float a) { this.r = r; this.g = g; this.b = b; this.a = a; }
		public Color(float r, float g, float b) { this.r = r; this.g = g; this.b = b; this.a = 1f; }

		public static Color white { get { return new Color(1f, 1f, 1f, 1f); } }
		public static Color black { get { return new Color(0f, 0f, 0f, 1f); } }
		public static Color red { get { return new Color(1f, 0f, 0f, 1f); } }
		public static Color green { get { return new Color(0f, 1f, 0f, 1f); } }

		public static Color Lerp(Color a, Color b, float t)
		{
			t = Mathf.Clamp01(t);
			return new Color(a.r + (b.r - a.r) * t, a.g + (b.g - a.g) * t, a.b + (b.b - a.b) * t, a.a + (b.a - a.a) * t);
		}

		public override string ToString() { return string.Format("RGBA({0:F3}, {1:F3}, {2:F3}, {3:F3})", r, g, b, a); }
	}

	public struct Rect
	{
		/// <summary>
		/// Internal fields here, whereas Unity exposes x, y, width and height publicly.
		/// </summary>
		internal float x;
		internal float y;
		internal float width;
		internal float height;

		public Rect(float x, float y, float width, float height) { this.x = x; this.y = y; this.width = width; this.height = height; }
	}

	public struct Bounds
	{
		Vector3 m_Center;
		Vector3 m_Extents;

		internal Bounds(Vector3 center, Vector3 size) { m_Center = center; m_Extents = 0.5f * size; }

		public Vector3 center { get { return m_Center; } }
		public Vector3 size { get { return 2f * m_Extents; } }
		public Vector3 min { get { return m_Center - m_Extents; } }
		public Vector3 max { get { return m_Center + m_Extents; } }
	}

	public struct Ray
	{
		internal Vector3 origin;
		internal Vector3 direction;

		internal Ray(Vector3 origin, Vector3 direction) { this.origin = origin; direction.Normalize(); this.direction = direction; }
	}

	public struct RaycastHit
	{
		/// <summary>
		/// Always null here, whereas Unity gives the collider that was hit.
		/// </summary>
		public Collider collider { get { return null; } }
	}

	public struct LayerMask
	{
		int m_Mask;

		// Fixed layer table: Default, UI and the layers the game names.
		static readonly string[] names = { "Default", "", "", "", "", "UI", "", "", "UIBlur", "UIModel" };

		public static int NameToLayer(string layerName)
		{
			return layerName == null || layerName.Length == 0 ? -1 : Array.IndexOf(names, layerName);
		}

		public static implicit operator int(LayerMask mask) { return mask.m_Mask; }
		public static implicit operator LayerMask(int intVal) { LayerMask m; m.m_Mask = intVal; return m; }
	}

	public static class Mathf
	{
		/// <summary>
		/// Deg2Rad and Rad2Deg are internal here but public in Unity; Clamp01 below is internal
		/// too.
		/// </summary>
		internal const float Deg2Rad = (float)Math.PI / 180f;
		internal const float Rad2Deg = 180f / (float)Math.PI;

		public static float Abs(float f) { return Math.Abs(f); }
		public static int Abs(int value) { return Math.Abs(value); }
		public static float Clamp(float value, float min, float max) { return value < min ? min : (value > max ? max : value); }
		internal static float Clamp01(float value) { return Clamp(value, 0f, 1f); }
		public static int CeilToInt(float f) { return (int)Math.Ceiling(f); }
		public static int FloorToInt(float f) { return (int)Math.Floor(f); }
		public static int RoundToInt(float f) { return (int)Math.Round(f, MidpointRounding.ToEven); }
		public static float Floor(float f) { return (float)Math.Floor(f); }
		public static float Lerp(float a, float b, float t) { return a + (b - a) * Clamp01(t); }
		public static bool Approximately(float a, float b)
		{
			return Math.Abs(b - a) < Math.Max(1E-06f * Math.Max(Math.Abs(a), Math.Abs(b)), float.Epsilon * 8f);
		}
		public static int Max(int a, int b) { return a > b ? a : b; }
		public static int Min(int a, int b) { return a < b ? a : b; }
		public static float Pow(float f, float p) { return (float)Math.Pow(f, p); }
	}

	public static class Random
	{
		static System.Random rng = new System.Random();

		// int: max exclusive; float: both ends inclusive.
		public static int Range(int min, int max) { return max <= min ? min : rng.Next(min, max); }
		public static float Range(float min, float max) { return min + (float)rng.NextDouble() * (max - min); }
	}
}
