// Stand-in for 2D Toolkit (tk2d): the UI manager singleton; raises OnInputUpdate once a frame.
using System;
using UnityEngine;

public class tk2dUIManager : MonoBehaviour
{
	private static tk2dUIManager _instance;

	public event Action OnInputUpdate;

	public static tk2dUIManager Instance
	{
		get
		{
			if (_instance == null)
			{
				_instance = FindObjectOfType<tk2dUIManager>();
				if (_instance == null)
				{
					_instance = new GameObject("tk2dUIManager").AddComponent<tk2dUIManager>();
				}
			}
			return _instance;
		}
	}

	public static tk2dUIManager Instance__NoCreate
	{
		get { return _instance; }
	}

	void Awake()
	{
		_instance = this;
	}

	void Update()
	{
		if (OnInputUpdate != null) OnInputUpdate();
	}

	public Camera GetUICameraForControl(GameObject pControl)
	{
		for (Transform t = pControl.transform; t != null; t = t.parent)
		{
			Camera camera = t.GetComponent<Camera>();
			if (camera != null) return camera;
		}
		return Camera.main;
	}
}
