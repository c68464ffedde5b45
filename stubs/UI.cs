// Stand-in of the Unity engine (not the engine): UI text, image, button, toggle and canvas, their events, and the event system.
using System;
using System.Collections.Generic;

namespace UnityEngine.Events
{
	public class UnityEvent
	{
		readonly List<Action> listeners = new List<Action>();

		public void AddListener(Action a_listener) { listeners.Add(a_listener); }

		public void Invoke() { listeners.ForEach(l => l()); }
	}

	public class UnityEvent<T>
	{
		readonly List<Action<T>> listeners = new List<Action<T>>();

		public void AddListener(Action<T> a_listener) { listeners.Add(a_listener); }

		public void Invoke(T a_value) { listeners.ForEach(l => l(a_value)); }
	}
}

namespace UnityEngine.UI
{
	public class Text : MonoBehaviour
	{
		public string text { get; set; }

		/// <summary>
		/// Nothing is drawn here: a changed text shows at the next listing.
		/// </summary>
		public void SetMaterialDirty() { }
	}

	public class Image : MonoBehaviour
	{
		public Sprite sprite { get; set; }
	}

	public class Button : MonoBehaviour
	{
		public Events.UnityEvent onClick = new Events.UnityEvent();
	}

	public class Toggle : MonoBehaviour
	{
		bool value;

		public Events.UnityEvent<bool> onValueChanged = new Events.UnityEvent<bool>();

		/// <summary>
		/// A change calls the listeners.
		/// </summary>
		public bool isOn
		{
			get { return value; }
			set
			{
				if (this.value != value)
				{
					this.value = value;
					onValueChanged.Invoke(value);
				}
			}
		}
	}
}

namespace UnityEngine
{
	public class Canvas : Behaviour { }
}

namespace UnityEngine.EventSystems
{
	/// <summary>
	/// The pointer is over the UI from a UI element's press until the next mouse down in the world.
	/// </summary>
	public class EventSystem : MonoBehaviour
	{
		internal bool isPointerOverUI;

		public static EventSystem current { get; private set; }

		public GameObject currentSelectedGameObject { get; internal set; }

		void OnEnable() { current = this; }

		public bool IsPointerOverGameObject() { return isPointerOverUI; }
	}
}
