// Stand-in for the Unity engine (UnityEngine): the transform hierarchy. World positions follow the
// parents' positions and scales; rotations are kept as angles and move nothing, as nothing is drawn.
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
	public class Transform : Component, IEnumerable
	{
		private Transform parentTransform;
		private readonly List<Transform> children = new List<Transform>();
		private Vector3 local;
		private Vector3 angles;
		private Vector3 scale = new Vector3(1, 1, 1);

		public Transform parent
		{
			get { return parentTransform; }
			set
			{
				// Keeps the world position and scale, as the engine does.
				Vector3 world = position;
				Vector3 worldScale = lossyScale;
				attach(value);
				position = world;
				localScale = parentTransform == null ? worldScale : Vector3.divide(worldScale, parentTransform.lossyScale);
			}
		}

		internal void attach(Transform newParent)
		{
			if (parentTransform != null) parentTransform.children.Remove(this);
			parentTransform = newParent;
			if (newParent != null) newParent.children.Add(this);
		}

		public Vector3 localPosition
		{
			get { return local; }
			set { local = value; }
		}

		public Vector3 position
		{
			get { return parentTransform == null ? local : parentTransform.position + Vector3.Scale(parentTransform.lossyScale, local); }
			set { local = parentTransform == null ? value : Vector3.divide(value - parentTransform.position, parentTransform.lossyScale); }
		}

		public Vector3 localScale
		{
			get { return scale; }
			set { scale = value; }
		}

		public Vector3 lossyScale
		{
			get { return parentTransform == null ? scale : Vector3.Scale(parentTransform.lossyScale, scale); }
		}

		/// <summary>
		/// Each angle is kept in 0..360.
		/// </summary>
		public Vector3 localEulerAngles
		{
			get { return angles; }
			set { angles = new Vector3(wrap(value.x), wrap(value.y), wrap(value.z)); }
		}

		public Quaternion localRotation
		{
			get { return Quaternion.Euler(angles); }
			set { localEulerAngles = value.angles; }
		}

		private static float wrap(float angle)
		{
			angle %= 360f;
			return angle < 0 ? angle + 360f : angle;
		}

		public int childCount
		{
			get { return children.Count; }
		}

		public Transform GetChild(int index)
		{
			return children[index];
		}

		/// <summary>
		/// A direct child by name, or a path such as "a/b".
		/// </summary>
		public Transform FindChild(string path)
		{
			Transform t = this;
			foreach (string part in path.Split('/'))
			{
				t = t.children.Find(c => c.name == part);
				if (t == null) return null;
			}
			return t;
		}

		public IEnumerator GetEnumerator()
		{
			return new List<Transform>(children).GetEnumerator();
		}
	}
}
