// Stands in for the Unity engine: the UI text and button, and the events a button invokes.
using UnityEngine.Events;

namespace UnityEngine.UI {

	public class Text : MonoBehaviour {
		public string text = "";
	}

	//a mouse release over the active button invokes onClick
	public class Button : MonoBehaviour {
		public UnityEvent onClick { get; set; } = new UnityEvent();
	}
}

namespace UnityEngine.Events {

	public delegate void UnityAction();

	public class UnityEvent {

		private UnityAction calls;

		public void AddListener(UnityAction call) {
			calls += call;
		}

		public void Invoke() {
			calls?.Invoke();
		}
	}
}
