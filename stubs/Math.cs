// Stand-in of the Unity engine (not the engine): vectors, rotations, rectangles, bounds and the math helpers.
using System;

namespace UnityEngine
{
	public struct Vector2
	{
		public float x;
		public float y;

		public Vector2(float a_x, float a_y) { x = a_x; y = a_y; }

		public static Vector2 zero { get { return new Vector2(0, 0); } }

		public float magnitude { get { return (float)Math.Sqrt(x * x + y * y); } }

		public static float Dot(Vector2 a_left, Vector2 a_right) { return a_left.x * a_right.x + a_left.y * a_right.y; }

		/// <summary>
		/// The unsigned angle between the two, in degrees.
		/// </summary>
		public static float Angle(Vector2 a_from, Vector2 a_to)
		{
			float lengths = a_from.magnitude * a_to.magnitude;
			if (lengths == 0)
				return 0;
			return (float)(Math.Acos(Mathf.Clamp(Dot(a_from, a_to) / lengths, -1f, 1f)) * 180 / Math.PI);
		}

		public static implicit operator Vector3(Vector2 a_vector) { return new Vector3(a_vector.x, a_vector.y, 0); }

		public static implicit operator Vector2(Vector3 a_vector) { return new Vector2(a_vector.x, a_vector.y); }
	}

	public struct Vector3
	{
		public float x;
		public float y;
		public float z;

		public Vector3(float a_x, float a_y) : this(a_x, a_y, 0) { }

		public Vector3(float a_x, float a_y, float a_z) { x = a_x; y = a_y; z = a_z; }

		public static Vector3 zero { get { return new Vector3(0, 0, 0); } }
		public static Vector3 forward { get { return new Vector3(0, 0, 1); } }

		public float magnitude { get { return (float)Math.Sqrt(x * x + y * y + z * z); } }

		public Vector3 normalized
		{
			get
			{
				float length = magnitude;
				return length > 0 ? this / length : zero;
			}
		}

		public static Vector3 operator +(Vector3 a_left, Vector3 a_right) { return new Vector3(a_left.x + a_right.x, a_left.y + a_right.y, a_left.z + a_right.z); }
		public static Vector3 operator -(Vector3 a_left, Vector3 a_right) { return new Vector3(a_left.x - a_right.x, a_left.y - a_right.y, a_left.z - a_right.z); }
		public static Vector3 operator *(Vector3 a_vector, float a_factor) { return new Vector3(a_vector.x * a_factor, a_vector.y * a_factor, a_vector.z * a_factor); }
		public static Vector3 operator /(Vector3 a_vector, float a_divisor) { return new Vector3(a_vector.x / a_divisor, a_vector.y / a_divisor, a_vector.z / a_divisor); }

		public static Vector3 Lerp(Vector3 a_from, Vector3 a_to, float a_t)
		{
			return a_from + (a_to - a_from) * Mathf.Clamp(a_t, 0f, 1f);
		}

		/// <summary>
		/// Unlike Unity, whose Vector3.ToString also shows z and rounds each part to a fixed number
		/// of decimals, this stub prints only x and y, unrounded.
		/// </summary>
		public override string ToString() { return "(" + x + ", " + y + ")"; }
	}

	public struct Quaternion
	{
		public float x;
		public float y;
		public float z;
		public float w;

		public static Quaternion identity { get { return new Quaternion { w = 1 }; } }

		public static Quaternion operator *(Quaternion a_left, Quaternion a_right)
		{
			return new Quaternion
			{
				x = a_left.w * a_right.x + a_left.x * a_right.w + a_left.y * a_right.z - a_left.z * a_right.y,
				y = a_left.w * a_right.y - a_left.x * a_right.z + a_left.y * a_right.w + a_left.z * a_right.x,
				z = a_left.w * a_right.z + a_left.x * a_right.y - a_left.y * a_right.x + a_left.z * a_right.w,
				w = a_left.w * a_right.w - a_left.x * a_right.x - a_left.y * a_right.y - a_left.z * a_right.z,
			};
		}

		public static Quaternion AngleAxis(float a_angle, Vector3 a_axis)
		{
			Vector3 axis = a_axis.normalized;
			double half = a_angle * Math.PI / 360;
			float sin = (float)Math.Sin(half);
			return new Quaternion { x = axis.x * sin, y = axis.y * sin, z = axis.z * sin, w = (float)Math.Cos(half) };
		}
	}

	public static class Mathf
	{
		public static int Min(int a_left, int a_right) { return Math.Min(a_left, a_right); }
		public static float Min(float a_left, float a_right) { return Math.Min(a_left, a_right); }
		public static int Max(int a_left, int a_right) { return Math.Max(a_left, a_right); }
		public static float Max(float a_left, float a_right) { return Math.Max(a_left, a_right); }
		public static float Abs(float a_value) { return Math.Abs(a_value); }
		public static int Clamp(int a_value, int a_min, int a_max) { return Math.Max(a_min, Math.Min(a_max, a_value)); }
		public static float Clamp(float a_value, float a_min, float a_max) { return Math.Max(a_min, Math.Min(a_max, a_value)); }
		public static float Lerp(float a_from, float a_to, float a_t) { return a_from + (a_to - a_from) * Clamp(a_t, 0f, 1f); }
		public static float Floor(float a_value) { return (float)Math.Floor(a_value); }
		public static int FloorToInt(float a_value) { return (int)Math.Floor(a_value); }
		public static int CeilToInt(float a_value) { return (int)Math.Ceiling(a_value); }
		public static int RoundToInt(float a_value) { return (int)Math.Round(a_value, MidpointRounding.ToEven); }
	}

	public static class Random
	{
		static readonly System.Random generator = new System.Random();

		/// <summary>
		/// From a_min to a_max, a_max left out.
		/// </summary>
		public static int Range(int a_min, int a_max) { return a_max <= a_min ? a_min : generator.Next(a_min, a_max); }
	}

	public struct Rect
	{
		public float x;
		public float y;
		public float width;
		public float height;

		public Rect(float a_x, float a_y, float a_width, float a_height) { x = a_x; y = a_y; width = a_width; height = a_height; }

		public bool Contains(Vector2 a_point)
		{
			return a_point.x >= x && a_point.x < x + width && a_point.y >= y && a_point.y < y + height;
		}
	}

	public struct Bounds
	{
		public Vector3 center;
		public Vector3 size;

		public Bounds(Vector3 a_center, Vector3 a_size) { center = a_center; size = a_size; }

		public bool Contains(Vector3 a_point)
		{
			Vector3 offset = a_point - center;
			return Math.Abs(offset.x) <= size.x / 2 && Math.Abs(offset.y) <= size.y / 2 && Math.Abs(offset.z) <= size.z / 2;
		}
	}
}
