/*
 * Fades a traffic vehicle out over one second and then hands it back through Traffic.Disconnect.
 * Validation gathers the instanced materials that have an _Alpha property, StartFade arms the
 * timer, Update lowers alpha each frame, and Reset restores full alpha for reuse.
 */
using System.Collections.Generic;
using Hello.Validation;
using UnityEngine;

public class NPCCollisionHandler : ValidatableMonoBehaviour {
	private bool fading;
	// in seconds
	private const float FADE_TIME = 1;
	private float fadeTimer;
	private const string ALPHA = "_Alpha";
	private Traffic traffic;

	[System.NonSerialized]
	public bool damagedPlayer;
	private List<Material> materialList = new List<Material>();

	protected override void OnValidateComponent(ValidationResultHandler pResultHandler) {
		traffic = GetComponent<Traffic>();
		if(traffic == null) {
			pResultHandler(new ValidationResult {message = "No Traffic on " + name,source=this});
		}

		Renderer[] renderers = GetComponentsInChildren<Renderer>();

		materialList.Clear();
		bool atLeastOneMat = false;
		foreach(var ret in renderers) {
			if(Application.isPlaying) {
				// In play mode renderer.materials gives per-object instances, so the fade doesn't
				// touch the shared assets; edit mode only checks sharedMaterials.
				foreach (var mat in ret.materials) {
					if(mat.HasProperty(ALPHA)) {
						atLeastOneMat = true;
						materialList.Add(mat);
					}
				}
			}
			else {
				foreach (var mat in ret.sharedMaterials) {
					if(mat != null && mat.HasProperty(ALPHA)) {
						atLeastOneMat = true;
					}
				}
			}
		}

		if(!atLeastOneMat) {
			pResultHandler(new ValidationResult {message = "No material with property '"+ALPHA+"' in " + name + " or it's children" ,source=this});
		}
	}

	/// <summary>
	/// Repeat calls while a fade runs keep the current timer.
	/// </summary>
	public void StartFade() {
		if(fading) {
			return;
		}
		fadeTimer = FADE_TIME;
		fading = true;
	}

	public void StopFade() {
		if(!fading) {
			return;
		}
		fadeTimer = 0;
		fading = false;
	}

	void Update () {
		if(!fading) {
			return;
		}
		fadeTimer-=Time.deltaTime;
		if(fadeTimer <= 0) {
			StopFade();
			traffic.Disconnect();
		}

		// Alpha falls as the square of the time left; for example, 0.5 s remaining gives 0.25.
		SetAlpha(fadeTimer*fadeTimer/FADE_TIME);
	}

	private void SetAlpha(float pAlpha) {
		foreach(var ret in materialList) {
			ret.SetFloat(ALPHA, pAlpha);
		}
	}

	public void Reset() {
		SetAlpha(1);
		damagedPlayer = false;
	}
}
