// Stands in for the Unity engine: vectors, colours and the random numbers.
using System;

namespace UnityEngine {

	public struct Vector2 {

		public float x;
		public float y;

		public Vector2(float x, float y) {
			this.x = x;
			this.y = y;
		}

		public static Vector2 one {
			get { return new Vector2(1f, 1f); }
		}

		public static implicit operator Vector3(Vector2 v) {
			return new Vector3(v.x, v.y);
		}
	}

	public struct Vector3 {

		public float x;
		public float y;
		public float z;

		//z is 0 when left out
		public Vector3(float x, float y, float z = 0f) {
			this.x = x;
			this.y = y;
			this.z = z;
		}

		public static Vector3 zero {
			get { return new Vector3(0f, 0f, 0f); }
		}

		public static Vector3 one {
			get { return new Vector3(1f, 1f, 1f); }
		}

		public static Vector3 forward {
			get { return new Vector3(0f, 0f, 1f); }
		}

		public static Vector3 operator +(Vector3 a, Vector3 b) {
			return new Vector3(a.x + b.x, a.y + b.y, a.z + b.z);
		}

		public static Vector3 operator -(Vector3 a, Vector3 b) {
			return new Vector3(a.x - b.x, a.y - b.y, a.z - b.z);
		}

		public static Vector3 operator *(Vector3 a, float d) {
			return new Vector3(a.x * d, a.y * d, a.z * d);
		}

		/// <summary>
		/// Moves current toward target by at most maxDistanceDelta, never past it.
		/// </summary>
		public static Vector3 MoveTowards(Vector3 current, Vector3 target, float maxDistanceDelta) {
			Vector3 toTarget = target - current;
			float distance = (float)Math.Sqrt(toTarget.x * toTarget.x + toTarget.y * toTarget.y + toTarget.z * toTarget.z);
			if (distance <= maxDistanceDelta || distance == 0f) {
				return target;
			}
			return current + toTarget * (maxDistanceDelta / distance);
		}
	}

	public static class Mathf {
		public static float Abs(float f) {
			return Math.Abs(f);
		}
	}

	public struct Color {

		public float r;
		public float g;
		public float b;
		public float a;

		public Color(float r, float g, float b, float a) {
			this.r = r;
			this.g = g;
			this.b = b;
			this.a = a;
		}

		public static Color green {
			get { return new Color(0f, 1f, 0f, 1f); }
		}
	}

	public static class Random {

		private static System.Random generator = new System.Random();

		/// <summary>
		/// Reseeds a System.Random, so a seed gives other numbers here than the same seed gives in
		/// Unity, whose generator is a different one.
		/// </summary>
		public static void InitState(int seed) {
			generator = new System.Random(seed);
		}

		//max is left out
		public static int Range(int minInclusive, int maxExclusive) {
			return generator.Next(minInclusive, maxExclusive);
		}
	}
}
