using System.Collections.Generic;
using Hello.Validation;
using UnityEngine;

/// <summary>
/// Pool of sequence players made from a prefab (shared by the Calmefen and Knod effect pools).
/// </summary>
public abstract class HelloSequenceEffectPool<T> : GameAttribute, IAttributePool where T : HelloSequencePlayer
{
	public GameObject prefab;

	List<T> _players = new List<T>();

	#region Pool

	public T PlayEffectAt( Vector3 pPosition )
	{
		return PlayEffectAt( pPosition, Quaternion.identity );
	}

	/// <summary>
	/// Places a free player (made when none is free) and plays it.
	/// </summary>
	public T PlayEffectAt( Vector3 pPosition, Quaternion pRotation )
	{
		_players.RemoveAll( p => p == null );

		T player = _players.Find( p => !p.isPlaying );

		if( player == null )
		{
			player = MakePlayer();
			_players.Add( player );
		}

		player.transform.position = pPosition;
		player.transform.rotation = pRotation;
		player.Play();

		return player;
	}

	public void Teardown()
	{
		foreach( var player in _players )
		{
			if( player != null )
			{
				Destroy( player.gameObject );
			}
		}

		_players.Clear();
	}

	T MakePlayer()
	{
		GameObject go = prefab != null ? (GameObject)Instantiate( prefab ) : new GameObject( name );
		T player = go.GetComponent<T>();

		return player != null ? player : go.AddComponent<T>();
	}

	#endregion

	public override void OnValidateAttribute( ValidationResultHandler pResultHandler ) {}
}
