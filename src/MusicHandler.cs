/*
 * Plays one background track at a time and crossfades between three child AudioSources. In play
 * mode, validation registers the first handler as the static instance, destroys any later one, and
 * records each source's starting volume as its base volume. Play then swaps the current and
 * fading-out sources and queues a fade on the chain that Update advances.
 */
using Hello.ChainReaction;
using Hello.Validation;
using UnityEngine;

public class MusicHandler : ValidatableMonoBehaviour {
	private const float CROSSFADE_TIME = 0.5f;

	public bool jalvoriaMusicEnabled;
	public static MusicHandler instance;

	private AudioSource menuMusic;
	private AudioSource jalvoriaMusic;

	private AudioSource natureMusic;

	private float menuBaseVolume;
	private float jalvoriaBaseVolume;
	private float natureBaseVolume;

	private AudioSource currentMusic;
	private AudioSource crossfadeMusic;

	private float currentBaseVolume;
	private float crossfadeBaseVolume;

	ChainReaction _chain = new ChainReaction();

	protected override void OnValidateComponent(ValidationResultHandler pResultHandler) {
		menuMusic = this.GetElement<AudioSource>("MenuMusic");
		jalvoriaMusic = this.GetElement<AudioSource>("JalvoriaMusic");
		natureMusic = this.GetElement<AudioSource>("NatureMusic");

		if(Application.isPlaying) {
			if (instance == null) {
				instance = this;
			} else {
				Debug.LogWarning("MusicHandler on both " + instance.transform.FullName () + " and " + transform.FullName () + ". Destroying later");
				Destroy (this);
				return;
			}

			menuBaseVolume = menuMusic.volume;
			jalvoriaBaseVolume = jalvoriaMusic.volume;
			natureBaseVolume = natureMusic.volume;
		}
	}

	// Use this for initialization
	void Start () {
		PlayMenuMusic();
	}

	// Update is called once per frame
	void Update () {
		_chain.Update();
	}

	void Play(AudioSource newSource, float baseVolume) {
		// Asking again for the track that is already current does nothing, so the fade isn't
		// restarted.
		if(currentMusic == newSource) {
			return;
		}

		// A source still fading out from an earlier switch is cut off and its volume restored,
		// unless it is the one being brought back.
		if(crossfadeMusic != null && crossfadeMusic != newSource) {
			crossfadeMusic.Stop();
			crossfadeMusic.volume = crossfadeBaseVolume;
		}

		crossfadeMusic = currentMusic;
		currentMusic = newSource;
		if(crossfadeMusic != null) {
			crossfadeBaseVolume = currentBaseVolume;
		}

		currentBaseVolume = baseVolume;
		// A returning source that is still playing keeps playing; the fade below sets its volume
		// from currentBaseVolume times the fade progress.
		if(currentMusic != null && !currentMusic.isPlaying) {
			currentMusic.volume = 0;
			currentMusic.Play();
		}

		// Clearing drops any unfinished fade, so only the newest switch drives the volumes over
		// CROSSFADE_TIME.
		_chain.Clear();
		_chain.Add(new ChainReactionLerpEvent<float>(0, 1, CROSSFADE_TIME, Mathf.Lerp, (float pChange)=>{

			if(crossfadeMusic != null) {
				crossfadeMusic.volume = crossfadeBaseVolume * (1f-pChange);
			}
			if(currentMusic != null) {
				currentMusic.volume = currentBaseVolume * pChange;
			}

		}));

		_chain.AddAction(()=>{
			if(crossfadeMusic != null) {
				crossfadeMusic.Stop();
				crossfadeMusic.volume = crossfadeBaseVolume;
			}
		});

	}

	public void PlayMenuMusic() {
		if(jalvoriaMusicEnabled) {
			Play(jalvoriaMusic, jalvoriaBaseVolume);
		}
		else {
			Play(menuMusic, menuBaseVolume);
		}
		
	}

	public void PlayNatureMusic() {
		Play(natureMusic, natureBaseVolume);
	}

	public void Stop() {
		Play(null, 1);
	}
}
