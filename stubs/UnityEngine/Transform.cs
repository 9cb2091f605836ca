// Stands in for the Unity engine's Transform: a parent/child tree with local and world position, rotation and scale;
// setting parent keeps the world pose.
using System.Collections.Generic;

namespace UnityEngine
{
	public enum Space { World = 0, Self = 1 }

	public class Transform : Component
	{
		Vector3 mLocalPosition;
		Quaternion mLocalRotation = Quaternion.identity;
		Vector3 mLocalScale = Vector3.one;
		Transform mParent;
		internal List<Transform> children = new List<Transform>();

		public Vector3 localPosition { get { return mLocalPosition; } set { mLocalPosition = value; } }
		public Quaternion localRotation { get { return mLocalRotation; } set { mLocalRotation = value; } }
		public Vector3 localScale { get { return mLocalScale; } set { mLocalScale = value; } }

		public Vector3 position
		{
			get { return mParent == null ? mLocalPosition : mParent.TransformPoint(mLocalPosition); }
			set { mLocalPosition = mParent == null ? value : mParent.InverseTransformPoint(value); }
		}
		public Quaternion rotation
		{
			get { return mParent == null ? mLocalRotation : mParent.rotation * mLocalRotation; }
			set { mLocalRotation = mParent == null ? value : Quaternion.Inverse(mParent.rotation) * value; }
		}
		/// <summary>
		/// Parent and local scales are multiplied axis by axis, with rotation ignored. Unity
		/// derives lossyScale from the whole matrix, so the two differ under a rotated parent with
		/// non-uniform scale.
		/// </summary>
		public Vector3 lossyScale { get { return mParent == null ? mLocalScale : Vector3.Scale(mParent.lossyScale, mLocalScale); } }

		public Vector3 forward { get { return rotation * Vector3.forward; } set { rotation = Quaternion.LookRotation(value); } }
		public Vector3 up { get { return rotation * Vector3.up; } set { rotation = Quaternion.FromToRotation(Vector3.up, value); } }
		public Vector3 right { get { return rotation * Vector3.right; } set { rotation = Quaternion.FromToRotation(Vector3.right, value); } }

		public Vector3 TransformPoint(Vector3 p)
		{
			Vector3 q = mLocalPosition + mLocalRotation * Vector3.Scale(mLocalScale, p);
			return mParent == null ? q : mParent.TransformPoint(q);
		}
		public Vector3 InverseTransformPoint(Vector3 p)
		{
			Vector3 q = mParent == null ? p : mParent.InverseTransformPoint(p);
			q = Quaternion.Inverse(mLocalRotation) * (q - mLocalPosition);
			return new Vector3(Div(q.x, mLocalScale.x), Div(q.y, mLocalScale.y), Div(q.z, mLocalScale.z));
		}
		public Vector3 TransformDirection(Vector3 d) { return rotation * d; }
		static float Div(float a, float b) { return b == 0f ? 0f : a / b; }

		/// <summary>
		/// As in Unity, setting the parent keeps the world pose, but this stub sends no
		/// OnTransformParentChanged or OnTransformChildrenChanged message, which Unity would send
		/// on reparenting.
		/// </summary>
		public Transform parent
		{
			get { return mParent; }
			set { SetParentKeepWorld(value); }
		}
		void SetParentKeepWorld(Transform p)
		{
			if (ReferenceEquals(p, mParent)) return;
			for (Transform t = p; t != null; t = t.mParent)
				if (ReferenceEquals(t, this)) { Debug.LogError("Cannot parent a transform under itself"); return; }
			GameObject go = gameObject;
			bool was = World.IsLive(go);
			Vector3 wp = position, ws = lossyScale;
			Quaternion wr = rotation;
			if (mParent != null) mParent.children.Remove(this);
			mParent = p;
			if (p != null) p.children.Add(this);
			position = wp;
			rotation = wr;
			Vector3 ps = p == null ? Vector3.one : p.lossyScale;
			mLocalScale = new Vector3(Div(ws.x, ps.x), Div(ws.y, ps.y), Div(ws.z, ps.z));
			bool now = World.IsLive(go);
			if (was != now)
			{
				if (now) World.Activate(go);
				else World.Deactivate(go);
			}
		}
		// used by Instantiate: plain link without pose or activation changes
		internal void LinkParent(Transform p)
		{
			mParent = p;
			p.children.Add(this);
		}
		internal void Unlink()
		{
			if (mParent != null) mParent.children.Remove(this);
			mParent = null;
		}

		public Transform root
		{
			get
			{
				Transform t = this;
				while (t.mParent != null) t = t.mParent;
				return t;
			}
		}
		public int childCount { get { return children.Count; } }
		public Transform GetChild(int index) { return children[index]; }
		public void DetachChildren()
		{
			foreach (Transform c in children.ToArray()) c.parent = null;
		}
		// true for the transform itself too
		public bool IsChildOf(Transform parent)
		{
			for (Transform t = this; t != null; t = t.mParent)
				if (t == parent) return true;
			return false;
		}

		public void LookAt(Vector3 worldPosition) { LookAt(worldPosition, Vector3.up); }
		public void LookAt(Vector3 worldPosition, Vector3 worldUp)
		{
			Vector3 d = worldPosition - position;
			if (d.sqrMagnitude > 1E-10f) rotation = Quaternion.LookRotation(d, worldUp);
		}

		public void Translate(Vector3 translation) { Translate(translation, Space.Self); }
		public void Translate(Vector3 translation, Space relativeTo)
		{
			position += relativeTo == Space.Self ? TransformDirection(translation) : translation;
		}
		public void RotateAround(Vector3 point, Vector3 axis, float angle)
		{
			Quaternion q = Quaternion.AngleAxis(angle, axis);
			position = point + q * (position - point);
			rotation = q * rotation;
		}
	}
}
