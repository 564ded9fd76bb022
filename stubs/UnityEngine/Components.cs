// Stand-in for the Unity engine (UnityEngine): renderers, text, camera, colliders and ray casts, and
// sound. Nothing is drawn or heard: what is played is logged for the host.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public class Renderer : Component
	{
		public bool enabled = true;
		public int sortingOrder;
	}

	public class MeshRenderer : Renderer
	{
	}

	public class SpriteRenderer : Renderer
	{
	}

	public class TextMesh : Component
	{
		public string text = "";
		public Color color = Color.white;
		public int fontSize;
	}

	/// <summary>
	/// An orthographic camera looking along +z; orthographicSize is half the screen's height in world
	/// units.
	/// </summary>
	public class Camera : Behaviour
	{
		public float orthographicSize = 5f;

		public static Camera main
		{
			get
			{
				GameObject found = GameObject.FindWithTag("MainCamera");
				return found == null ? null : found.GetComponent<Camera>();
			}
		}

		private float unitsPerPixel
		{
			get { return 2f * orthographicSize / Screen.height; }
		}

		public Vector3 ScreenToWorldPoint(Vector3 point)
		{
			Vector3 c = transform.position;
			return new Vector3(c.x + (point.x - Screen.width / 2f) * unitsPerPixel, c.y + (point.y - Screen.height / 2f) * unitsPerPixel, c.z + point.z);
		}

		public Vector3 WorldToScreenPoint(Vector3 point)
		{
			Vector3 c = transform.position;
			return new Vector3((point.x - c.x) / unitsPerPixel + Screen.width / 2f, (point.y - c.y) / unitsPerPixel + Screen.height / 2f, point.z - c.z);
		}

		public Ray ScreenPointToRay(Vector3 point)
		{
			return new Ray(ScreenToWorldPoint(new Vector3(point.x, point.y, 0)), Vector3.forward);
		}
	}

	public struct Ray
	{
		public Vector3 origin;
		public Vector3 direction;

		public Ray(Vector3 origin, Vector3 direction)
		{
			this.origin = origin;
			this.direction = direction;
		}
	}

	public struct RaycastHit
	{
		public Transform transform;
		public float distance;
	}

	public class Collider : Component
	{
	}

	/// <summary>
	/// A box of size around its object, scaled with it; rotations are not applied.
	/// </summary>
	public class BoxCollider : Collider
	{
		public Vector3 size = new Vector3(1, 1, 1);
	}

	public static class Physics
	{
		/// <summary>
		/// Hits the nearest box ahead of a ray along +z (the camera's rays) that holds the ray's x and y.
		/// </summary>
		public static bool Raycast(Ray ray, out RaycastHit hitInfo)
		{
			hitInfo = new RaycastHit { distance = float.PositiveInfinity };
			foreach (GameObject go in Engine.objects)
			{
				BoxCollider box = go.GetComponent<BoxCollider>();
				if (box == null || !go.activeInHierarchy) continue;
				Vector3 center = go.transform.position;
				Vector3 half = Vector3.Scale(box.size, go.transform.lossyScale) * 0.5f;
				float distance = center.z - Math.Abs(half.z) - ray.origin.z;
				if (Math.Abs(ray.origin.x - center.x) <= Math.Abs(half.x) && Math.Abs(ray.origin.y - center.y) <= Math.Abs(half.y)
					&& distance >= 0 && distance < hitInfo.distance)
					hitInfo = new RaycastHit { transform = go.transform, distance = distance };
			}
			return hitInfo.transform != null;
		}
	}

	public class AudioClip : Object
	{
		public AudioClip(string name)
		{
			this.name = name;
		}
	}

	public class AudioSource : Behaviour
	{
		/// <summary>
		/// Logs the clip's name for the host, as "sound NAME".
		/// </summary>
		public void PlayOneShot(AudioClip clip)
		{
			Debug.Log("sound " + clip.name);
		}
	}

	/// <summary>
	/// What the scene view would draw: each shape is kept until the next Engine.DrawGizmos, which returns them.
	/// </summary>
	public static class Gizmos
	{
		public struct Shape
		{
			public string kind;
			public Vector3 center;
			public Vector3 size;
			public Color color;
		}

		internal static readonly List<Shape> drawn = new List<Shape>();
		public static Color color = Color.white;

		public static void DrawWireSphere(Vector3 center, float radius)
		{
			drawn.Add(new Shape { kind = "WireSphere", center = center, size = new Vector3(radius, radius, radius), color = color });
		}

		public static void DrawCube(Vector3 center, Vector3 size)
		{
			drawn.Add(new Shape { kind = "Cube", center = center, size = size, color = color });
		}
	}
}
