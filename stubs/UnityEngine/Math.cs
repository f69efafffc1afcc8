// A plain stand-in for the Unity engine, not the engine: vectors, rotations and boxes.
using System;

namespace UnityEngine
{
    public struct Vector3
    {
        public float x, y, z;

        public Vector3(float x, float y, float z) { this.x = x; this.y = y; this.z = z; }

        internal System.Numerics.Vector3 n => new System.Numerics.Vector3(x, y, z);
        internal static Vector3 From(System.Numerics.Vector3 v) => new Vector3(v.X, v.Y, v.Z);
        internal static Vector3 Turn(System.Numerics.Quaternion q, Vector3 v) => From(System.Numerics.Vector3.Transform(v.n, q));
        /// <summary>
        /// Any index other than 0 or 1 gives z here, whereas Unity's Vector3 indexer throws for
        /// indices outside 0 to 2.
        /// </summary>
        internal float this[int i] => i == 0 ? x : i == 1 ? y : z;

        public static Vector3 zero => new Vector3(0, 0, 0);
        public static Vector3 up => new Vector3(0, 1, 0);
        public static Vector3 forward => new Vector3(0, 0, 1);

        public Vector3 normalized => n.Length() > 1e-5f ? this / n.Length() : zero;

        public static Vector3 operator +(Vector3 a, Vector3 b) => new Vector3(a.x + b.x, a.y + b.y, a.z + b.z);
        public static Vector3 operator -(Vector3 a, Vector3 b) => new Vector3(a.x - b.x, a.y - b.y, a.z - b.z);
        public static Vector3 operator -(Vector3 a) => new Vector3(-a.x, -a.y, -a.z);
        public static Vector3 operator *(Vector3 a, float d) => new Vector3(a.x * d, a.y * d, a.z * d);
        public static Vector3 operator *(float d, Vector3 a) => a * d;
        public static Vector3 operator /(Vector3 a, float d) => new Vector3(a.x / d, a.y / d, a.z / d);
        // Equal within 1e-5, as in the engine.
        public static bool operator ==(Vector3 a, Vector3 b) => (a - b).n.LengthSquared() < 1e-10f;
        public static bool operator !=(Vector3 a, Vector3 b) => !(a == b);

        public static float Distance(Vector3 a, Vector3 b) => (a - b).n.Length();
        public static float Dot(Vector3 a, Vector3 b) => a.x * b.x + a.y * b.y + a.z * b.z;
        public static Vector3 Lerp(Vector3 a, Vector3 b, float t) => a + (b - a) * Math.Clamp(t, 0, 1);
    }

    public struct Vector2
    {
        public float x, y;

        public Vector2(float x, float y) { this.x = x; this.y = y; }
    }

    public struct Quaternion
    {
        internal System.Numerics.Quaternion q;

        internal Quaternion(System.Numerics.Quaternion q) { this.q = q; }

        public static Quaternion identity => new Quaternion(System.Numerics.Quaternion.Identity);
    }

    public struct Bounds
    {
        public Vector3 center, size;

        public Bounds(Vector3 center, Vector3 size) { this.center = center; this.size = size; }

        internal Vector3 min => center - size / 2;
        internal Vector3 max => center + size / 2;

        public bool Contains(Vector3 point) => Inside(point, point);

        internal bool Intersects(Bounds other) => Inside(other.min, other.max);

        bool Inside(Vector3 low, Vector3 high)
        {
            for (int i = 0; i < 3; i++)
            {
                if (min[i] > high[i] || low[i] > max[i]) return false;
            }
            return true;
        }

        public void Encapsulate(Bounds bounds)
        {
            var (a, b, c, d) = (min, max, bounds.min, bounds.max);
            var low = new Vector3(Math.Min(a.x, c.x), Math.Min(a.y, c.y), Math.Min(a.z, c.z));
            var high = new Vector3(Math.Max(b.x, d.x), Math.Max(b.y, d.y), Math.Max(b.z, d.z));
            center = (low + high) / 2;
            size = high - low;
        }
    }
}
