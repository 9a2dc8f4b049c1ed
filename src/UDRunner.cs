using UnityEngine;

/// <summary>
/// Entry point of the game: lives in the boot scene, owns the application session and ticks its state.
/// </summary>
public class UDRunner : MonoBehaviour
{
	public static UDBaseState autostartState;

	public UDAppSession applicationSession;

	void Awake()
	{
		DontDestroyOnLoad(gameObject);
		applicationSession = new UDAppSession();
	}

	void Start()
	{
		UDBaseState state = autostartState ?? new StateIntro();
		autostartState = null;
		applicationSession.GotoState(state);
	}

	void Update()
	{
		if (applicationSession.currentState != null)
		{
			applicationSession.currentState.Update();
		}

		ScreenResizeListener.CheckScreenSize();
		PixelPerfectManager.LateUpdate();
	}

	void OnApplicationPause(bool pPaused)
	{
		if (applicationSession.currentState != null)
		{
			applicationSession.currentState.OnApplicationPause(pPaused);
		}
	}
}
