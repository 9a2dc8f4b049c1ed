// Stand-in for the Unity engine (UnityEngine): an object in the scene holding a Transform and components.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public sealed class GameObject : Object
	{
		internal List<Component> _components = new List<Component>();
		internal bool _activeSelf = true;
		internal bool _isPrefab;
		internal bool _dontDestroyOnLoad;
		private Transform _transform;

		public string tag { get; set; }

		public GameObject(string pName)
		{
			name = pName;
			tag = "Untagged";
			_transform = new Transform();
			_transform._gameObject = this;
			_components.Add(_transform);
			Host._gameObjects.Add(this);
		}

		public Transform transform
		{
			get { return _transform; }
		}

		public Renderer renderer
		{
			get { return GetComponent<Renderer>(); }
		}

		#region Activation
		public bool activeSelf
		{
			get { return _activeSelf; }
		}

		public bool activeInHierarchy
		{
			get { return _activeSelf && (_transform._parent == null || _transform._parent._gameObject.activeInHierarchy); }
		}

		public void SetActive(bool pValue)
		{
			if (_activeSelf == pValue) return;
			_activeSelf = pValue;
			Host.RefreshHierarchy(this);
		}
		#endregion

		#region Components
		public T AddComponent<T>() where T : Component
		{
			return (T)AddComponent(typeof(T));
		}

		public Component AddComponent(Type pType)
		{
			foreach (RequireComponent required in pType.GetCustomAttributes(typeof(RequireComponent), true))
			{
				if (GetComponent(required.m_Type0) == null) AddComponent(required.m_Type0);
			}
			Component component = (Component)Activator.CreateInstance(pType, true);
			component._gameObject = this;
			_components.Add(component);
			Serialization.ApplyDefaults(component);
			Host.Refresh(component);
			return component;
		}

		public Component GetComponent(Type pType)
		{
			foreach (Component component in _components)
			{
				if (pType.IsInstanceOfType(component)) return component;
			}
			return null;
		}

		public T GetComponent<T>() where T : Component
		{
			return (T)GetComponent(typeof(T));
		}

		public T GetComponentInChildren<T>() where T : Component
		{
			T[] found = GetComponentsInChildren<T>(false);
			return found.Length > 0 ? found[0] : null;
		}

		public T[] GetComponentsInChildren<T>() where T : Component
		{
			return GetComponentsInChildren<T>(false);
		}

		public T[] GetComponentsInChildren<T>(bool pIncludeInactive) where T : Component
		{
			List<T> found = new List<T>();
			foreach (GameObject gameObject in Host.Subtree(this))
			{
				if (!pIncludeInactive && !gameObject.activeInHierarchy) continue;
				foreach (Component component in gameObject._components)
				{
					if (component is T) found.Add((T)component);
				}
			}
			return found.ToArray();
		}
		#endregion

		#region Messages
		/// <summary>
		/// A component with no matching method is skipped silently, while Unity's default
		/// RequireReceiver option logs an error.
		/// </summary>
		public void SendMessage(string pMethodName)
		{
			if (!activeInHierarchy) return;
			foreach (Component component in _components.ToArray())
			{
				Host.Send(component, pMethodName);
			}
		}

		public void SendMessage(string pMethodName, object pValue)
		{
			if (!activeInHierarchy) return;
			foreach (Component component in _components.ToArray())
			{
				Host.Send(component, pMethodName, pValue);
			}
		}
		#endregion

		#region Find
		/// <summary>
		/// A tag that is not defined just gives null here, unlike Unity, which throws.
		/// </summary>
		public static GameObject FindGameObjectWithTag(string pTag)
		{
			foreach (GameObject gameObject in Host.SceneObjects())
			{
				if (gameObject.tag == pTag && gameObject.activeInHierarchy) return gameObject;
			}
			return null;
		}
		#endregion
	}
}
