// Stand-in for 2D Toolkit (tk2d): the 2D camera's settings, as the pixel-perfect kit reads them.
using UnityEngine;

public class tk2dCamera : MonoBehaviour
{
	private static tk2dCamera _instance;

	public int nativeResolutionWidth = 1024;
	public int nativeResolutionHeight = 768;

	[SerializeField] private tk2dCamera _inheritSettings;
	[SerializeField] private tk2dCameraResolutionOverride _resolutionOverride = new tk2dCameraResolutionOverride();
	[SerializeField] private tk2dCameraSettings _cameraSettings = new tk2dCameraSettings();

	public static tk2dCamera Instance
	{
		get
		{
			if (_instance == null)
			{
				_instance = FindObjectOfType<tk2dCamera>();
			}
			return _instance;
		}
	}

	public tk2dCamera InheritConfig
	{
		get { return _inheritSettings; }
	}

	public Vector2 NativeResolution
	{
		get { return new Vector2(nativeResolutionWidth, nativeResolutionHeight); }
	}

	/// <summary>
	/// Always the single stored override; 2D Toolkit picks the override matching the current screen
	/// size.
	/// </summary>
	public tk2dCameraResolutionOverride CurrentResolutionOverride
	{
		get { return _resolutionOverride; }
	}

	public tk2dCameraSettings CameraSettings
	{
		get { return _cameraSettings; }
	}

	void OnEnable()
	{
		_instance = this;
	}
}
