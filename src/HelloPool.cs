using System.Collections.Generic;
using UnityEngine;
using Hello.Validation;

/// <summary>
/// Keyed pools of the prefabs under Resources "Pools/".
/// </summary>
public static class HelloPool
{
	const string PREFAB_FOLDER = "Pools/";

	static GameObject _root;
	static Dictionary<string, List<HelloPooledPrefab>> _free = new Dictionary<string, List<HelloPooledPrefab>>();

	public static bool isReady
	{
		get { return _root != null; }
	}

	/// <summary>
	/// Creates the object the pooled instances live under.
	/// </summary>
	public static void Prepare()
	{
		if( _root == null )
		{
			_root = new GameObject( "HelloPool" );
			Object.DontDestroyOnLoad( _root );
		}
	}

	public static bool CanSpawn( string pKey )
	{
		return Resources.Load( PREFAB_FOLDER + pKey ) != null;
	}

	/// <summary>
	/// An active instance of the key's prefab: a free one, or a new one. Null when there is no such prefab.
	/// </summary>
	public static GameObject Get( string pKey )
	{
		GameObject prefab = Resources.Load( PREFAB_FOLDER + pKey ) as GameObject;

		if( prefab == null )
		{
			return null;
		}

		List<HelloPooledPrefab> free = FreeList( pKey );
		free.RemoveAll( p => p == null );

		if( free.Count > 0 )
		{
			HelloPooledPrefab pooled = free[free.Count - 1];
			free.RemoveAt( free.Count - 1 );
			pooled.gameObject.SetActive( true );
			return pooled.gameObject;
		}

		Prepare();

		GameObject instance = Object.Instantiate( prefab ) as GameObject;
		instance.name = pKey;
		instance.transform.parent = _root.transform;
		instance.GetOrAddComponent<HelloPooledPrefab>().key = pKey;
		return instance;
	}

	internal static void Return( HelloPooledPrefab pPooled )
	{
		Prepare();

		pPooled.gameObject.SetActive( false );
		pPooled.transform.parent = _root.transform;
		FreeList( pPooled.key ).Add( pPooled );
	}

	static List<HelloPooledPrefab> FreeList( string pKey )
	{
		List<HelloPooledPrefab> free;

		if( !_free.TryGetValue( pKey, out free ) )
		{
			free = new List<HelloPooledPrefab>();
			_free[pKey] = free;
		}

		return free;
	}
}
