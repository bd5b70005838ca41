// Stand-in for Unity's UI (UnityEngine.UI, UnityEngine.Events) and UI Extensions' HorizontalScrollSnap
// (UnityEngine.UI.Extensions): plain stand-ins without a renderer, not the products. Texts, images and buttons
// keep what a player would see; the host presses buttons and swipes the scroll view.
using System;
using System.Collections.Generic;
using UnityEngine.Events;

namespace UnityEngine.Events {
	public class UnityEvent {
		List<Action> calls = new List<Action>();

		public void AddListener(Action call) { calls.Add(call); }
		public void Invoke() { calls.ForEach(c => c()); }
	}

	public class UnityEvent<T0> {
		List<Action<T0>> calls = new List<Action<T0>>();

		public void AddListener(Action<T0> call) { calls.Add(call); }
		public void Invoke(T0 arg) { calls.ForEach(c => c(arg)); }
	}
}

namespace UnityEngine.UI {
	public class Text : Component {
		public string text = "";
	}

	public class Image : Component {
		public Sprite sprite;
	}

	public class Button : Component {
		public bool interactable = true;
		public UnityEvent onClick = new UnityEvent();
	}

	public class ScrollRect : Component {
		public Transform content;
		public UnityEvent<Vector2> onValueChanged = new UnityEvent<Vector2>();
		float position;

		/// Raises onValueChanged with the normalized position when it moves.
		public float horizontalNormalizedPosition {
			get { return position; }
			set {
				if (value == position) return;
				position = value;
				onValueChanged.Invoke(new Vector2(value, 0));
			}
		}
	}

	public class VerticalLayoutGroup : Component { }
	public class ContentSizeFitter : Component { }
	public class ToggleGroup : Component { }
}

namespace UnityEngine.UI.Extensions {
	/// A small working replacement: each child of the scroll view's content is one page.
	public class HorizontalScrollSnap : Component {
		ScrollRect scroll { get { return GetComponent<ScrollRect>(); } }

		public int CurrentPage { get { return (int)Math.Round(scroll.horizontalNormalizedPosition * (scroll.content.childCount - 1)); } }

		public void GoToScreen(int screenIndex) {
			scroll.horizontalNormalizedPosition = screenIndex / (float)(scroll.content.childCount - 1);
		}
	}
}
