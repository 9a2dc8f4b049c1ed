using UnityEngine;
using Hello.Dependency;

/// <summary>
/// Dependency that loads a scene and hands over the component T it brings.
/// </summary>
public abstract class SceneResourceDependency<T> : IDependency where T : Component
{
	AsyncOperation _loadOperation;
	bool _loading;
	bool _hasResult;

	#region IDependency implementation

	public abstract void Load();

	/// <summary>
	/// Once the scene has loaded, finds the T in it and passes it to SetResult.
	/// </summary>
	public void Update()
	{
		if( !_loading || ( _loadOperation != null && !_loadOperation.isDone ) )
		{
			return;
		}

		T result = Object.FindObjectOfType<T>();

		if( result != null )
		{
			_loading = false;
			_hasResult = true;
			SetResult( result );
		}
	}

	public virtual bool isLoaded
	{
		get { return _hasResult; }
	}

	#endregion

	protected void BeginSceneLoad( string pSceneName, bool pAdditive )
	{
		_loading = true;

		if( pAdditive )
		{
			_loadOperation = Application.LoadLevelAdditiveAsync( pSceneName );
		}
		else
		{
			_loadOperation = null;
			Application.LoadLevel( pSceneName );
		}
	}

	protected abstract void SetResult( T pResult );
}
