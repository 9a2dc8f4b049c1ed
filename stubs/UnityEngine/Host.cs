// Stand-in for the Unity engine (UnityEngine): stand-in only; the host's side of the engine (frame loop, scenes, registered resources) and the engine's bookkeeping.
using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;

namespace UnityEngine
{
	public static class Host
	{
		private struct PendingLoad
		{
			public string name;
			public bool additive;
			public AsyncOperation operation;
		}

		internal static List<GameObject> _gameObjects = new List<GameObject>();
		internal static List<ScriptableObject> _assets = new List<ScriptableObject>();
		internal static Dictionary<string, Object> _resources = new Dictionary<string, Object>();
		private static Dictionary<string, Action> _scenes = new Dictionary<string, Action>();
		private static List<Object> _destroys = new List<Object>();
		private static List<PendingLoad> _loads = new List<PendingLoad>();
		private static Dictionary<(Type, string, int), MethodInfo> _methods = new Dictionary<(Type, string, int), MethodInfo>();
		private static double _fixedTime;

		public static string resourcesFolder { get; set; } = DefaultResourcesFolder();

		public static bool quitRequested { get; internal set; }

		#region Host API
		public static void Frame(float pDeltaTime)
		{
			Time.frameCount++;
			Time.deltaTime = pDeltaTime * Time.timeScale;
			Time._time += Time.deltaTime;
			Time._realtime += pDeltaTime;
			Input.BeginFrame();

			List<Component> components = SceneComponents();
			foreach (Component component in components)
			{
				if (component._enabledState && !component._destroyed && !component._started)
				{
					component._started = true;
					Send(component, "Start");
				}
			}

			float deltaTime = Time.deltaTime;
			_fixedTime += deltaTime;
			// Runs as many fixed steps as the accumulated time allows, with no cap like Unity's
			// Time.maximumDeltaTime, so one long frame can run many FixedUpdate passes.
			while (Time.fixedDeltaTime > 0f && _fixedTime >= Time.fixedDeltaTime - 1e-6)
			{
				_fixedTime -= Time.fixedDeltaTime;
				Time.deltaTime = Time.fixedDeltaTime;
				Broadcast(components, "FixedUpdate");
				Rigidbody.StepAll(Time.fixedDeltaTime);
			}
			Time.deltaTime = deltaTime;

			Broadcast(components, "Update");
			RunCoroutines(false);
			Broadcast(components, "LateUpdate");
			RunCoroutines(true);

			foreach (Object target in _destroys.ToArray())
			{
				_destroys.Remove(target);
				DestroyNow(target);
			}
			LoadScenes();
		}

		public static void RegisterScene(string pName, Action pBuilder)
		{
			_scenes[pName] = pBuilder;
		}

		public static void RegisterResource(string pPath, Object pObject)
		{
			_resources[pPath] = pObject;
			GameObject gameObject = pObject as GameObject;
			if (gameObject == null) return;
			foreach (GameObject part in Subtree(gameObject))
			{
				part._isPrefab = true;
				foreach (Component component in part._components)
				{
					component._enabledState = false;
					MonoBehaviour behaviour = component as MonoBehaviour;
					if (behaviour != null) behaviour.StopAllRoutines();
				}
			}
		}

		public static void ApplicationPause(bool pPaused)
		{
			foreach (Component component in SceneComponents())
			{
				if (component._enabledState && !component._destroyed) Send(component, "OnApplicationPause", pPaused);
			}
		}

		public static void Reset()
		{
			foreach (GameObject gameObject in _gameObjects.ToArray())
			{
				if (gameObject.transform._parent == null) DestroyNow(gameObject);
			}
			foreach (ScriptableObject asset in _assets.ToArray())
			{
				DestroyNow(asset);
			}
			_gameObjects.Clear();
			_assets.Clear();
			_resources.Clear();
			_scenes.Clear();
			_destroys.Clear();
			_loads.Clear();
			_fixedTime = 0;
			Resources.Clear();
			PlayerPrefs.Unload();
			Time.Reset();
			Input.Reset();
			Application._loadedLevelName = "";
			quitRequested = false;
			resourcesFolder = DefaultResourcesFolder();
		}
		#endregion

		#region Frame phases
		private static void Broadcast(List<Component> pComponents, string pMessage)
		{
			foreach (Component component in pComponents)
			{
				if (component._enabledState && component._started && !component._destroyed) Send(component, pMessage);
			}
		}

		private static void RunCoroutines(bool pEndOfFrame)
		{
			foreach (Component component in SceneComponents())
			{
				MonoBehaviour behaviour = component as MonoBehaviour;
				if (behaviour == null || behaviour._coroutines.Count == 0) continue;
				foreach (Coroutine coroutine in behaviour._coroutines.ToArray())
				{
					if (coroutine._done) continue;
					if (pEndOfFrame ? coroutine._current is WaitForEndOfFrame : coroutine.ready) coroutine.Step();
				}
			}
		}

		private static void LoadScenes()
		{
			PendingLoad[] loads = _loads.ToArray();
			_loads.Clear();
			foreach (PendingLoad load in loads)
			{
				if (!load.additive)
				{
					foreach (GameObject gameObject in SceneObjects())
					{
						if (gameObject.transform._parent == null && !gameObject._dontDestroyOnLoad) DestroyNow(gameObject);
					}
					Application._loadedLevelName = load.name;
				}
				Action builder;
				// A name with no builder still clears the current scene on a non-additive load and
				// then loads empty with a warning, while Unity refuses a scene missing from the
				// build and logs an error.
				if (_scenes.TryGetValue(load.name, out builder)) builder();
				else Debug.LogWarning("Scene '" + load.name + "' has no builder: it loads empty.");
				if (load.operation != null) load.operation.isDone = true;
			}
		}

		internal static void QueueSceneLoad(string pName, bool pAdditive, AsyncOperation pOperation)
		{
			_loads.Add(new PendingLoad { name = pName, additive = pAdditive, operation = pOperation });
		}
		#endregion

		#region Objects
		internal static List<GameObject> SceneObjects()
		{
			List<GameObject> objects = new List<GameObject>();
			foreach (GameObject gameObject in _gameObjects)
			{
				if (!gameObject._isPrefab && !gameObject._destroyed) objects.Add(gameObject);
			}
			return objects;
		}

		private static List<Component> SceneComponents()
		{
			List<Component> components = new List<Component>();
			foreach (GameObject gameObject in SceneObjects())
			{
				components.AddRange(gameObject._components);
			}
			return components;
		}

		internal static List<GameObject> Subtree(GameObject pRoot)
		{
			List<GameObject> objects = new List<GameObject>();
			AddSubtree(pRoot, objects);
			return objects;
		}

		private static void AddSubtree(GameObject pRoot, List<GameObject> pObjects)
		{
			pObjects.Add(pRoot);
			foreach (Transform child in pRoot.transform._children.ToArray())
			{
				AddSubtree(child._gameObject, pObjects);
			}
		}

		internal static Object[] Find(Type pType, bool pAll)
		{
			List<Object> found = new List<Object>();
			foreach (GameObject gameObject in _gameObjects)
			{
				if (gameObject._destroyed || (!pAll && (gameObject._isPrefab || !gameObject.activeInHierarchy))) continue;
				if (pType.IsInstanceOfType(gameObject)) found.Add(gameObject);
				foreach (Component component in gameObject._components)
				{
					if (!component._destroyed && pType.IsInstanceOfType(component)) found.Add(component);
				}
			}
			if (pAll)
			{
				foreach (ScriptableObject asset in _assets)
				{
					if (pType.IsInstanceOfType(asset)) found.Add(asset);
				}
			}
			Object[] result = (Object[])Array.CreateInstance(pType, found.Count);
			found.CopyTo(result);
			return result;
		}
		#endregion

		#region Life cycle
		internal static void Refresh(Component pComponent)
		{
			if (pComponent._destroyed) return;
			GameObject gameObject = pComponent._gameObject;
			if (!gameObject._isPrefab && gameObject.activeInHierarchy && !pComponent._awake)
			{
				pComponent._awake = true;
				Send(pComponent, "Awake");
				if (pComponent._destroyed) return;
			}
			bool active = !gameObject._isPrefab && gameObject.activeInHierarchy;
			Behaviour behaviour = pComponent as Behaviour;
			bool enabled = active && (behaviour == null || behaviour._enabled);
			if (enabled && !pComponent._enabledState)
			{
				pComponent._enabledState = true;
				Send(pComponent, "OnEnable");
			}
			else if (!enabled && pComponent._enabledState)
			{
				pComponent._enabledState = false;
				Send(pComponent, "OnDisable");
			}
			MonoBehaviour script = pComponent as MonoBehaviour;
			if (!active && script != null) script.StopAllRoutines();
		}

		internal static void RefreshHierarchy(GameObject pRoot)
		{
			foreach (GameObject gameObject in Subtree(pRoot))
			{
				foreach (Component component in gameObject._components.ToArray())
				{
					Refresh(component);
				}
			}
		}

		internal static void QueueDestroy(Object pTarget)
		{
			if (pTarget == null) return;
			_destroys.Add(pTarget);
		}

		internal static void DestroyNow(Object pTarget)
		{
			if ((object)pTarget == null || pTarget._destroyed) return;
			GameObject gameObject = pTarget as GameObject;
			Component single = pTarget as Component;
			// Destroying a Transform silently does nothing here, whereas Unity logs an error
			// telling the caller to destroy the game object instead.
			if (single is Transform) return;
			List<GameObject> objects = gameObject != null ? Subtree(gameObject) : new List<GameObject>();
			List<Component> components = new List<Component>();
			foreach (GameObject part in objects)
			{
				components.AddRange(part._components);
			}
			if (single != null) components.Add(single);
			foreach (Component component in components)
			{
				if (!component._enabledState) continue;
				component._enabledState = false;
				Send(component, "OnDisable");
			}
			foreach (Component component in components)
			{
				MonoBehaviour script = component as MonoBehaviour;
				if (script != null) script.StopAllRoutines();
				if (component._awake) Send(component, "OnDestroy");
				component._destroyed = true;
			}
			foreach (GameObject part in objects)
			{
				part._destroyed = true;
				_gameObjects.Remove(part);
			}
			if (gameObject != null && gameObject.transform._parent != null) gameObject.transform._parent._children.Remove(gameObject.transform);
			if (single != null) single._gameObject._components.Remove(single);
			ScriptableObject asset = pTarget as ScriptableObject;
			if (asset != null)
			{
				Send(asset, "OnDisable");
				Send(asset, "OnDestroy");
				_assets.Remove(asset);
			}
			pTarget._destroyed = true;
		}

		internal static GameObject CloneHierarchy(GameObject pSource, Dictionary<Object, Object> pMap)
		{
			GameObject copy = new GameObject(pSource.name);
			copy.tag = pSource.tag;
			copy._activeSelf = pSource._activeSelf;
			copy.transform._localPosition = pSource.transform._localPosition;
			copy.transform._localRotation = pSource.transform._localRotation;
			copy.transform._localScale = pSource.transform._localScale;
			pMap[pSource] = copy;
			pMap[pSource.transform] = copy.transform;
			foreach (Component component in pSource._components)
			{
				if (component is Transform || component._destroyed) continue;
				Component clone = (Component)Activator.CreateInstance(component.GetType(), true);
				clone._gameObject = copy;
				copy._components.Add(clone);
				Behaviour behaviour = component as Behaviour;
				if (behaviour != null) ((Behaviour)clone)._enabled = behaviour._enabled;
				pMap[component] = clone;
			}
			foreach (Transform child in pSource.transform._children)
			{
				if (child._destroyed) continue;
				GameObject childCopy = CloneHierarchy(child._gameObject, pMap);
				childCopy.transform._parent = copy.transform;
				copy.transform._children.Add(childCopy.transform);
			}
			return copy;
		}

		internal static void FinishClone(GameObject pRoot, Dictionary<Object, Object> pMap)
		{
			foreach (KeyValuePair<Object, Object> pair in pMap)
			{
				if (!(pair.Key is Component) || pair.Key is Transform) continue;
				Serialization.CopyFields(pair.Key, pair.Value, pMap);
				Serialization.ApplyDefaults(pair.Value);
			}
			RefreshHierarchy(pRoot);
		}
		#endregion

		#region Messages
		internal static MethodInfo FindMethod(Type pType, string pName, int pParameterCount)
		{
			(Type, string, int) key = (pType, pName, pParameterCount);
			MethodInfo found;
			if (_methods.TryGetValue(key, out found)) return found;
			for (Type type = pType; type != null && found == null; type = type.BaseType)
			{
				foreach (MethodInfo method in type.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
				{
					if (method.Name == pName && method.GetParameters().Length == pParameterCount)
					{
						found = method;
						break;
					}
				}
			}
			_methods[key] = found;
			return found;
		}

		internal static void Send(object pTarget, string pMessage, params object[] pArguments)
		{
			MethodInfo method = FindMethod(pTarget.GetType(), pMessage, pArguments.Length);
			if (method == null && pArguments.Length == 1)
			{
				method = FindMethod(pTarget.GetType(), pMessage, 0);
				pArguments = new object[0];
			}
			if (method == null) return;
			try
			{
				method.Invoke(pTarget, pArguments);
			}
			catch (TargetInvocationException e)
			{
				Debug.LogError(e.InnerException);
			}
		}
		#endregion

		private static string DefaultResourcesFolder()
		{
			return Path.Combine(AppContext.BaseDirectory, "Resources");
		}
	}
}
