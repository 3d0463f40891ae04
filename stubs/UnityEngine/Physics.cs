// Stands in for the Unity engine: the orthographic main camera, box colliders and ray casts.
using System;

namespace UnityEngine {

	/// <summary>
	/// Orthographic and looking along z: a screen point is the world point in x and y, and its z is the
	/// distance from the camera.
	/// </summary>
	public class Camera : Component {

		//the active camera tagged MainCamera
		public static Camera main {
			get { return Array.Find(FindObjectsOfType<Camera>(), c => c.gameObject.CompareTag("MainCamera")); }
		}

		public Ray ScreenPointToRay(Vector3 position) {
			return new Ray(new Vector3(position.x, position.y, transform.position.z), Vector3.forward);
		}

		public Vector3 WorldToScreenPoint(Vector3 position) {
			return new Vector3(position.x, position.y, position.z - transform.position.z);
		}

		public Vector3 ScreenToWorldPoint(Vector3 position) {
			return new Vector3(position.x, position.y, position.z + transform.position.z);
		}
	}

	public struct Ray {

		public Vector3 origin;
		public Vector3 direction;

		public Ray(Vector3 origin, Vector3 direction) {
			this.origin = origin;
			this.direction = direction;
		}
	}

	public struct RaycastHit {
		public Collider collider { get; internal set; }
	}

	public class Collider : Component {
	}

	public class BoxCollider : Collider {
		public Vector3 size = Vector3.one;
	}

	public static class Physics {

		/// <summary>
		/// Hits the nearest active box that holds the ray. Rays here run along the camera's forward
		/// axis, so a box holds one that passes inside it in x and y and does not lie behind its origin.
		/// </summary>
		public static bool Raycast(Ray ray, out RaycastHit hitInfo) {
			hitInfo = new RaycastHit();
			float nearest = float.MaxValue;
			foreach (BoxCollider box in Object.FindObjectsOfType<BoxCollider>()) {
				Vector3 center = box.transform.position;
				Vector3 half = box.size * 0.5f;
				if (Mathf.Abs(ray.origin.x - center.x) <= half.x && Mathf.Abs(ray.origin.y - center.y) <= half.y
					&& center.z + half.z >= ray.origin.z && center.z - half.z < nearest) {
					nearest = center.z - half.z;
					hitInfo.collider = box;
				}
			}
			return hitInfo.collider != null;
		}
	}
}
