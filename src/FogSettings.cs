using UnityEngine;

/// <summary>
/// A scene's fog, applied to the render settings by SetFog.
/// </summary>
public class FogSettings : MonoBehaviour {

	public bool fog = true;
	public Color fogColor = Color.gray;
	public float fogDensity = 0.01f;
	public float fogStartDistance = 0f;
	public float fogEndDistance = 300f;

	public void SetFog() {
		RenderSettings.fog = fog;
		RenderSettings.fogColor = fogColor;
		RenderSettings.fogDensity = fogDensity;
		RenderSettings.fogStartDistance = fogStartDistance;
		RenderSettings.fogEndDistance = fogEndDistance;
	}
}
