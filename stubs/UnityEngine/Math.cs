// Stand-in for Unity's math types (Vector2, Vector3, Quaternion, Color, Rect, Mathf, Random, Ray,
// RaycastHit): the members the project calls. Quaternions use System.Numerics, with Unity's Euler
// order (Z, then X, then Y) and degrees.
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

        public static implicit operator Vector2(Vector3 v)
        {
            return new Vector2(v.x, v.y);
        }

        public static implicit operator Vector3(Vector2 v)
        {
            return new Vector3(v.x, v.y, 0);
        }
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

        public Vector3(float x, float y) : this(x, y, 0)
        {
        }

        public static Vector3 zero { get { return new Vector3(0, 0, 0); } }
        public static Vector3 one { get { return new Vector3(1, 1, 1); } }
        public static Vector3 left { get { return new Vector3(-1, 0, 0); } }
        public static Vector3 right { get { return new Vector3(1, 0, 0); } }
        public static Vector3 forward { get { return new Vector3(0, 0, 1); } }
        public static Vector3 back { get { return new Vector3(0, 0, -1); } }

        public static Vector3 operator +(Vector3 a, Vector3 b)
        {
            return new Vector3(a.x + b.x, a.y + b.y, a.z + b.z);
        }

        public static Vector3 operator -(Vector3 a, Vector3 b)
        {
            return new Vector3(a.x - b.x, a.y - b.y, a.z - b.z);
        }

        public static Vector3 operator *(Vector3 a, float d)
        {
            return new Vector3(a.x * d, a.y * d, a.z * d);
        }

        public static Vector3 operator *(float d, Vector3 a)
        {
            return a * d;
        }

        public static bool operator ==(Vector3 a, Vector3 b)
        {
            return (a - b).Magnitude < 1e-5f;
        }

        public static bool operator !=(Vector3 a, Vector3 b)
        {
            return !(a == b);
        }

        public override bool Equals(object other)
        {
            return other is Vector3 && this == (Vector3)other;
        }

        public override int GetHashCode()
        {
            // Unity shifts the y and z hashes before combining them, so the values differ from
            // Unity's; here equal components cancel, e.g. any vector whose x equals its y hashes
            // as z alone.
            return x.GetHashCode() ^ y.GetHashCode() ^ z.GetHashCode();
        }

        internal float Magnitude
        {
            get { return (float)Math.Sqrt(x * x + y * y + z * z); }
        }

        internal static Vector3 Scale(Vector3 a, Vector3 b)
        {
            return new Vector3(a.x * b.x, a.y * b.y, a.z * b.z);
        }

        public static Vector3 MoveTowards(Vector3 current, Vector3 target, float maxDistanceDelta)
        {
            var delta = target - current;
            var distance = delta.Magnitude;
            if (distance <= maxDistanceDelta || distance == 0)
            {
                return target;
            }
            return current + delta * (maxDistanceDelta / distance);
        }

        public override string ToString()
        {
            return string.Format(CultureInfo.InvariantCulture, "({0:F1}, {1:F1}, {2:F1})", x, y, z);
        }
    }

    public struct Quaternion
    {
        private System.Numerics.Quaternion value;

        private Quaternion(System.Numerics.Quaternion value)
        {
            this.value = value;
        }

        public static Quaternion identity
        {
            get { return new Quaternion(System.Numerics.Quaternion.Identity); }
        }

        private const float Rad2Deg = (float)(180.0 / Math.PI);

        public static Quaternion Euler(Vector3 euler)
        {
            var y = System.Numerics.Quaternion.CreateFromAxisAngle(System.Numerics.Vector3.UnitY, euler.y / Rad2Deg);
            var x = System.Numerics.Quaternion.CreateFromAxisAngle(System.Numerics.Vector3.UnitX, euler.x / Rad2Deg);
            var z = System.Numerics.Quaternion.CreateFromAxisAngle(System.Numerics.Vector3.UnitZ, euler.z / Rad2Deg);
            return new Quaternion(y * x * z);
        }

        internal static Quaternion AngleAxis(float angle, Vector3 axis)
        {
            var n = System.Numerics.Vector3.Normalize(new System.Numerics.Vector3(axis.x, axis.y, axis.z));
            return new Quaternion(System.Numerics.Quaternion.CreateFromAxisAngle(n, angle / Rad2Deg));
        }

        internal static Quaternion Inverse(Quaternion q)
        {
            return new Quaternion(System.Numerics.Quaternion.Inverse(q.Normalized));
        }

        private System.Numerics.Quaternion Normalized
        {
            // A default, all-zero quaternion stands for the identity in every operation here, and
            // a non-unit value passes through unscaled; in Unity the zero quaternion stays zero
            // when multiplied with another quaternion.
            get { return value == default(System.Numerics.Quaternion) ? System.Numerics.Quaternion.Identity : value; }
        }

        /// <summary>
        /// Degrees in 0..360, read back in Unity's Z-X-Y order.
        /// </summary>
        public Vector3 eulerAngles
        {
            get
            {
                var q = Normalized;
                var sinX = 2 * (q.W * q.X - q.Y * q.Z);
                float x, y, z;
                if (Math.Abs(sinX) > 0.9999f)
                {
                    x = (float)Math.PI / 2 * Math.Sign(sinX);
                    y = (float)Math.Atan2(-2 * (q.X * q.Z - q.W * q.Y), 1 - 2 * (q.Y * q.Y + q.Z * q.Z));
                    z = 0;
                }
                else
                {
                    x = (float)Math.Asin(sinX);
                    y = (float)Math.Atan2(2 * (q.X * q.Z + q.W * q.Y), 1 - 2 * (q.X * q.X + q.Y * q.Y));
                    z = (float)Math.Atan2(2 * (q.X * q.Y + q.W * q.Z), 1 - 2 * (q.X * q.X + q.Z * q.Z));
                }
                return new Vector3(Wrap(x * Rad2Deg), Wrap(y * Rad2Deg), Wrap(z * Rad2Deg));
            }
        }

        private static float Wrap(float degrees)
        {
            // Rounds to three decimals before wrapping, so 359.9996 reads back as 0 and 89.99991
            // as 90; Unity returns the unrounded angle.
            var d = (float)Math.Round(degrees, 3) % 360f;
            return d < 0 ? d + 360f : d;
        }

        public static Quaternion operator *(Quaternion a, Quaternion b)
        {
            return new Quaternion(a.Normalized * b.Normalized);
        }

        public static Vector3 operator *(Quaternion q, Vector3 v)
        {
            var r = System.Numerics.Vector3.Transform(new System.Numerics.Vector3(v.x, v.y, v.z), q.Normalized);
            return new Vector3(r.X, r.Y, r.Z);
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

        public static Color white { get { return new Color(1, 1, 1, 1); } }
        public static Color clear { get { return new Color(0, 0, 0, 0); } }
    }

    public struct Rect
    {
        public float x;
        public float y;

        public Rect(float x, float y, float width, float height)
        {
            this.x = x;
            this.y = y;
            this.width = width;
            this.height = height;
        }

        public float width { get; set; }
        public float height { get; set; }
    }

    public struct Mathf
    {
        public const float PI = (float)Math.PI;

        public static float Pow(float f, float p)
        {
            return (float)Math.Pow(f, p);
        }

        public static float Cos(float f)
        {
            return (float)Math.Cos(f);
        }

        public static float Sin(float f)
        {
            return (float)Math.Sin(f);
        }
    }

    public static class Random
    {
        private static readonly System.Random random = new System.Random();

        /// <summary>
        /// Integers from min up to, not including, max.
        /// </summary>
        public static int Range(int min, int max)
        {
            // System.Random.Next throws when max is below min, whereas Unity's int Range does not
            // throw for reversed bounds; min equal to max returns min in both.
            return random.Next(min, max);
        }
    }

    /// <summary>
    /// Holds no origin or direction, unlike Unity's Ray; Physics.Raycast ignores it and answers
    /// from the collider the host reports.
    /// </summary>
    public struct Ray
    {
    }

    /// <summary>
    /// What Physics.Raycast hit: the collider the host touched, at its position.
    /// </summary>
    public struct RaycastHit
    {
        public Collider collider { get; internal set; }

        public Vector3 point { get; internal set; }
    }
}
