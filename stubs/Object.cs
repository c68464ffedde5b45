// Stand-in of the Unity engine (not the engine): objects, components, the transform tree, Instantiate and Destroy.
using System;
using System.Collections.Generic;
using System.Reflection;
using System.Runtime.CompilerServices;

namespace UnityEngine
{
	public class Object
	{
		internal bool destroyed;
		string objectName;

		public virtual string name { get { return objectName; } set { objectName = value; } }

		public static bool operator ==(Object a_left, Object a_right)
		{
			bool leftNull = (object)a_left == null || a_left.destroyed;
			bool rightNull = (object)a_right == null || a_right.destroyed;
			if (leftNull || rightNull)
				return leftNull && rightNull;
			return ReferenceEquals(a_left, a_right);
		}

		public static bool operator !=(Object a_left, Object a_right) { return !(a_left == a_right); }

		public static implicit operator bool(Object a_object) { return a_object != null; }

		public static void Destroy(Object a_object) { Engine.Destroy(a_object); }

		/// <summary>
		/// The first component of that type on an active object of the loaded scenes, or null.
		/// </summary>
		public static T FindObjectOfType<T>() where T : Component
		{
			return (T)Engine.ActiveComponents().Find(c => c is T);
		}

		public static void DontDestroyOnLoad(Object a_object)
		{
			GameObject go = a_object as GameObject ?? ((Component)a_object).gameObject;
			go.transform.root.gameObject.keptOnLoad = true;
		}

		public static Object Instantiate(Object a_original, Vector3 a_position, Quaternion a_rotation)
		{
			Object copy = Instantiate(a_original);
			Transform transform = copy is GameObject ? ((GameObject)copy).transform : ((Component)copy).transform;
			transform.position = a_position;
			transform.localRotation = a_rotation;
			return copy;
		}

		/// <summary>
		/// Deep copy of the object's tree: every field is kept, and those that point into the tree
		/// (arrays too) point at the copies.
		/// </summary>
		public static Object Instantiate(Object a_original)
		{
			GameObject original = a_original as GameObject ?? ((Component)a_original).gameObject;
			Dictionary<object, object> copies = new Dictionary<object, object>();
			GameObject copy = CopyTree(original, null, copies);
			foreach (KeyValuePair<object, object> pair in copies)
			{
				if (pair.Key is Component && !(pair.Key is Transform))
					CopyFields((Component)pair.Key, (Component)pair.Value, copies);
			}
			copy.transform.localPosition = original.transform.position;
			Engine.Activate(copy);
			return (Object)copies[a_original];
		}

		static GameObject CopyTree(GameObject a_original, Transform a_parent, Dictionary<object, object> a_copies)
		{
			GameObject copy = new GameObject(a_original.name, a_parent);
			copy.activeSelf = a_original.activeSelf;
			a_copies[a_original] = copy;
			a_copies[a_original.transform] = copy.transform;
			copy.transform.localPosition = a_original.transform.localPosition;
			copy.transform.localRotation = a_original.transform.localRotation;
			copy.transform.localScale = a_original.transform.localScale;
			foreach (Component component in a_original.components)
			{
				if (component is Transform)
					continue;
				Component newComponent = (Component)RuntimeHelpers.GetUninitializedObject(component.GetType());
				copy.components.Add(newComponent);
				a_copies[component] = newComponent;
			}
			foreach (Transform child in a_original.transform.children)
				CopyTree(child.gameObject, copy.transform, a_copies);
			return copy;
		}

		static void CopyFields(Component a_from, Component a_to, Dictionary<object, object> a_copies)
		{
			for (Type type = a_from.GetType(); type != null; type = type.BaseType)
			{
				// Every instance field is copied here, private and non-serialized ones too, and a
				// dictionary is copied into a new one of the same type; Unity copies only
				// serialized fields, so in Unity a clone's other fields keep what the component's
				// own initialisers give them.
				foreach (FieldInfo field in type.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
				{
					object value = field.GetValue(a_from);
					object mapped;
					if (value != null && a_copies.TryGetValue(value, out mapped))
					{
						value = mapped;
					}
					else if (value is Array)
					{
						Array array = (Array)((Array)value).Clone();
						int[] index = new int[array.Rank];
						for (int i = 0; i < array.Length; i++)
						{
							for (int dimension = array.Rank - 1, rest = i; dimension >= 0; rest /= array.GetLength(dimension), dimension--)
								index[dimension] = rest % array.GetLength(dimension);
							object element = array.GetValue(index);
							if (element != null && a_copies.TryGetValue(element, out mapped))
								array.SetValue(mapped, index);
						}
						value = array;
					}
					else if (value is System.Collections.IDictionary)
					{
						value = Activator.CreateInstance(value.GetType(), value);
					}
					field.SetValue(a_to, value);
				}
			}
			a_to.awoken = false;
			a_to.started = false;
			a_to.onEnableCalled = false;
		}
	}

	public class GameObject : Object
	{
		internal readonly List<Component> components = new List<Component>();
		internal bool keptOnLoad;
		internal bool isPrefab;

		public GameObject(string a_name) : this(a_name, null) { }

		internal GameObject(string a_name, Transform a_parent)
		{
			name = a_name;
			activeSelf = true;
			Transform transform = new Transform();
			transform.gameObject = this;
			components.Add(transform);
			if (a_parent == null)
				Engine.roots.Add(this);
			else
				transform.SetParent(a_parent, false);
		}

		public Transform transform { get { return (Transform)components[0]; } }

		public bool activeSelf { get; internal set; }

		public bool activeInHierarchy
		{
			get
			{
				Transform parent = transform.parent;
				return activeSelf && !destroyed && (parent == null ? !isPrefab : parent.gameObject.activeInHierarchy);
			}
		}

		public void SetActive(bool a_value)
		{
			if (activeSelf == a_value)
				return;
			bool wasActive = activeInHierarchy;
			activeSelf = a_value;
			if (!wasActive && activeInHierarchy)
				Engine.Activate(this);
			else if (wasActive && !activeInHierarchy)
				Engine.Deactivate(this);
		}

		public T AddComponent<T>() where T : Component
		{
			T component = (T)Activator.CreateInstance(typeof(T), true);
			component.gameObject = this;
			components.Add(component);
			if (activeInHierarchy)
				Engine.Wake(component);
			return component;
		}

		public Component GetComponent(Type a_type)
		{
			foreach (Component component in components)
			{
				if (a_type.IsInstanceOfType(component))
					return component;
			}
			return null;
		}

		public T GetComponent<T>() { return (T)(object)GetComponent(typeof(T)); }

		public Component GetComponent(string a_typeName)
		{
			foreach (Component component in components)
			{
				if (component.GetType().Name == a_typeName)
					return component;
			}
			return null;
		}

		public Component[] GetComponents(Type a_type)
		{
			return components.FindAll(c => a_type.IsInstanceOfType(c)).ToArray();
		}

		/// <summary>
		/// This object first, then its children depth first.
		/// </summary>
		public T GetComponentInChildren<T>()
		{
			T found = GetComponent<T>();
			// Inactive children are searched too; Unity's GetComponentInChildren skips components
			// on inactive objects unless asked to include them.
			for (int i = 0; i < transform.childCount && found == null; i++)
				found = transform.GetChild(i).gameObject.GetComponentInChildren<T>();
			return found;
		}

		public static GameObject Find(string a_name)
		{
			foreach (GameObject root in Engine.roots)
			{
				GameObject found = Engine.FindActive(root, a_name);
				if (found != null)
					return found;
			}
			return null;
		}
	}

	public class Component : Object
	{
		internal bool awoken;
		internal bool started;
		internal bool onEnableCalled;

		public GameObject gameObject { get; internal set; }

		public Transform transform { get { return gameObject.transform; } }

		public override string name { get { return gameObject.name; } set { gameObject.name = value; } }

		public T GetComponent<T>() { return gameObject.GetComponent<T>(); }

		public Component GetComponent(Type a_type) { return gameObject.GetComponent(a_type); }

		public T GetComponentInChildren<T>() { return gameObject.GetComponentInChildren<T>(); }
	}

	public class Behaviour : Component
	{
		bool isEnabled = true;

		public bool enabled
		{
			get { return isEnabled; }
			set
			{
				isEnabled = value;
				if (gameObject != null && gameObject.activeInHierarchy)
					Engine.Wake(this);
			}
		}
	}

	public class MonoBehaviour : Behaviour
	{
		public void Invoke(string a_methodName, float a_delay)
		{
			Engine.Schedule(this, a_methodName, a_delay);
		}
	}

	public class Transform : Component
	{
		internal readonly List<Transform> children = new List<Transform>();
		Transform parentTransform;

		public Vector3 localPosition { get; set; }
		public Quaternion localRotation { get; set; } = Quaternion.identity;
		public Vector3 localScale { get; set; } = new Vector3(1, 1, 1);

		public Quaternion rotation
		{
			get { return parentTransform == null ? localRotation : parentTransform.rotation * localRotation; }
		}

		public Vector3 position
		{
			// World position is only the sum of the local positions up the tree; Unity also
			// applies each parent's rotation and scale, so under a rotated or scaled parent Unity
			// places the object elsewhere. The setter is the matching subtraction.
			get { return parentTransform == null ? localPosition : parentTransform.position + localPosition; }
			set { localPosition = parentTransform == null ? value : value - parentTransform.position; }
		}

		internal Vector3 lossyScale
		{
			get
			{
				Vector3 scale = parentTransform == null ? new Vector3(1, 1, 1) : parentTransform.lossyScale;
				return new Vector3(scale.x * localScale.x, scale.y * localScale.y, scale.z * localScale.z);
			}
		}

		internal Transform root { get { return parentTransform == null ? this : parentTransform.root; } }

		public Transform parent { get { return parentTransform; } set { SetParent(value); } }

		public void SetParent(Transform a_parent) { SetParent(a_parent, true); }

		public void SetParent(Transform a_parent, bool a_worldPositionStays)
		{
			Vector3 worldPosition = position;
			if ((object)parentTransform != null)
				parentTransform.children.Remove(this);
			else
				Engine.roots.Remove(gameObject);
			parentTransform = a_parent;
			if ((object)a_parent != null)
				a_parent.children.Add(this);
			else if (!gameObject.destroyed)
				Engine.roots.Add(gameObject);
			if (a_worldPositionStays)
				position = worldPosition;
		}

		public int childCount { get { return children.Count; } }

		public Transform GetChild(int a_index) { return children[a_index]; }

		public int GetSiblingIndex()
		{
			return parentTransform == null ? Engine.roots.IndexOf(gameObject) : parentTransform.children.IndexOf(this);
		}

		public void SetSiblingIndex(int a_index)
		{
			// A root object keeps its place in this stub, while Unity's SetSiblingIndex also
			// reorders root objects within their scene.
			if (parentTransform == null)
				return;
			parentTransform.children.Remove(this);
			parentTransform.children.Insert(Mathf.Clamp(a_index, 0, parentTransform.children.Count), this);
		}

		public Transform FindChild(string a_name)
		{
			return children.Find(c => c.name == a_name);
		}

		public bool IsChildOf(Transform a_parent)
		{
			for (Transform t = this; t != null; t = t.parentTransform)
			{
				if (t == a_parent)
					return true;
			}
			return false;
		}
	}

	public class ScriptableObject : Object { }

	public class PropertyAttribute : Attribute { }

	[AttributeUsage(AttributeTargets.Field)]
	public class SerializeField : Attribute { }

	[AttributeUsage(AttributeTargets.Field)]
	public class HideInInspector : Attribute { }
}
