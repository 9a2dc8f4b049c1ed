using System;
using UnityEngine;

/// <summary>
/// PID controller on a vector: the correction for an error, from its proportional, integral and derivative terms.
/// </summary>
[Serializable]
public class Vector3PID {

	public float pFactor;
	public float iFactor;
	public float dFactor;

	private Vector3 _integral;
	private Vector3 _lastError;

	public Vector3PID(float p, float i, float d) {
		pFactor = p;
		iFactor = i;
		dFactor = d;
	}

	public Vector3 Update(Vector3 pError, float pDeltaTime) {
		_integral += pError * pDeltaTime;
		Vector3 derivative = pDeltaTime > 0f ? (pError - _lastError) / pDeltaTime : Vector3.zero;
		_lastError = pError;
		return pError * pFactor + _integral * iFactor + derivative * dFactor;
	}
}
