// Stand-in for the game engine's object model (UnityEngine): objects, components and their
// hierarchy, with only the members that the game calls. The console player builds the scene.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	public class Object
	{
	}

	public class Component : Object
	{
		public GameObject gameObject;

		public Transform transform
		{
			get { return gameObject.transform; }
		}

		public T GetComponent<T>() where T : Component, new()
		{
			return gameObject.GetComponent<T>();
		}
	}

	public class Behaviour : Component
	{
		public bool enabled = true;
	}

	public class MonoBehaviour : Behaviour
	{
	}

	public class BoxCollider : Behaviour
	{
		public Vector3 size;
	}

	/// <summary>
	/// Position and place in the hierarchy; enumerating it yields the direct children in order.
	/// </summary>
	public class Transform : Component, IEnumerable
	{
		public Vector3 localPosition;
		private Transform parentTransform;
		private readonly List<Transform> children = new List<Transform>();

		public Transform parent
		{
			get { return parentTransform; }
			set
			{
				if (parentTransform != null) parentTransform.children.Remove(this);
				parentTransform = value;
				if (value != null) value.children.Add(this);
			}
		}

		/// <summary>
		/// Follows a path of child names ("Result_Clear/ButtonOk"); inactive children count too.
		/// </summary>
		public Transform Find(string path)
		{
			Transform found = this;
			foreach (var name in path.Split('/'))
			{
				found = found.children.Find(child => child.gameObject.name == name);
				if (found == null) return null;
			}
			return found;
		}

		public IEnumerator GetEnumerator()
		{
			return children.GetEnumerator();
		}
	}

	public class GameObject : Object
	{
		/// <summary>
		/// Every object made, in the order made; the player lays the hierarchy out in this order.
		/// </summary>
		public static readonly List<GameObject> scene = new List<GameObject>();

		public string name;
		public Transform transform;
		private bool active = true;
		private readonly List<Component> components = new List<Component>();

		public GameObject(string name)
		{
			this.name = name;
			transform = AddComponent<Transform>();
			scene.Add(this);
		}

		public bool activeSelf
		{
			get { return active; }
		}

		public bool activeInHierarchy
		{
			get { return active && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); }
		}

		public void SetActive(bool value)
		{
			active = value;
		}

		/// <summary>
		/// The component of that type, added the first time it is asked for.
		/// </summary>
		public T GetComponent<T>() where T : Component, new()
		{
			T component;
			return TryGetComponent(out component) ? component : AddComponent<T>();
		}

		public bool TryGetComponent<T>(out T component) where T : Component
		{
			component = components.OfType<T>().FirstOrDefault();
			return component != null;
		}

		public T AddComponent<T>() where T : Component, new()
		{
			var component = new T();
			component.gameObject = this;
			components.Add(component);
			return component;
		}

		/// <summary>
		/// Calls the method of that name, private ones too, on every component that has one.
		/// </summary>
		public void SendMessage(string methodName)
		{
			foreach (var component in components.ToArray())
			{
				var method = component.GetType().GetMethod(methodName, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, Type.EmptyTypes);
				if (method != null) method.Invoke(component, null);
			}
		}

		/// <summary>
		/// The first active object of that name.
		/// </summary>
		public static GameObject Find(string name)
		{
			return scene.Find(go => go.name == name && go.activeInHierarchy);
		}
	}
}
