// Stands in for the Unity engine: the frame, the mouse, time, the log and the Resources folders.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using UnityEngine.UI;

namespace UnityEngine {

	/// <summary>
	/// The engine's own loop, which the start steps one frame at a time; not part of Unity's API.
	/// </summary>
	internal static class Engine {

		//every object in the scene, prefabs included
		internal static readonly List<GameObject> objects = new List<GameObject>();
		//coroutines and the frame each resumes in
		private static readonly List<(MonoBehaviour owner, IEnumerator routine, int frame)> waiting = new List<(MonoBehaviour, IEnumerator, int)>();
		private static int frame;

		//empties the scene before the start builds one
		internal static void NewScene() {
			objects.Clear();
			waiting.Clear();
		}

		/// <summary>
		/// One frame of Time.deltaTime: the event system, then Awake, Start, Update, coroutines,
		/// LateUpdate and OnGUI on the behaviours active in the hierarchy.
		/// </summary>
		internal static void Step() {
			frame++;
			Input.NextFrame();
			if (Input.GetMouseButtonUp(0)) {
				foreach (Button button in Object.FindObjectsOfType<Button>()) {
					if (button.transform is RectTransform rect && Holds(rect, Input.mousePosition)) {
						Call(button.onClick.Invoke);
					}
				}
			}
			MonoBehaviour[] scripts = Object.FindObjectsOfType<MonoBehaviour>();
			foreach (MonoBehaviour script in scripts) {
				if (!script.awoken) {
					script.awoken = true;
					Send(script, "Awake");
				}
			}
			foreach (MonoBehaviour script in scripts) {
				if (!script.started) {
					script.started = true;
					Send(script, "Start");
				}
			}
			Array.ForEach(scripts, s => Send(s, "Update"));
			var due = waiting.FindAll(w => w.frame <= frame);
			waiting.RemoveAll(w => w.frame <= frame);
			foreach (var wait in due) {
				if (wait.owner != null && wait.owner.gameObject.activeInHierarchy) {
					Run(wait.owner, wait.routine);
				}
			}
			Array.ForEach(scripts, s => Send(s, "LateUpdate"));
			Array.ForEach(scripts, s => Send(s, "OnGUI"));
		}

		private static bool Holds(RectTransform rect, Vector3 point) {
			Vector3 center = rect.position;
			return Mathf.Abs(point.x - center.x) <= rect.sizeDelta.x / 2 && Mathf.Abs(point.y - center.y) <= rect.sizeDelta.y / 2;
		}

		//calls the message by name, as Unity finds it, unless the script has left the active scene since
		private static void Send(MonoBehaviour script, string message) {
			if (script == null || !script.gameObject.activeInHierarchy) {
				return;
			}
			MethodInfo method = script.GetType().GetMethod(message, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, Type.EmptyTypes, null);
			if (method != null) {
				Call(() => method.Invoke(script, null));
			}
		}

		//runs the coroutine to its next yield; it waits a frame, or as long as a WaitForSecondsRealtime says
		internal static void Run(MonoBehaviour owner, IEnumerator routine) {
			bool more = false;
			Call(() => more = routine.MoveNext());
			if (more) {
				int frames = routine.Current is WaitForSecondsRealtime wait ? (int)Math.Ceiling(wait.waitTime / Time.deltaTime) : 1;
				waiting.Add((owner, routine, frame + frames));
			}
		}

		//an exception from a script is logged and the frame goes on
		private static void Call(Action action) {
			try {
				action();
			} catch (TargetInvocationException e) {
				Debug.LogException(e.InnerException);
			} catch (Exception e) {
				Debug.LogException(e);
			}
		}
	}

	public static class Input {

		private static bool pressed;
		private static bool held;
		private static bool down;
		private static bool up;

		public static Vector3 mousePosition { get; private set; }

		//the start moves the mouse and presses or releases its left button for the next frame
		internal static void SetMouse(Vector3 position, bool press) {
			mousePosition = position;
			pressed = press;
		}

		//down and up are each true in one frame only
		internal static void NextFrame() {
			down = pressed && !held;
			up = !pressed && held;
			held = pressed;
		}

		public static bool GetMouseButtonDown(int button) {
			return button == 0 && down;
		}

		public static bool GetMouseButton(int button) {
			return button == 0 && held;
		}

		public static bool GetMouseButtonUp(int button) {
			return button == 0 && up;
		}
	}

	public static class Time {
		//the start steps the frames at a fixed 1/60 s
		public static float deltaTime {
			get { return 1f / 60f; }
		}
	}

	public static class Debug {

		public static void Log(object message) {
			Console.Error.WriteLine(message);
		}

		public static void LogException(Exception exception) {
			Console.Error.WriteLine(exception);
		}

		//draws nothing: there is no scene view
		public static void DrawRay(Vector3 start, Vector3 dir, Color color) {
		}
	}

	public static class Resources {

		//what the start registers stands in for the Resources folders
		internal static readonly Dictionary<string, Object> assets = new Dictionary<string, Object>();

		public static Object Load(string path) {
			assets.TryGetValue(path, out Object asset);
			return asset;
		}
	}

	public class WaitForSecondsRealtime {

		public float waitTime { get; set; }

		public WaitForSecondsRealtime(float time) {
			waitTime = time;
		}
	}
}
