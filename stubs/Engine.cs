// Stand-in of the Unity engine (not the engine): the frame loop, messages, input, scenes, time, the application and the log.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Reflection;
using UnityEngine.EventSystems;

namespace UnityEngine
{
	/// <summary>
	/// The engine's part, for the host alone: scenes, frames, mouse and keys, and what is shown.
	/// </summary>
	public static class Engine
	{
		public const float FRAME_DURATION = 1f / 30f;

		public static Action<string> output = Console.WriteLine;
		public static bool quitRequested { get; internal set; }
		public static string sceneName { get; private set; }

		internal static readonly List<GameObject> roots = new List<GameObject>();
		static readonly Dictionary<string, Action> scenes = new Dictionary<string, Action>();
		static readonly List<Action> scheduled = new List<Action>();
		static readonly List<float> scheduledTimes = new List<float>();
		static readonly List<Object> toDestroy = new List<Object>();
		static readonly Dictionary<AudioSource, string> sounds = new Dictionary<AudioSource, string>();
		static readonly Dictionary<KeyValuePair<Type, string>, MethodInfo> methods = new Dictionary<KeyValuePair<Type, string>, MethodInfo>();
		static string sceneToLoad;
		static bool isBuilding;
		static bool isMouseHeld;
		static bool isMousePressed;
		static bool isMouseReleased;
		static GameObject mouseTarget;

		public static void RegisterScene(string a_name, Action a_builder) { scenes[a_name] = a_builder; }

		/// <summary>
		/// Objects not kept by DontDestroyOnLoad go, then the scene's builder makes its objects,
		/// which wake once all are made, and start.
		/// </summary>
		public static void LoadScene(string a_name)
		{
			foreach (GameObject root in roots.ToArray())
			{
				if (!root.keptOnLoad)
				{
					Deactivate(root);
					MarkDestroyed(root);
					roots.Remove(root);
				}
			}
			sceneName = a_name;
			output("scene: " + a_name);
			isBuilding = true;
			try
			{
				scenes[a_name]();
			}
			finally
			{
				isBuilding = false;
			}
			foreach (GameObject root in roots.ToArray())
				Activate(root);
			StartNew();
		}

		/// <summary>
		/// A prefab: an object outside the scene, never woken nor shown, that Instantiate copies.
		/// </summary>
		public static GameObject MakePrefab(GameObject a_object)
		{
			roots.Remove(a_object);
			a_object.isPrefab = true;
			return a_object;
		}

		public static void MouseDown(float a_x, float a_y)
		{
			Input.mousePosition = new Vector3(a_x, a_y);
			isMouseHeld = true;
			isMousePressed = true;
			Step();
		}

		public static void MouseDrag(float a_x, float a_y)
		{
			Input.mousePosition = new Vector3(a_x, a_y);
			Step();
		}

		public static void MouseUp(float a_x, float a_y)
		{
			Input.mousePosition = new Vector3(a_x, a_y);
			isMouseReleased = true;
			Step();
		}

		public static void KeyDown(KeyCode a_key)
		{
			Input.keysDown.Add(a_key);
			Step();
			Input.keysDown.Clear();
		}

		/// <summary>
		/// The UI element named a_name is clicked: a Button fires, a Toggle flips.
		/// </summary>
		public static bool Press(string a_name)
		{
			GameObject target = GameObject.Find(a_name);
			if (target == null || (target.GetComponent<UI.Button>() == null && target.GetComponent<UI.Toggle>() == null))
				return false;
			if (EventSystem.current != null)
			{
				EventSystem.current.currentSelectedGameObject = target;
				EventSystem.current.isPointerOverUI = true;
			}
			if (target.GetComponent<UI.Button>() != null)
				target.GetComponent<UI.Button>().onClick.Invoke();
			else
				target.GetComponent<UI.Toggle>().isOn = !target.GetComponent<UI.Toggle>().isOn;
			Step();
			return true;
		}

		public static void Wait(float a_seconds)
		{
			for (int i = 0; i < Math.Round(a_seconds / FRAME_DURATION); i++)
				Step();
		}

		/// <summary>
		/// One frame: Start, the mouse, FixedUpdate, Update, what is due, then what was destroyed
		/// goes and a scene asked for loads.
		/// </summary>
		public static void Step()
		{
			Time.deltaTime = FRAME_DURATION * Time.timeScale;
			Time.time += Time.deltaTime;
			StartNew();
			DispatchMouse();
			foreach (string message in new[] { "FixedUpdate", "Update" })
			{
				foreach (Component component in ActiveComponents())
				{
					if (component.started && ((Behaviour)component).enabled && component.gameObject.activeInHierarchy)
						Call(component, message);
				}
			}
			for (int i = 0; i < scheduled.Count; i++)
			{
				if (scheduledTimes[i] <= Time.time)
				{
					Action due = scheduled[i];
					scheduled.RemoveAt(i);
					scheduledTimes.RemoveAt(i);
					i--;
					due();
				}
			}
			foreach (Object destroyed in toDestroy.ToArray())
			{
				GameObject go = destroyed as GameObject;
				if (go != null)
				{
					Deactivate(go);
					go.transform.SetParent(null, false);
					roots.Remove(go);
					MarkDestroyed(go);
				}
				else if (destroyed is Component)
				{
					destroyed.destroyed = true;
					((Component)destroyed).gameObject.components.Remove((Component)destroyed);
				}
			}
			toDestroy.Clear();
			foreach (KeyValuePair<AudioSource, string> sound in sounds)
				output("sound: " + sound.Value);
			sounds.Clear();
			if (sceneToLoad != null)
			{
				string name = sceneToLoad;
				sceneToLoad = null;
				LoadScene(name);
			}
		}

		/// <summary>
		/// Start, for each behaviour that has not started yet.
		/// </summary>
		static void StartNew()
		{
			foreach (Component component in ActiveComponents())
			{
				if (component is Behaviour && ((Behaviour)component).enabled && component.awoken && !component.started && component.gameObject.activeInHierarchy)
				{
					component.started = true;
					Call(component, "Start");
				}
			}
		}

		/// <summary>
		/// A line for each active object that shows a sprite or a text: its path, position and what it shows.
		/// </summary>
		public static List<string> Show()
		{
			List<string> lines = new List<string>();
			foreach (GameObject root in roots.ToArray())
				List(root, "", lines);
			return lines;
		}

		static void List(GameObject a_object, string a_path, List<string> a_lines)
		{
			if (!a_object.activeInHierarchy)
				return;
			string path = a_path + a_object.name;
			string shown = null;
			foreach (Component component in a_object.components)
			{
				SpriteRenderer spriteRenderer = component as SpriteRenderer;
				UI.Image image = component as UI.Image;
				if (spriteRenderer != null && spriteRenderer.enabled && spriteRenderer.sprite != null)
					shown = spriteRenderer.sprite.name;
				else if (image != null && image.enabled && image.sprite != null)
					shown = image.sprite.name;
				else if (component is TextMesh || component is GUIText || component is UI.Text)
				{
					string text = (string)component.GetType().GetProperty("text").GetValue(component);
					if (!string.IsNullOrEmpty(text))
						shown = "\"" + text + "\"";
				}
			}
			if (shown != null)
				a_lines.Add(path + " " + a_object.transform.position + " " + shown);
			foreach (Transform child in a_object.transform.children.ToArray())
				List(child.gameObject, path + "/", a_lines);
		}

		internal static GameObject FindActive(GameObject a_object, string a_name)
		{
			if (!a_object.activeInHierarchy)
				return null;
			if (a_object.name == a_name)
				return a_object;
			foreach (Transform child in a_object.transform.children)
			{
				GameObject found = FindActive(child.gameObject, a_name);
				if (found != null)
					return found;
			}
			return null;
		}

		static void DispatchMouse()
		{
			if (isMousePressed)
			{
				isMousePressed = false;
				if (EventSystem.current != null)
					EventSystem.current.isPointerOverUI = false;
				mouseTarget = null;
				foreach (Component component in ActiveComponents())
				{
					BoxCollider2D collider = component as BoxCollider2D;
					if (collider != null && collider.enabled && collider.bounds.Contains(Input.mousePosition))
						mouseTarget = collider.gameObject;
				}
				SendMessage(mouseTarget, "OnMouseDown");
			}
			else if (isMouseReleased)
			{
				isMouseReleased = false;
				isMouseHeld = false;
				SendMessage(mouseTarget, "OnMouseUp");
				mouseTarget = null;
			}
			else if (isMouseHeld)
			{
				SendMessage(mouseTarget, "OnMouseDrag");
			}
		}

		/// <summary>
		/// Every component of active objects, depth first: a child comes after its parent.
		/// </summary>
		internal static List<Component> ActiveComponents()
		{
			List<Component> list = new List<Component>();
			foreach (GameObject root in roots.ToArray())
				Collect(root, list);
			return list;
		}

		static void Collect(GameObject a_object, List<Component> a_list)
		{
			if (!a_object.activeInHierarchy)
				return;
			a_list.AddRange(a_object.components);
			foreach (Transform child in a_object.transform.children.ToArray())
				Collect(child.gameObject, a_list);
		}

		static void SendMessage(GameObject a_object, string a_message)
		{
			if (a_object == null || !a_object.activeInHierarchy)
				return;
			foreach (Component component in a_object.components.ToArray())
				Call(component, a_message);
		}

		/// <summary>
		/// Calls the parameterless method of that name, private ones and those of base classes included.
		/// </summary>
		static void Call(Component a_component, string a_message)
		{
			KeyValuePair<Type, string> key = new KeyValuePair<Type, string>(a_component.GetType(), a_message);
			MethodInfo method;
			if (!methods.TryGetValue(key, out method))
			{
				for (Type type = key.Key; type != null && method == null; type = type.BaseType)
					method = type.GetMethod(a_message, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly, null, Type.EmptyTypes, null);
				methods[key] = method;
			}
			if (method != null)
			{
				try
				{
					method.Invoke(a_component, null);
				}
				catch (TargetInvocationException exception)
				{
					Debug.LogError(exception.InnerException);
				}
			}
		}

		internal static void Activate(GameObject a_object)
		{
			if (isBuilding || !a_object.activeInHierarchy)
				return;
			foreach (Component component in a_object.components.ToArray())
				Wake(component);
			foreach (Transform child in a_object.transform.children.ToArray())
				Activate(child.gameObject);
		}

		/// <summary>
		/// Brings a component of an active object up to date: Awake once, then OnEnable or OnDisable
		/// as its enabled flag says.
		/// </summary>
		internal static void Wake(Component a_component)
		{
			if (isBuilding)
				return;
			if (!a_component.awoken)
			{
				a_component.awoken = true;
				Call(a_component, "Awake");
			}
			bool enabled = !(a_component is Behaviour) || ((Behaviour)a_component).enabled;
			if (enabled != a_component.onEnableCalled)
			{
				a_component.onEnableCalled = enabled;
				Call(a_component, enabled ? "OnEnable" : "OnDisable");
			}
		}

		internal static void Deactivate(GameObject a_object)
		{
			foreach (Component component in a_object.components.ToArray())
			{
				if (component.onEnableCalled)
				{
					component.onEnableCalled = false;
					Call(component, "OnDisable");
				}
			}
			foreach (Transform child in a_object.transform.children.ToArray())
				Deactivate(child.gameObject);
		}

		static void MarkDestroyed(GameObject a_object)
		{
			a_object.destroyed = true;
			foreach (Component component in a_object.components)
				component.destroyed = true;
			foreach (Transform child in a_object.transform.children)
				MarkDestroyed(child.gameObject);
		}

		internal static void Destroy(Object a_object)
		{
			if ((object)a_object != null && !toDestroy.Contains(a_object))
				toDestroy.Add(a_object);
		}

		/// <summary>
		/// Runs after a_delay seconds of scaled time, if the behaviour is still there.
		/// </summary>
		internal static void Schedule(MonoBehaviour a_behaviour, string a_method, float a_delay)
		{
			scheduled.Add(() => { if (a_behaviour != null) Call(a_behaviour, a_method); });
			scheduledTimes.Add(Time.time + a_delay);
		}

		/// <summary>
		/// An animation event: the message goes to the object after a_delay, if it is still shown.
		/// </summary>
		internal static void ScheduleMessage(GameObject a_object, string a_message, float a_delay)
		{
			scheduled.Add(() => SendMessage(a_object, a_message));
			scheduledTimes.Add(Time.time + a_delay);
		}

		internal static void RequestLoad(string a_name) { sceneToLoad = a_name; }

		internal static void Played(AudioSource a_source, string a_clipName) { sounds[a_source] = a_clipName; }
	}

	public static class Time
	{
		public static float timeScale = 1;
		public static float deltaTime { get; internal set; }
		public static float time { get; internal set; }
	}

	public enum KeyCode
	{
		Escape,
	}

	public static class Input
	{
		internal static readonly HashSet<KeyCode> keysDown = new HashSet<KeyCode>();

		public static Vector3 mousePosition { get; internal set; }

		public static bool GetKeyDown(KeyCode a_key) { return keysDown.Contains(a_key); }
	}

	/// <summary>
	/// The camera shows the world at the screen's scale: a screen point is the world point.
	/// </summary>
	public class Camera : Behaviour
	{
		public static Camera main { get; } = new Camera();

		public Vector3 ScreenToWorldPoint(Vector3 a_position) { return a_position; }
	}

	public enum SystemLanguage
	{
		English,
		French,
		German,
		Italian,
		Spanish,
		Thai,
		Unknown,
	}

	public static class Application
	{
		public static SystemLanguage systemLanguage
		{
			get
			{
				SystemLanguage language;
				return Enum.TryParse(CultureInfo.CurrentUICulture.EnglishName.Split(' ')[0], out language) ? language : SystemLanguage.Unknown;
			}
		}

		public static void LoadLevel(string a_name) { Engine.RequestLoad(a_name); }

		public static void Quit() { Engine.quitRequested = true; }
	}

	public static class Debug
	{
		public static void Log(object a_message) { Console.Error.WriteLine(a_message); }

		public static void LogError(object a_message) { Console.Error.WriteLine("Error: " + a_message); }
	}
}
