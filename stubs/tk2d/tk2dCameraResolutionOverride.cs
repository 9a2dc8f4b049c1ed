// Stand-in for 2D Toolkit (tk2d): a camera resolution override.
using System;

[Serializable]
public class tk2dCameraResolutionOverride
{
	public enum AutoScaleMode
	{
		StretchToFit
	}

	public AutoScaleMode autoScaleMode = AutoScaleMode.StretchToFit;
}
