// Stand-in for the Unity engine (UnityEngine): a body that integrates its forces and velocity into its transform each fixed step (no gravity, no collisions).
using System.Collections.Generic;

namespace UnityEngine
{
	public class Rigidbody : Component
	{
		static readonly List<Rigidbody> _bodies = new List<Rigidbody>();

		Vector3 _acceleration;
		Vector3 _velocityChange;
		Vector3 _angularAcceleration;
		Vector3 _angularVelocityChange;

		public Rigidbody()
		{
			mass = 1f;
			useGravity = true;
			_bodies.Add(this);
		}

		public Vector3 velocity { get; set; }
		public Vector3 angularVelocity { get; set; }
		public float mass { get; set; }
		public Vector3 centerOfMass { get; set; }
		public bool isKinematic { get; set; }
		public bool useGravity { get; set; }

		public Vector3 worldCenterOfMass { get { return transform.TransformPoint(centerOfMass); } }

		public Vector3 GetPointVelocity(Vector3 pWorldPoint)
		{
			return velocity + Vector3.Cross(angularVelocity, pWorldPoint - worldCenterOfMass);
		}

		#region Forces
		public void AddForce(Vector3 pForce) { AddForce(pForce, ForceMode.Force); }

		public void AddForce(Vector3 pForce, ForceMode pMode)
		{
			Accumulate(pForce, pMode, ref _acceleration, ref _velocityChange);
		}

		public void AddForceAtPosition(Vector3 pForce, Vector3 pPosition) { AddForceAtPosition(pForce, pPosition, ForceMode.Force); }

		public void AddForceAtPosition(Vector3 pForce, Vector3 pPosition, ForceMode pMode)
		{
			AddForce(pForce, pMode);
			AddTorque(Vector3.Cross(pPosition - worldCenterOfMass, pForce), pMode);
		}

		public void AddTorque(Vector3 pTorque) { AddTorque(pTorque, ForceMode.Force); }

		public void AddTorque(Vector3 pTorque, ForceMode pMode)
		{
			// Torque is divided by mass like a force, so turning ignores the inertia tensor, which
			// Unity's Rigidbody uses for angular acceleration.
			Accumulate(pTorque, pMode, ref _angularAcceleration, ref _angularVelocityChange);
		}

		public void AddRelativeTorque(Vector3 pTorque) { AddRelativeTorque(pTorque, ForceMode.Force); }

		public void AddRelativeTorque(Vector3 pTorque, ForceMode pMode)
		{
			AddTorque(transform.rotation * pTorque, pMode);
		}

		public void AddExplosionForce(float pExplosionForce, Vector3 pExplosionPosition, float pExplosionRadius, float pUpwardsModifier, ForceMode pMode)
		{
			Vector3 direction = worldCenterOfMass - (pExplosionPosition - Vector3.up * pUpwardsModifier);
			float distance = direction.magnitude;
			if (pExplosionRadius > 0f && distance > pExplosionRadius) return;
			float falloff = pExplosionRadius > 0f ? 1f - distance / pExplosionRadius : 1f;
			AddForce(direction.normalized * (pExplosionForce * falloff), pMode);
		}

		void Accumulate(Vector3 pAmount, ForceMode pMode, ref Vector3 pPerSecond, ref Vector3 pAtOnce)
		{
			// ForceMode.Acceleration matches no case and is dropped, whereas Unity applies it as
			// an acceleration that ignores mass.
			switch (pMode)
			{
				case ForceMode.Force: pPerSecond += pAmount / mass; break;
				case ForceMode.Impulse: pAtOnce += pAmount / mass; break;
				case ForceMode.VelocityChange: pAtOnce += pAmount; break;
			}
		}
		#endregion

		internal static void StepAll(float pDeltaTime)
		{
			_bodies.RemoveAll(pBody => pBody == null);
			foreach (Rigidbody body in _bodies.ToArray())
			{
				if (!body.gameObject._isPrefab && body.gameObject.activeInHierarchy && !body.isKinematic) body.Step(pDeltaTime);
			}
		}

		void Step(float pDeltaTime)
		{
			velocity += _acceleration * pDeltaTime + _velocityChange;
			angularVelocity += _angularAcceleration * pDeltaTime + _angularVelocityChange;
			_acceleration = _velocityChange = _angularAcceleration = _angularVelocityChange = Vector3.zero;

			Vector3 center = worldCenterOfMass;
			Quaternion turn = Quaternion.AngleAxis(angularVelocity.magnitude * pDeltaTime * Mathf.Rad2Deg, angularVelocity);
			transform.rotation = turn * transform.rotation;
			transform.position = center + turn * (transform.position - center) + velocity * pDeltaTime;
		}
	}
}
