// Stand-in for the Unity engine, written from the scripts' calls: vectors, rotations, colours and
// maths. Unity itself is not rebuilt here.
using System;
using System.Globalization;

namespace UnityEngine
{
    public struct Vector3
    {
        public float x, y, z;

        public Vector3(float x, float y, float z)
        {
            this.x = x;
            this.y = y;
            this.z = z;
        }

        public static Vector3 zero { get { return new Vector3(0, 0, 0); } }
        public static Vector3 forward { get { return new Vector3(0, 0, 1); } }

        public float magnitude { get { return MathF.Sqrt(x * x + y * y + z * z); } }
        public Vector3 normalized { get { return magnitude > 1e-5f ? this / magnitude : zero; } }

        public void Normalize()
        {
            this = normalized;
        }

        public static Vector3 operator +(Vector3 a, Vector3 b) { return new Vector3(a.x + b.x, a.y + b.y, a.z + b.z); }
        public static Vector3 operator -(Vector3 a, Vector3 b) { return new Vector3(a.x - b.x, a.y - b.y, a.z - b.z); }
        public static Vector3 operator *(Vector3 a, float d) { return new Vector3(a.x * d, a.y * d, a.z * d); }
        public static Vector3 operator /(Vector3 a, float d) { return new Vector3(a.x / d, a.y / d, a.z / d); }
        /// <summary>
        /// Compares exactly, where Unity's == counts vectors within a tiny distance of each other
        /// as equal.
        /// </summary>
        public static bool operator ==(Vector3 a, Vector3 b) { return a.x == b.x && a.y == b.y && a.z == b.z; }
        public static bool operator !=(Vector3 a, Vector3 b) { return !(a == b); }

        public static Vector3 MoveTowards(Vector3 current, Vector3 target, float maxDistanceDelta)
        {
            Vector3 toTarget = target - current;
            float distance = toTarget.magnitude;
            return distance <= maxDistanceDelta ? target : current + toTarget * (maxDistanceDelta / distance);
        }

        public static Vector3 Lerp(Vector3 a, Vector3 b, float t)
        {
            return a + (b - a) * Mathf.Clamp(t, 0, 1);
        }

        public override string ToString()
        {
            return string.Format(CultureInfo.InvariantCulture, "({0:F2}, {1:F2}, {2:F2})", x, y, z);
        }
    }

    public struct Vector2
    {
        public float x, y;

        public Vector2(float x, float y)
        {
            this.x = x;
            this.y = y;
        }

        public override string ToString()
        {
            return string.Format(CultureInfo.InvariantCulture, "({0:F2}, {1:F2})", x, y);
        }
    }

    public struct Vector4
    {
        public float x, y, z, w;

        public Vector4(float x, float y, float z, float w)
        {
            this.x = x;
            this.y = y;
            this.z = z;
            this.w = w;
        }

        public static Vector4 operator -(Vector4 a, Vector4 b) { return new Vector4(a.x - b.x, a.y - b.y, a.z - b.z, a.w - b.w); }
        public static Vector4 operator *(float d, Vector4 a) { return new Vector4(a.x * d, a.y * d, a.z * d, a.w * d); }
        public static implicit operator Vector4(Color c) { return new Vector4(c.r, c.g, c.b, c.a); }
        public static implicit operator Color(Vector4 v) { return new Color(v.x, v.y, v.z, v.w); }
    }

    /// <summary>
    /// Keeps the Euler angles it was made from; a vector turns about z, then x, then y, as in Unity.
    /// </summary>
    public struct Quaternion
    {
        /// <summary>
        /// Unity stores a rotation as a quaternion, so its eulerAngles can come back as a different
        /// but equal set of angles; this stub returns the given angles, each wrapped into 0 to 360.
        /// </summary>
        Vector3 mEuler;

        public static Quaternion Euler(float x, float y, float z)
        {
            return new Quaternion { mEuler = new Vector3(x, y, z) };
        }

        public Vector3 eulerAngles { get { return new Vector3(Wrap(mEuler.x), Wrap(mEuler.y), Wrap(mEuler.z)); } }

        static float Wrap(float angle)
        {
            return (angle % 360 + 360) % 360;
        }

        public static Vector3 operator *(Quaternion rotation, Vector3 point)
        {
            Vector3 r = rotation.mEuler * Mathf.Deg2Rad;
            float x = point.x * MathF.Cos(r.z) - point.y * MathF.Sin(r.z);
            float y = point.x * MathF.Sin(r.z) + point.y * MathF.Cos(r.z);
            float z = point.z;
            (y, z) = (y * MathF.Cos(r.x) - z * MathF.Sin(r.x), y * MathF.Sin(r.x) + z * MathF.Cos(r.x));
            (x, z) = (x * MathF.Cos(r.y) + z * MathF.Sin(r.y), z * MathF.Cos(r.y) - x * MathF.Sin(r.y));
            return new Vector3(x, y, z);
        }
    }

    public struct Color
    {
        public float r, g, b, a;

        public Color(float r, float g, float b, float a = 1)
        {
            this.r = r;
            this.g = g;
            this.b = b;
            this.a = a;
        }

        public static Color white { get { return new Color(1, 1, 1); } }
        public static Color black { get { return new Color(0, 0, 0); } }
        public static Color red { get { return new Color(1, 0, 0); } }

        public override string ToString()
        {
            return string.Format(CultureInfo.InvariantCulture, "RGBA({0:F2}, {1:F2}, {2:F2}, {3:F2})", r, g, b, a);
        }
    }

    public struct Rect
    {
        public float x, y, width, height;

        public Rect(float x, float y, float width, float height)
        {
            this.x = x;
            this.y = y;
            this.width = width;
            this.height = height;
        }
    }

    public static class Mathf
    {
        public const float Deg2Rad = MathF.PI / 180;

        public static float Tan(float f) { return MathF.Tan(f); }
        public static float Cos(float f) { return MathF.Cos(f); }
        public static float Round(float f) { return MathF.Round(f); }
        public static float Clamp(float value, float min, float max) { return Math.Clamp(value, min, max); }
    }

    public static class Random
    {
        static readonly System.Random mGenerator = new System.Random();

        public static float Range(float minInclusive, float maxInclusive)
        {
            // NextDouble never reaches 1, so maxInclusive itself is never returned here, though
            // Unity's float Range can return it.
            return minInclusive + (float)mGenerator.NextDouble() * (maxInclusive - minInclusive);
        }

        public static int Range(int minInclusive, int maxExclusive)
        {
            return mGenerator.Next(minInclusive, maxExclusive);
        }
    }
}
