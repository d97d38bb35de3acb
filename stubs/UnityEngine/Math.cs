// Stand-in for the Unity engine (not Unity's code): the math types that the scripts use.
using System;

namespace UnityEngine
{
    public struct Vector2
    {
        public float x, y;
        public Vector2(float x, float y) { this.x = x; this.y = y; }
        public static implicit operator Vector3(Vector2 v) => new Vector3(v.x, v.y, 0);
        public static implicit operator Vector2(Vector3 v) => new Vector2(v.x, v.y);
        public override string ToString() => $"({x:0.00}, {y:0.00})";
    }

    public struct Vector3
    {
        public float x, y, z;
        public Vector3(float x, float y, float z = 0) { this.x = x; this.y = y; this.z = z; }
        public static Vector3 zero => new Vector3(0, 0, 0);
        public static Vector3 right => new Vector3(1, 0, 0);
        public float magnitude => MathF.Sqrt(x * x + y * y + z * z);
        public Vector3 normalized => magnitude > 1e-5f ? this * (1 / magnitude) : zero;
        public static Vector3 operator +(Vector3 a, Vector3 b) => new Vector3(a.x + b.x, a.y + b.y, a.z + b.z);
        public static Vector3 operator -(Vector3 a, Vector3 b) => new Vector3(a.x - b.x, a.y - b.y, a.z - b.z);
        public static Vector3 operator *(Vector3 a, float d) => new Vector3(a.x * d, a.y * d, a.z * d);
        public static Vector3 operator *(float d, Vector3 a) => a * d;

        public static Vector3 MoveTowards(Vector3 current, Vector3 target, float maxDistanceDelta)
        {
            Vector3 toTarget = target - current;
            float distance = toTarget.magnitude;
            return distance <= maxDistanceDelta || distance == 0 ? target : current + toTarget * (maxDistanceDelta / distance);
        }

        // a plain damped move: a frame's share of the way, by the smoothing time
        public static Vector3 SmoothDamp(Vector3 current, Vector3 target, ref Vector3 currentVelocity, float smoothTime)
        {
            float dt = Time.deltaTime;
            if (dt <= 0) return current;
            Vector3 next = current + (target - current) * MathF.Min(1, dt / MathF.Max(smoothTime, 1e-4f));
            currentVelocity = (next - current) * (1 / dt);
            return next;
        }
    }

    public struct Quaternion
    {
        /// <summary>
        /// identity carries no rotation values in this stub, unlike Unity's, which is (0, 0, 0, 1).
        /// </summary>
        public static Quaternion identity => new Quaternion();
    }

    public struct Color
    {
        public float r, g, b, a;
        public Color(float r, float g, float b, float a = 1) { this.r = r; this.g = g; this.b = b; this.a = a; }
        public static Color white => new Color(1, 1, 1);
        public static Color red => new Color(1, 0, 0);
    }

    public static class Mathf
    {
        public static float Abs(float f) => MathF.Abs(f);
        public static float Sign(float f) => f >= 0 ? 1 : -1;
        public static float Sin(float f) => MathF.Sin(f);
        public static int Min(int a, int b) => Math.Min(a, b);
    }

    public static class Random
    {
        static readonly System.Random random = new System.Random();
        /// <summary>
        /// The maximum is never returned here, since NextDouble stays below 1, unlike Unity's float
        /// Range, which includes it.
        /// </summary>
        public static float Range(float minInclusive, float maxInclusive) => minInclusive + (float)random.NextDouble() * (maxInclusive - minInclusive);
    }
}
