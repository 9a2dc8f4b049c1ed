// Stand-in for the Unity engine (UnityEngine): the base of every engine object, with Unity's fake-null comparison.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public class Object
	{
		private string _name = "";
		internal bool _destroyed;

		public virtual string name
		{
			get { return _name; }
			set { _name = value; }
		}

		#region Fake null
		private static bool CompareBaseObjects(Object pA, Object pB)
		{
			bool aNull = (object)pA == null;
			bool bNull = (object)pB == null;
			if (aNull && bNull) return true;
			if (bNull) return pA._destroyed;
			if (aNull) return pB._destroyed;
			return ReferenceEquals(pA, pB);
		}

		public static bool operator ==(Object pA, Object pB)
		{
			return CompareBaseObjects(pA, pB);
		}

		public static bool operator !=(Object pA, Object pB)
		{
			return !CompareBaseObjects(pA, pB);
		}

		public static implicit operator bool(Object pExists)
		{
			return !CompareBaseObjects(pExists, null);
		}

		public override bool Equals(object pOther)
		{
			Object other = pOther as Object;
			if (other == null && pOther != null && !(pOther is Object)) return false;
			return CompareBaseObjects(this, other);
		}

		public override int GetHashCode()
		{
			return base.GetHashCode();
		}

		public override string ToString()
		{
			return name + " (" + GetType().FullName + ")";
		}
		#endregion

		#region Instantiate / Destroy
		/// <summary>
		/// Anything other than a GameObject or component is copied with MemberwiseClone, so list,
		/// array and class fields stay shared with the original, whereas Unity gives the copy its
		/// own serialized data; a null original throws NullReferenceException here, where Unity
		/// throws ArgumentException.
		/// </summary>
		public static Object Instantiate(Object pOriginal)
		{
			Component component = pOriginal as Component;
			GameObject gameObject = component != null ? component.gameObject : pOriginal as GameObject;
			if (gameObject == null)
			{
				Object copy = (Object)pOriginal.MemberwiseClone();
				copy.name = pOriginal.name + "(Clone)";
				return copy;
			}
			Dictionary<Object, Object> map = new Dictionary<Object, Object>();
			GameObject root = Host.CloneHierarchy(gameObject, map);
			root.name = gameObject.name + "(Clone)";
			root.transform.position = gameObject.transform.position;
			root.transform.rotation = gameObject.transform.rotation;
			Host.FinishClone(root, map);
			return component != null ? map[component] : root;
		}

		public static void Destroy(Object pObject)
		{
			Host.QueueDestroy(pObject);
		}

		public static void DontDestroyOnLoad(Object pTarget)
		{
			Component component = pTarget as Component;
			GameObject gameObject = component != null ? component.gameObject : pTarget as GameObject;
			if (gameObject != null) gameObject._dontDestroyOnLoad = true;
		}
		#endregion

		#region Find
		public static Object FindObjectOfType(Type pType)
		{
			Object[] found = FindObjectsOfType(pType);
			return found.Length > 0 ? found[0] : null;
		}

		public static Object[] FindObjectsOfType(Type pType)
		{
			return Host.Find(pType, false);
		}

		public static T FindObjectOfType<T>() where T : Object
		{
			return (T)FindObjectOfType(typeof(T));
		}

		public static T[] FindObjectsOfType<T>() where T : Object
		{
			return (T[])FindObjectsOfType(typeof(T));
		}
		#endregion
	}
}
