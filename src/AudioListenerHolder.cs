using UnityEngine;

/// <summary>
/// Holds the game's AudioListener; GameRoot moves it under the player.
/// </summary>
[RequireComponent(typeof(AudioListener))]
public class AudioListenerHolder : MonoBehaviour {
}
