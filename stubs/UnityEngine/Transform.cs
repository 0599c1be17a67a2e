// Stand-in for the Unity 4 engine: Transform (hierarchy and world/local position, rotation, scale).
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
	public class Transform : Component, IEnumerable
	{
		[NonSerialized] internal Transform parentRaw;
		[NonSerialized] internal readonly List<Transform> children = new List<Transform>();
		Vector3 mLocalPosition = Vector3.zero, mLocalScale = Vector3.one;
		Quaternion mLocalRotation = Quaternion.identity;

		public Vector3 localPosition { get { return mLocalPosition; } set { mLocalPosition = value; } }
		public Quaternion localRotation { get { return mLocalRotation; } set { mLocalRotation = value; } }
		public Vector3 localScale { get { return mLocalScale; } set { mLocalScale = value; } }

		public Vector3 position
		{
			get { return parentRaw == null ? mLocalPosition : parentRaw.TransformPoint(mLocalPosition); }
			set { mLocalPosition = parentRaw == null ? value : parentRaw.InverseTransformPoint(value); }
		}
		public Quaternion rotation
		{
			get { return parentRaw == null ? mLocalRotation : parentRaw.rotation * mLocalRotation; }
			set { mLocalRotation = parentRaw == null ? value : Quaternion.Inverse(parentRaw.rotation) * value; }
		}
		public Vector3 eulerAngles { get { return rotation.eulerAngles; } set { rotation = Quaternion.Euler(value); } }
		/// <summary>
		/// This stub combines scales axis by axis and ignores rotation. Under a rotated parent with
		/// non-uniform scale, it therefore gives other values than Unity's lossyScale, which takes
		/// the parent's rotation into account.
		/// </summary>
		public Vector3 lossyScale { get { return parentRaw == null ? mLocalScale : Vector3.Scale(parentRaw.lossyScale, mLocalScale); } }

		public Vector3 TransformPoint(Vector3 p)
		{
			Vector3 v = mLocalPosition + mLocalRotation * Vector3.Scale(mLocalScale, p);
			return parentRaw == null ? v : parentRaw.TransformPoint(v);
		}
		public Vector3 InverseTransformPoint(Vector3 p)
		{
			Vector3 v = Quaternion.Inverse(mLocalRotation) * ((parentRaw == null ? p : parentRaw.InverseTransformPoint(p)) - mLocalPosition);
			return new Vector3(Div(v.x, mLocalScale.x), Div(v.y, mLocalScale.y), Div(v.z, mLocalScale.z));
		}
		static float Div(float a, float b) { return b == 0f ? 0f : a / b; }

		public void Translate(Vector3 translation) { position += rotation * translation; }
		public void Translate(float x, float y, float z) { Translate(new Vector3(x, y, z)); }

		// Like Unity's parent setter: the world position, rotation and scale stay.
		public Transform parent
		{
			get { return parentRaw; }
			set { SetParent(value, true); }
		}

		public void SetParent(Transform value, bool worldPositionStays)
		{
			if (value == parentRaw) return;
			for (Transform p = value; p != null; p = p.parentRaw)
				if (p == this) return;
			Vector3 pos = position, scale = lossyScale;
			Quaternion rot = rotation;
			bool before = gameObject.activeInHierarchy;
			if (parentRaw != null) parentRaw.children.Remove(this);
			parentRaw = value;
			if (value != null) value.children.Add(this);
			if (worldPositionStays)
			{
				position = pos;
				rotation = rot;
				Vector3 ps = value == null ? Vector3.one : value.lossyScale;
				mLocalScale = new Vector3(Div(scale.x, ps.x), Div(scale.y, ps.y), Div(scale.z, ps.z));
			}
			World.HierarchyActiveChanged(gameObject, before);
		}

		public Transform root { get { return parentRaw == null ? this : parentRaw.root; } }
		public int childCount { get { return children.Count; } }
		public bool IsChildOf(Transform p)
		{
			for (Transform t = this; t != null; t = t.parentRaw)
				if (t == p) return true;
			return false;
		}

		// Walks the children by index, as Unity's enumerator does.
		public IEnumerator GetEnumerator()
		{
			for (int i = 0; i < children.Count; i++)
				yield return children[i];
		}
	}
}
