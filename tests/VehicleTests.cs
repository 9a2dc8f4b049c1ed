using UnityEngine;
using Xunit;

public class VehicleTests
{
	/// <summary>
	/// Drives as PlayerAnimal.Drive does, along the road (+Z).
	/// </summary>
	public class Driver : MonoBehaviour
	{
		void FixedUpdate()
		{
			GetComponent<CarPIDSteering>().UpdateSteer(GetComponent<BoxCar>(), Vector3.forward, Time.fixedDeltaTime);
		}
	}

	static BoxCar Car(string pName)
	{
		GameObject car = new GameObject(pName);
		car.SetActive(false);
		car.AddComponent<Rigidbody>();
		GameObject wheels = new GameObject("Wheels");
		wheels.transform.parent = car.transform;
		foreach (string wheel in new[] { "FL", "FR", "BL", "BR" })
		{
			GameObject spring = new GameObject(wheel);
			spring.transform.parent = wheels.transform;
			spring.AddComponent<SuspensionSpring>();
		}
		BoxCar boxCar = car.AddComponent<BoxCar>();
		GameHost.Serialize(boxCar, "wheels", wheels.GetComponentsInChildren<SuspensionSpring>(true));
		car.AddComponent<CarPIDSteering>();
		return boxCar;
	}

	[Theory]
	[InlineData(1f, 0f, 0f, 4f)]
	[InlineData(0f, 1f, 0f, 3f)]
	[InlineData(0f, 0f, 1f, 4f)]
	public void PidOutputFollowsItsTerms(float pP, float pI, float pD, float pExpected)
	{
		VectorPID pid = new VectorPID { pFactor = pP, iFactor = pI, dFactor = pD };
		Vector3PID pid3 = new Vector3PID(pP, pI, pD);
		pid.Update(2f, 0.5f);
		pid3.Update(Vector3.right * 2f, 0.5f);
		Assert.Equal(pExpected, pid.Update(4f, 0.5f), 4);
		Assert.Equal(pExpected, pid3.Update(Vector3.right * 4f, 0.5f).x, 4);
	}

	[Fact]
	public void TheRunnerKeepsItsSpeedAlongTheRoadTurnsWithSteerAndStopsWhenPaused()
	{
		GameHost host = TestGame.Start();
		BoxCar car = Car("Runner");
		car.gameObject.AddComponent<Driver>();
		GameHost.Serialize(car.GetComponent<CarPIDSteering>(), "targetVelocity", 20f);
		car.gameObject.SetActive(true);

		host.Wait(3f);
		Assert.Equal(20f, car.forwardVelocity, 1);
		host.Wait(2f);
		Assert.Equal(20f, car.rigidbody.velocity.z, 1);
		Assert.InRange(car.transform.position.x, -0.5f, 0.5f);
		Assert.True(car.transform.position.z > 60f);

		Object.Destroy(car.GetComponent<Driver>());
		for (int i = 0; i < 10; i++)
		{
			car.Steer(20f);
			host.Frame();
		}
		Assert.True(car.transform.forward.x > 0.05f);
		Assert.True(car.rigidbody.velocity.x > 0f);

		car.paused = true;
		Vector3 velocity = car.rigidbody.velocity, spin = car.rigidbody.angularVelocity;
		car.Steer(20f);
		car.PushForward(1f);
		host.Frame();
		Assert.Equal(velocity, car.rigidbody.velocity);
		Assert.Equal(spin, car.rigidbody.angularVelocity);
		Assert.False(car.GetComponentInChildren<SuspensionSpring>().enabled);
	}

	[Theory]
	[InlineData(typeof(CarStabilizer))]
	[InlineData(typeof(Stabilizer))]
	[InlineData(typeof(StabilizerStrict))]
	public void StabilisersPushTheBodyUpright(System.Type pStabilizer)
	{
		GameHost host = TestGame.Start();
		GameObject body = new GameObject("Body");
		body.AddComponent<Rigidbody>();
		body.AddComponent(pStabilizer);
		body.transform.rotation = Quaternion.AngleAxis(30f, Vector3.forward);
		host.Frame();
		host.Frame();
		Assert.True(body.GetComponent<Rigidbody>().angularVelocity.z < 0f);
	}
}
