using System.Collections.Generic;
using UnityEngine;

namespace Hello.Validation
{
	public static class ValidationExtensions
	{
		public static T GetOrAddComponent<T>( this GameObject pGameObject ) where T : Component
		{
			T component = pGameObject.GetComponent<T>();

			return component != null ? component : pGameObject.AddComponent<T>();
		}

		/// <summary>
		/// Path of the transform in the hierarchy, for messages.
		/// </summary>
		public static string FullName( this Transform pTransform )
		{
			if( pTransform.parent == null )
			{
				return pTransform.name;
			}

			return pTransform.parent.FullName() + "/" + pTransform.name;
		}

		/// <summary>
		/// The direct children of the transform.
		/// </summary>
		public static Transform[] GetChildren( this Transform pTransform )
		{
			List<Transform> children = new List<Transform>();

			foreach( Transform child in pTransform )
			{
				children.Add( child );
			}

			return children.ToArray();
		}
	}
}
