// Stand-in for the Unity engine (UnityEngine): position, rotation, scale and the parent/children hierarchy.
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
	public class Transform : Component, IEnumerable
	{
		internal Transform _parent;
		internal List<Transform> _children = new List<Transform>();
		internal Vector3 _localPosition = Vector3.zero;
		internal Quaternion _localRotation = Quaternion.identity;
		internal Vector3 _localScale = Vector3.one;

		internal Transform()
		{
		}

		#region Hierarchy
		public Transform parent
		{
			get { return _parent; }
			set
			{
				if (ReferenceEquals(value, _parent)) return;
				Vector3 worldPosition = position;
				Quaternion worldRotation = rotation;
				Vector3 worldScale = lossyScale;
				if (_parent != null) _parent._children.Remove(this);
				_parent = value;
				if (value != null) value._children.Add(this);
				position = worldPosition;
				rotation = worldRotation;
				_localScale = value == null ? worldScale : Divide(worldScale, value.lossyScale);
				Host.RefreshHierarchy(gameObject);
			}
		}

		public Transform Find(string pName)
		{
			Transform current = this;
			foreach (string part in pName.Split('/'))
			{
				current = current._children.Find(child => child.name == part);
				if (current == null) return null;
			}
			return current;
		}

		/// <summary>
		/// Iterates a copy of the child list, so children can be reparented or destroyed mid-loop
		/// without skips; Unity's enumerator walks the live children by index and skips entries
		/// when children are removed.
		/// </summary>
		public IEnumerator GetEnumerator()
		{
			return _children.ToArray().GetEnumerator();
		}
		#endregion

		#region Local space
		public Vector3 localPosition
		{
			get { return _localPosition; }
			set { _localPosition = value; }
		}

		public Quaternion localRotation
		{
			get { return _localRotation; }
			set { _localRotation = value; }
		}

		public Vector3 localScale
		{
			get { return _localScale; }
			set { _localScale = value; }
		}

		public Vector3 localEulerAngles
		{
			get { return _localRotation.eulerAngles; }
			set { _localRotation = Quaternion.Euler(value.x, value.y, value.z); }
		}
		#endregion

		#region World space
		public Vector3 position
		{
			get { return _parent == null ? _localPosition : _parent.TransformPoint(_localPosition); }
			set { _localPosition = _parent == null ? value : _parent.InverseTransformPoint(value); }
		}

		public Quaternion rotation
		{
			get { return _parent == null ? _localRotation : _parent.rotation * _localRotation; }
			set { _localRotation = _parent == null ? value : Quaternion.Inverse(_parent.rotation) * value; }
		}

		public Vector3 eulerAngles
		{
			get { return rotation.eulerAngles; }
			set { rotation = Quaternion.Euler(value.x, value.y, value.z); }
		}

		public Vector3 lossyScale
		{
			// Scales multiply component by component without regard to rotation, so under a
			// rotated, non-uniformly scaled parent this can differ from Unity's lossyScale.
			get { return _parent == null ? _localScale : Multiply(_parent.lossyScale, _localScale); }
		}

		public Vector3 forward
		{
			get { return rotation * Vector3.forward; }
		}

		public Vector3 right
		{
			get { return rotation * Vector3.right; }
		}

		public Vector3 up
		{
			get { return rotation * Vector3.up; }
		}

		public Vector3 TransformPoint(Vector3 pPosition)
		{
			Vector3 local = _localPosition + _localRotation * Multiply(_localScale, pPosition);
			return _parent == null ? local : _parent.TransformPoint(local);
		}

		internal Vector3 InverseTransformPoint(Vector3 pPosition)
		{
			Vector3 local = _parent == null ? pPosition : _parent.InverseTransformPoint(pPosition);
			return Divide(Quaternion.Inverse(_localRotation) * (local - _localPosition), _localScale);
		}

		public void LookAt(Vector3 pWorldPosition)
		{
			Vector3 direction = pWorldPosition - position;
			double flat = Math.Sqrt(direction.x * direction.x + direction.z * direction.z);
			if (flat == 0 && direction.y == 0) return;
			float yaw = (float)(Math.Atan2(direction.x, direction.z) * 180.0 / Math.PI);
			float pitch = (float)(-Math.Atan2(direction.y, flat) * 180.0 / Math.PI);
			rotation = Quaternion.Euler(pitch, yaw, 0f);
		}

		private static Vector3 Multiply(Vector3 pA, Vector3 pB)
		{
			return new Vector3(pA.x * pB.x, pA.y * pB.y, pA.z * pB.z);
		}

		private static Vector3 Divide(Vector3 pA, Vector3 pB)
		{
			return new Vector3(pA.x / pB.x, pA.y / pB.y, pA.z / pB.z);
		}
		#endregion
	}
}
