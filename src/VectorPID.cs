using System;

/// <summary>
/// PID controller on a single value: the correction for an error, from its proportional, integral and derivative terms.
/// </summary>
[Serializable]
public class VectorPID {

	public float pFactor = 1f;
	public float iFactor;
	public float dFactor;

	private float _integral;
	private float _lastError;

	public float Update(float pError, float pDeltaTime) {
		_integral += pError * pDeltaTime;
		float derivative = pDeltaTime > 0f ? (pError - _lastError) / pDeltaTime : 0f;
		_lastError = pError;
		return pError * pFactor + _integral * iFactor + derivative * dFactor;
	}
}
