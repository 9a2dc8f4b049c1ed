/*
 * Holds the application's shared objects and player data, and runs the state machine. GotoState
 * ends the current state and attaches the session to the new one. When any of the new state's
 * dependencies are not loaded, it wraps that state in a StateLoad before beginning it. Player info
 * is read from PlayerPrefs as JSON when the session is built and written back by Save.
 */
using System.Collections.Generic;
using Hello.Dependency;
using JohJSON;
using UnityEngine;

/// <summary>
/// Application model and state machine shared by all states.
/// </summary>
public class UDAppSession
{
	private const string PLAYER_INFO_KEY = "PlayerInfo";

	public GameSession gameSession;
	public GameRoot gameRoot;
	public ViewManager viewManager;
	public ChunkSpawnerGraphic chunkTerrainTheme;
	public ChunkSpawnerDifficulty chunkLevelDesign;
	public PlayerInfo playerInfo;
	public Store store;
	public DonationHandler donationHandler;
	public Mission.GameAnimal sanctuaryAnimal;

	public UDBaseState currentState { get; private set; }

	public UDAppSession()
	{
		playerInfo = new PlayerInfo();
		// With no saved entry, the default "{}" loads an empty JSON object.
		playerInfo.Load(JSONNode.CreateFromString(PlayerPrefs.GetString(PLAYER_INFO_KEY, "{}")));
		donationHandler = new DonationHandler();
	}

	#region States

	public void GotoState(UDBaseState pState)
	{
		if (currentState != null)
		{
			currentState.End();
		}

		// This is set before the dependency check because a state's GetDependencies may pass its
		// session, as StateNetworkError does.
		pState.session = this;
		IList<IDependency> notLoaded = GetNotLoadedDependencies(pState);
		if (notLoaded.Count > 0)
		{
			pState = new StateLoad(pState, notLoaded, this);
		}

		currentState = pState;
		Debug.Log("State: " + pState.GetType().Name);
		pState.Begin();
	}

	public void TransitionToState(UDBaseState pState)
	{
		pState.session = this;
		// Unlike GotoState, this always passes through a StateLoad, even when every dependency is
		// already loaded.
		GotoState(new StateLoad(pState, GetNotLoadedDependencies(pState), this));
	}

	public void RebootGame()
	{
		currentState = null;
		foreach (GameObject root in Object.FindObjectsOfType<GameObject>())
		{
			if (root.transform.parent == null)
			{
				Object.Destroy(root);
			}
		}
		Application.LoadLevel("SceneBoot");
	}

	private IList<IDependency> GetNotLoadedDependencies(UDBaseState pState)
	{
		List<IDependency> notLoaded = new List<IDependency>();
		foreach (IDependency dependency in pState.GetDependencies())
		{
			if (!dependency.isLoaded)
			{
				notLoaded.Add(dependency);
			}
		}
		return notLoaded;
	}

	#endregion

	#region Persistence

	public void Save()
	{
		PlayerPrefs.SetString(PLAYER_INFO_KEY, playerInfo.Save(new JSONNode()).ToString());
		donationHandler.Save();
	}

	public void OnRestoreTransactions(bool pSuccess)
	{
		Debug.Log("Restore transactions " + (pSuccess ? "succeeded." : "failed."));
	}

	#endregion
}
