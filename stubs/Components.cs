// Stand-in of the Unity engine (not the engine): renderers, the 2D box collider, the animator (clip events given by the host), audio and text meshes.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public class Renderer : Component
	{
		public bool enabled = true;
		public int sortingOrder;
		public string sortingLayerName = "Default";
	}

	public class SpriteRenderer : Renderer
	{
		public Sprite sprite { get; set; }

		/// <summary>
		/// The sprite's size at the object's scale, around its position; an empty box at the world origin where nothing is drawn.
		/// </summary>
		public Bounds bounds
		{
			get
			{
				if (!enabled || sprite == null || !gameObject.activeInHierarchy)
					return new Bounds(Vector3.zero, Vector3.zero);
				Vector3 scale = transform.lossyScale;
				return new Bounds(transform.position, new Vector3(sprite.size.x * scale.x, sprite.size.y * scale.y));
			}
		}
	}

	public class MeshRenderer : Renderer
	{
		public Material material { get; set; } = new Material();
	}

	public class BoxCollider2D : Behaviour
	{
		public Vector2 size { get; set; }
		public Vector2 center { get; set; }

		public Bounds bounds
		{
			get
			{
				Vector3 scale = transform.lossyScale;
				Vector3 middle = transform.position + new Vector3(center.x * scale.x, center.y * scale.y);
				return new Bounds(middle, new Vector3(size.x * scale.x, size.y * scale.y));
			}
		}
	}

	/// <summary>
	/// Keeps its parameters; its clips are stood in for by events: a trigger or a state name
	/// that sends a message to the object after a delay.
	/// </summary>
	public class Animator : Behaviour
	{
		readonly Dictionary<string, object> parameters = new Dictionary<string, object>();
		readonly Dictionary<string, KeyValuePair<string, float>> events = new Dictionary<string, KeyValuePair<string, float>>();

		/// <summary>
		/// For the host: when a_trigger is set or a_trigger is played (Enable: when the animator is
		/// enabled), a_message goes to the object a_delay seconds later.
		/// </summary>
		public Animator AddEvent(string a_trigger, string a_message, float a_delay)
		{
			events[a_trigger] = new KeyValuePair<string, float>(a_message, a_delay);
			return this;
		}

		void OnEnable() { Play("Enable"); }

		public void SetTrigger(string a_name)
		{
			parameters[a_name] = true;
			Play(a_name);
		}

		public void ResetTrigger(string a_name) { parameters.Remove(a_name); }

		public void SetBool(string a_name, bool a_value) { parameters[a_name] = a_value; }

		public void SetInteger(string a_name, int a_value) { parameters[a_name] = a_value; }

		public void Play(string a_stateName)
		{
			KeyValuePair<string, float> clipEvent;
			if (events.TryGetValue(a_stateName, out clipEvent))
			{
				parameters.Remove(a_stateName);
				Engine.ScheduleMessage(gameObject, clipEvent.Key, clipEvent.Value);
			}
		}
	}

	public class AudioSource : Behaviour
	{
		float startTime;
		bool playing;

		public AudioClip clip { get; set; }
		public bool loop { get; set; }

		public bool isPlaying
		{
			get { return playing && clip != null && (loop || Time.time - startTime < clip.length); }
		}

		public void Play()
		{
			if (clip == null)
				return;
			playing = true;
			startTime = Time.time;
			Engine.Played(this, clip.name);
		}

		public void Stop() { playing = false; }
	}

	public class TextMesh : Component
	{
		public string text { get; set; }
	}

	public class GUIText : Behaviour
	{
		public string text { get; set; }
	}
}
