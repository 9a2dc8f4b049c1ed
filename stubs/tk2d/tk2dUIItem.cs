// Stand-in for 2D Toolkit (tk2d): a UI item that raises press events; the host presses it through the Simulate methods.
using System;
using UnityEngine;

public class tk2dUIItem : MonoBehaviour
{
	private tk2dUITouch _touch;

	public event Action OnDown;
	public event Action OnUp;
	public event Action OnClick;
	public event Action OnRelease;

	public tk2dUITouch Touch
	{
		get { return _touch; }
	}

	#region Host
	public void SimulatePress(Vector2 pPosition)
	{
		_touch.position = pPosition;
		if (OnDown != null) OnDown();
	}

	public void SimulateDrag(Vector2 pPosition)
	{
		_touch.position = pPosition;
	}

	public void SimulateRelease()
	{
		if (OnUp != null) OnUp();
		if (OnClick != null) OnClick();
		if (OnRelease != null) OnRelease();
	}

	public void SimulateClick()
	{
		SimulatePress(_touch.position);
		SimulateRelease();
	}
	#endregion
}
