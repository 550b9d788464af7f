// Stand-in for UnityEngine.Transform: the parent/child hierarchy with local position and scale.
// World position = parent's world position + parent's lossy scale * localPosition (no rotation).
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
	public class Transform : Component, IEnumerable
	{
		internal Transform parentTransform;
		internal List<Transform> childList = new List<Transform>();

		public Vector3 localPosition { get; set; }
		public Vector3 localScale { get; set; } = Vector3.one;

		// Re-parents keeping the world position.
		public Transform parent
		{
			get { return parentTransform; }
			set
			{
				Vector3 world = position;
				AttachTo(value);
				position = world;
				Engine.Sync(gameObject);
			}
		}

		// Re-parents without keeping the world position and without lifecycle messages.
		internal void AttachTo(Transform newParent)
		{
			if (parentTransform != null) parentTransform.childList.Remove(this);
			parentTransform = newParent;
			if (newParent != null) newParent.childList.Add(this);
		}

		public Transform root
		{
			get
			{
				Transform t = this;
				while (t.parentTransform != null) t = t.parentTransform;
				return t;
			}
		}

		public Vector3 lossyScale
		{
			get
			{
				Vector3 s = localScale;
				for (Transform t = parentTransform; t != null; t = t.parentTransform) s = Vector3.Scale(s, t.localScale);
				return s;
			}
		}

		public Vector3 position
		{
			get
			{
				if (parentTransform == null) return localPosition;
				return parentTransform.position + Vector3.Scale(parentTransform.lossyScale, localPosition);
			}
			set
			{
				if (parentTransform == null)
				{
					localPosition = value;
					return;
				}
				Vector3 s = parentTransform.lossyScale;
				Vector3 d = value - parentTransform.position;
				localPosition = new Vector3(s.x != 0 ? d.x / s.x : 0, s.y != 0 ? d.y / s.y : 0, s.z != 0 ? d.z / s.z : 0);
			}
		}

		public int GetChildCount()
		{
			return childList.Count;
		}

		public Transform GetChild(int index)
		{
			return childList[index];
		}

		// A direct child by name; "a/b" walks down a path.
		public Transform FindChild(string name)
		{
			Transform t = this;
			foreach (string part in name.Split('/'))
			{
				Transform found = null;
				foreach (Transform child in t.childList)
				{
					if (child.gameObject.name == part)
					{
						found = child;
						break;
					}
				}
				if (found == null) return null;
				t = found;
			}
			return t;
		}

		public IEnumerator GetEnumerator()
		{
			return childList.ToArray().GetEnumerator();
		}
	}
}
