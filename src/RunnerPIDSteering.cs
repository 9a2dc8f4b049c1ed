/*
 * Steers and throttles a CarController to follow the ChunkTraveller's forward direction using PID
 * controllers. The yaw gap between car and path feeds a steering PID, and the gap between target
 * speed and forward speed feeds a throttle PID. steer holds player input and is zeroed after each
 * Update, so it has to be written again every frame.
 */
using UnityEngine;

public class RunnerPIDSteering : MonoBehaviour {
	
	const float LEFT_LIMIT = -5f;
	const float RIGHT_LIMIT = 5f;

	public float steer;

	public VectorPID steeringPID;
	public VectorPID hardSteeringPID;
	public VectorPID throttlePID;

	public float controlX;

	ChunkTraveller traveller;
	CarController car;
	Vector3 splineForwardVector;

	float minSpeed;

	[SerializeField]
	float stabilizationFactor = 10f;

	public bool gettingPlayerInput = false;
	
	public float currentSpeed;

	public float speedModifier = 1;
	
	void Start(){		
		traveller = transform.parent.GetComponentInChildren<ChunkTraveller>();
		car = GetComponent<CarController>();
		minSpeed = 0;
	}
	
	void Update(){	
		splineForwardVector = traveller.carForwardVector;

		CarController car = GetComponent<CarController>();

		// Atan2(x, z) gives the heading around the up axis in degrees. DeltaAngle returns the
		// signed shortest turn: a car at 350 and a path at 10 give 20.
		var splineAngle = Mathf.Atan2(splineForwardVector.x, splineForwardVector.z) * Mathf.Rad2Deg;

		var carAngle = Mathf.Atan2(car.transform.forward.x, car.transform.forward.z) * Mathf.Rad2Deg;

		var angleDiff = Mathf.DeltaAngle(carAngle, splineAngle);

		float steerDiff;

		// With no steering input this frame, the hard PID runs with time scaled by
		// stabilizationFactor to pull the car back to the path heading.
		if (steer == 0)
		{
			// Hard drive along road
			steerDiff = hardSteeringPID.Update(angleDiff, Time.deltaTime * stabilizationFactor);
		}
		else
		{ 
			// Normal drive
			steerDiff = steeringPID.Update(angleDiff, Time.deltaTime);
		}

		car.steer = steer + steerDiff;

		currentSpeed = Vector3.Dot(car.transform.forward, car.rigidbody.velocity);
		var speed = (minSpeed * speedModifier) - currentSpeed;

		// Clamp01 keeps throttle between 0 and 1, so this loop only accelerates and never brakes.
		car.Accelerate(Mathf.Clamp01(throttlePID.Update(speed, Time.deltaTime)));

		steer = 0; //reset for next frame
	}

}
