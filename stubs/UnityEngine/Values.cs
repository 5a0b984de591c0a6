// Stand-in for the Unity engine (UnityEngine): the value types (vectors, colour, rectangle, rotation, bounds, rays).
using System;
using System.Globalization;

namespace UnityEngine
{
	public struct Vector2
	{
		public float x;
		public float y;

		public Vector2(float x, float y)
		{
			this.x = x;
			this.y = y;
		}

		public static Vector2 zero { get { return new Vector2(0f, 0f); } }
	}

	public struct Vector3
	{
		public float x;
		public float y;
		public float z;

		public Vector3(float x, float y, float z)
		{
			this.x = x;
			this.y = y;
			this.z = z;
		}

		public static Vector3 zero { get { return new Vector3(0f, 0f, 0f); } }
		public static Vector3 one { get { return new Vector3(1f, 1f, 1f); } }
		internal static Vector3 forward { get { return new Vector3(0f, 0f, 1f); } }

		public float magnitude { get { return (float)Math.Sqrt(x * x + y * y + z * z); } }

		public static Vector3 operator +(Vector3 a, Vector3 b) { return new Vector3(a.x + b.x, a.y + b.y, a.z + b.z); }
		public static Vector3 operator -(Vector3 a, Vector3 b) { return new Vector3(a.x - b.x, a.y - b.y, a.z - b.z); }
		public static Vector3 operator *(Vector3 a, float d) { return new Vector3(a.x * d, a.y * d, a.z * d); }
		public static Vector3 operator /(Vector3 a, float d) { return new Vector3(a.x / d, a.y / d, a.z / d); }

		public static float Distance(Vector3 a, Vector3 b)
		{
			return (a - b).magnitude;
		}

		/// <summary>Linear interpolation with t clamped to [0, 1].</summary>
		public static Vector3 Lerp(Vector3 a, Vector3 b, float t)
		{
			t = Mathf.Clamp01(t);
			return new Vector3(a.x + (b.x - a.x) * t, a.y + (b.y - a.y) * t, a.z + (b.z - a.z) * t);
		}

		/// <summary>Moves current towards target by at most maxDistanceDelta.</summary>
		public static Vector3 MoveTowards(Vector3 current, Vector3 target, float maxDistanceDelta)
		{
			Vector3 d = target - current;
			float m = d.magnitude;
			if (m <= maxDistanceDelta || m == 0f)
				return target;
			return current + d / m * maxDistanceDelta;
		}

		/// <summary>The angle in degrees (0..180) between two vectors.</summary>
		public static float Angle(Vector3 from, Vector3 to)
		{
			double den = Math.Sqrt((double)(from.x * from.x + from.y * from.y + from.z * from.z) * (to.x * to.x + to.y * to.y + to.z * to.z));
			if (den < 1e-15)
				return 0f;
			double dot = (from.x * to.x + from.y * to.y + from.z * to.z) / den;
			dot = Math.Max(-1.0, Math.Min(1.0, dot));
			return (float)(Math.Acos(dot) * 180.0 / Math.PI);
		}
	}

	public struct Color
	{
		public float r;
		public float g;
		public float b;
		public float a;

		public Color(float r, float g, float b, float a)
		{
			this.r = r;
			this.g = g;
			this.b = b;
			this.a = a;
		}

		public Color(float r, float g, float b)
		{
			this.r = r;
			this.g = g;
			this.b = b;
			this.a = 1f;
		}

		public static Color white { get { return new Color(1f, 1f, 1f, 1f); } }
		public static Color black { get { return new Color(0f, 0f, 0f, 1f); } }
		public static Color red { get { return new Color(1f, 0f, 0f, 1f); } }
		public static Color green { get { return new Color(0f, 1f, 0f, 1f); } }

		/// <summary>Linear interpolation with t clamped to [0, 1].</summary>
		public static Color Lerp(Color a, Color b, float t)
		{
			t = Mathf.Clamp01(t);
			return new Color(a.r + (b.r - a.r) * t, a.g + (b.g - a.g) * t, a.b + (b.b - a.b) * t, a.a + (b.a - a.a) * t);
		}

		public override string ToString()
		{
			return string.Format(CultureInfo.InvariantCulture, "RGBA({0:F3}, {1:F3}, {2:F3}, {3:F3})", r, g, b, a);
		}
	}

	public struct Rect
	{
		float fx;
		float fy;
		float fwidth;
		float fheight;

		public Rect(float x, float y, float width, float height)
		{
			fx = x;
			fy = y;
			fwidth = width;
			fheight = height;
		}

		public float x { get { return fx; } set { fx = value; } }
		public float y { get { return fy; } set { fy = value; } }
		/// <summary>
		/// Width and height are read-only in this stub. Unity's Rect lets both be set, and also
		/// gives a rectangle's position and size as values that can be set, which this stub lacks.
		/// </summary>
		public float width { get { return fwidth; } }
		public float height { get { return fheight; } }
	}

	/// <summary>A rotation (unit quaternion).</summary>
	public struct Quaternion
	{
		public float x;
		public float y;
		public float z;
		public float w;

		public Quaternion(float x, float y, float z, float w)
		{
			this.x = x;
			this.y = y;
			this.z = z;
			this.w = w;
		}

		public static Quaternion identity { get { return new Quaternion(0f, 0f, 0f, 1f); } }

		/// <summary>Rotation by Euler angles in degrees: z first, then x, then y (the engine's order).</summary>
		internal static Quaternion Euler(Vector3 euler)
		{
			return axis(0f, 1f, 0f, euler.y) * axis(1f, 0f, 0f, euler.x) * axis(0f, 0f, 1f, euler.z);
		}

		static Quaternion axis(float ax, float ay, float az, float degrees)
		{
			double h = degrees * Math.PI / 360.0;
			float s = (float)Math.Sin(h);
			return new Quaternion(ax * s, ay * s, az * s, (float)Math.Cos(h));
		}

		internal static Quaternion Inverse(Quaternion q)
		{
			return new Quaternion(-q.x, -q.y, -q.z, q.w);
		}

		public static Quaternion operator *(Quaternion a, Quaternion b)
		{
			return new Quaternion(
				a.w * b.x + a.x * b.w + a.y * b.z - a.z * b.y,
				a.w * b.y + a.y * b.w + a.z * b.x - a.x * b.z,
				a.w * b.z + a.z * b.w + a.x * b.y - a.y * b.x,
				a.w * b.w - a.x * b.x - a.y * b.y - a.z * b.z);
		}

		public static Vector3 operator *(Quaternion q, Vector3 v)
		{
			// v' = v + 2w(q x v) + 2 q x (q x v)
			float tx = 2f * (q.y * v.z - q.z * v.y);
			float ty = 2f * (q.z * v.x - q.x * v.z);
			float tz = 2f * (q.x * v.y - q.y * v.x);
			return new Vector3(
				v.x + q.w * tx + (q.y * tz - q.z * ty),
				v.y + q.w * ty + (q.z * tx - q.x * tz),
				v.z + q.w * tz + (q.x * ty - q.y * tx));
		}
	}

	/// <summary>An axis-aligned box.</summary>
	public struct Bounds
	{
		Vector3 fcenter;
		Vector3 fextents;

		public Bounds(Vector3 center, Vector3 size)
		{
			fcenter = center;
			fextents = size * 0.5f;
		}

		public Vector3 center { get { return fcenter; } }
		public Vector3 size { get { return fextents * 2f; } }
	}

	public struct Ray
	{
		Vector3 forigin;
		Vector3 fdirection;

		/// <summary>The direction is normalised (the game's rays come from Camera.ScreenPointToRay, never zero).</summary>
		public Ray(Vector3 origin, Vector3 direction)
		{
			forigin = origin;
			// A zero direction divides by a magnitude of 0 and gives NaN components in this stub.
			// Unity normalizes such a direction to the zero vector instead.
			fdirection = direction / direction.magnitude;
		}

		public Vector3 origin { get { return forigin; } }
		public Vector3 direction { get { return fdirection; } }
	}

	/// <summary>What Physics.Raycast reports.</summary>
	public struct RaycastHit
	{
		Collider fcollider;
		Vector3 fpoint;

		public Collider collider { get { return fcollider; } set { fcollider = value; } }
		public Vector3 point { get { return fpoint; } set { fpoint = value; } }
	}
}
