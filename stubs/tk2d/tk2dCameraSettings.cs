// Stand-in for 2D Toolkit (tk2d): the camera's projection settings.
using System;

[Serializable]
public class tk2dCameraSettings
{
	public enum OrthographicOrigin
	{
		BottomLeft
	}

	public float orthographicPixelsPerMeter = 1;
	public OrthographicOrigin orthographicOrigin = OrthographicOrigin.BottomLeft;
}
