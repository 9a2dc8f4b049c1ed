using UnityEngine;

/// <summary>
/// Plays sounds that do not depend on a position, such as button clicks.
/// </summary>
[RequireComponent( typeof( AudioSource ) )]
public class TwoDAudio : MonoBehaviour
{
	public static TwoDAudio instance { get; private set; }

	public AudioClip[] clickSounds;

	AudioSource _audioSource;

	void Awake()
	{
		instance = this;
		_audioSource = GetComponent<AudioSource>();
	}

	public void PlayPositionIndependentSound( AudioClip pClip, float pPitch )
	{
		_audioSource.pitch = pPitch;
		_audioSource.PlayOneShot( pClip );
	}
}
