/*
 * Tests the car physics and the traffic. The checks cover PID terms, a BoxCar held at a target
 * speed by CarPIDSteering, steering and pausing, and Traffic cars that a ChunkTraveller streams
 * along a road, returning them to a TrafficPool and taking them out again. Car builds an inactive
 * car whose four suspension springs are written into BoxCar's wheels field. Road builds the
 * streamed road around a kinematic runner with a one-car pool. The last test plays a traffic car
 * in a real level.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class VehicleTests
{
	// Drives as PlayerAnimal.Drive does, along the road (+Z).
	public class Driver : MonoBehaviour
	{
		void FixedUpdate()
		{
			// Runs on each physics step, so the steering corrects toward +Z at the fixed time
			// step.
			GetComponent<CarPIDSteering>().UpdateSteer(GetComponent<BoxCar>(), Vector3.forward, Time.fixedDeltaTime);
		}
	}

	static BoxCar Car(string pName)
	{
		GameObject car = new GameObject(pName);
		// Stays inactive until every component it needs has been added and serialized.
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
		// The wheels field is filled through serialization, as a scene would set it.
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

		// After 3 s the car holds 20 along the road, and 2 s later it still drives straight,
		// within half a metre of x 0.
		host.Wait(3f);
		Assert.Equal(20f, car.forwardVelocity, 1);
		host.Wait(2f);
		Assert.Equal(20f, car.rigidbody.velocity.z, 1);
		Assert.InRange(car.transform.position.x, -0.5f, 0.5f);

		// With the Driver gone, nothing holds the heading, so ten frames of right steer turn the
		// car and its velocity toward +X.
		Object.Destroy(car.GetComponent<Driver>());
		for (int i = 0; i < 10; i++)
		{
			car.Steer(20f);
			host.Frame();
		}
		Assert.True(car.transform.forward.x > 0.05f);
		Assert.True(car.rigidbody.velocity.x > 0f);

		// While paused, steering and pushing leave velocity and spin as they were, and the
		// suspension springs are disabled.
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
	[InlineData(-9f, 15f)]
	[InlineData(3f, -30f)]
	public void TrafficDrivesItsLaneAtItsSpeedOnAcrossChunks(float pLane, float pSpeed)
	{
		GameHost host = TestGame.Start();
		Rigidbody runner;
		Traffic car;
		ChunkTraveller traveller = Road(out runner, out car);
		// The car joins chunk 1 in the given lane, and the sign of its speed gives its direction
		// along Z.
		car.Connect(traveller, Object.FindObjectOfType<ChunkSpawnerGraphic>().chunks[1], pLane, 25f);
		host.Wait(4f);
		Assert.False(car.isPooled);
		Assert.Equal(pSpeed, car.rigidbody.velocity.z, 0);
		Assert.Equal(pLane, car.transform.position.x, 0);
		// The car must be more than 25 past z 65 in its direction of travel: at speed 15, z above
		// 90; at speed -30, z below 40.
		Assert.True((car.transform.position.z - 65f) * pSpeed > 25f * Mathf.Abs(pSpeed));
	}

	[Theory]
	[InlineData("fall")]
	[InlineData("passed")]
	[InlineData("road end")]
	public void TrafficReturnsToThePoolAndComesBackOnANewChunk(string pHow)
	{
		GameHost host = TestGame.Start();
		Rigidbody runner;
		Traffic car;
		ChunkTraveller traveller = Road(out runner, out car);
		// The "road end" case joins chunk 0 and needs no push. The other cases join chunk 1, and
		// then either the car drops to y -11 or the runner passes it.
		car.Connect(traveller, Object.FindObjectOfType<ChunkSpawnerGraphic>().chunks[pHow == "road end" ? 0 : 1], 3f, 1f);
		host.Frame();
		switch (pHow)
		{
			case "fall":
				car.transform.position = Vector3.down * 11f;
				break;
			case "passed":
				runner.transform.position = Vector3.forward * 100f;
				break;
		}
		host.Wait(0.5f);
		Assert.True(car.isPooled);
		Assert.False(car.gameObject.activeSelf);
		// Moving the runner on another 100 streams in a new chunk, which takes the one pooled car
		// back out.
		runner.transform.position += Vector3.forward * 100f;
		host.Frame();
		Assert.False(car.isPooled);
		Assert.True(car.gameObject.activeSelf);
	}

	[Fact]
	public void ATrafficCarInALevelFromTheStartDrivesAndIsHitDamagingThePlayerThenFadesBackToThePool()
	{
		GameHost host = PlayTests.StartLevel();
		GameSession game = TestGame.session.gameSession;
		host.Wait(2f);
		// Two seconds into the level, a traffic car is driving at 15 or more along Z.
		Assert.Contains(Object.FindObjectsOfType<Traffic>(), p => p.name == "OnRoadVehicle01(Clone)" && !p.isPooled && Mathf.Abs(p.rigidbody.velocity.z) >= 15f);
		float stamina = game.stamina;
		host.Run("hit OnRoadVehicle01(Clone)");
		Assert.Equal(stamina + game.POACHER_CAR_DAMAGE, game.stamina, 2);
		// The one NPCCollisionHandler that damaged the player belongs to the car that was hit, and
		// 1.1 s later that car is back in the pool and inactive.
		Traffic car = Object.FindObjectsOfType<NPCCollisionHandler>().Single(p => p.damagedPlayer).GetComponent<Traffic>();
		host.Wait(1.1f);
		Assert.True(car.isPooled);
		Assert.False(car.gameObject.activeSelf);
	}

	// A road of 50 m chunks streamed around a runner standing at the start, with a pool of one traffic car.
	static ChunkTraveller Road(out Rigidbody pRunner, out Traffic pCar)
	{
		BoxCar car = Car("Traffic");
		car.gameObject.AddComponent<BoxCollider>();
		Material paint = new Material();
		paint.SetFloat("_Alpha", 1f);
		paint.SetFloat("_TintColor", 1f);
		car.gameObject.AddComponent<MeshRenderer>().material = paint;
		car.gameObject.AddComponent<NPCCollisionHandler>();
		car.gameObject.AddComponent<Traffic>();
		// Registered under Prefabs/Traffic and also used as the pool's car prefab.
		Host.RegisterResource("Prefabs/Traffic", car.gameObject);
		car.gameObject.SetActive(true);
		GameObject root = new GameObject("GameRoot");
		pRunner = new GameObject("Runner").AddComponent<Rigidbody>();
		pRunner.isKinematic = true;
		ChunkTraveller traveller = new GameObject("ChunkTraveller").AddComponent<ChunkTraveller>();
		traveller.transform.parent = root.transform;
		TrafficPool pool = traveller.GetComponent<TrafficPool>();
		pool.carPrefab = car.gameObject;
		// With a pool of one car, a car returned to the pool is the same car that comes back.
		pool.size = 1;
		traveller.Setup(null, null, new GameObject("Level").AddComponent<ChunkSpawnerDifficulty>(), new GameObject("Theme").AddComponent<ChunkSpawnerGraphic>(), pRunner, 500f);
		pCar = Object.FindObjectOfType<Traffic>();
		return traveller;
	}
}
