using System;
using System.Collections.Generic;

namespace Hello
{
	public static class CollectionExtensions
	{
		/// <summary>
		/// Replaces each element of the array by the mapper's result for it and its index.
		/// </summary>
		public static void Map<T>( this T[] pArray, Func<T, int, T> pMapper )
		{
			for( int i = 0; i < pArray.Length; i++ )
			{
				pArray[i] = pMapper( pArray[i], i );
			}
		}

		/// <summary>
		/// Calls the action with each element and its index.
		/// </summary>
		public static void ForEach<T>( this IEnumerable<T> pCollection, Action<T, int> pAction )
		{
			int index = 0;

			foreach( T element in pCollection )
			{
				pAction( element, index++ );
			}
		}

		public static void ForEach<T>( this T[] pCollection, Action<T> pAction )
		{
			Array.ForEach( pCollection, pAction );
		}

		public static List<T> FindAll<T>( this T[] pArray, Predicate<T> pMatch )
		{
			return new List<T>( Array.FindAll( pArray, pMatch ) );
		}

		/// <summary>
		/// A random element of the list, or the default value when it is empty.
		/// </summary>
		public static T Random<T>( this IList<T> pList )
		{
			if( pList.Count == 0 )
			{
				return default( T );
			}

			return pList[UnityEngine.Random.Range( 0, pList.Count )];
		}
	}
}
