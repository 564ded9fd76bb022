// Stand-in for the Unity engine (UnityEngine): objects, components and behaviours, with the engine's
// null rules, finding, instantiating and destroying. Only what src/ and the host call.
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
	/// <summary>
	/// Base of everything the engine owns. A destroyed object compares equal to null, as in the engine.
	/// </summary>
	public class Object
	{
		internal bool destroyed;
		private string objectName;

		public string name
		{
			get { Component c = this as Component; return c != null ? c.gameObject.name : objectName; }
			set { Component c = this as Component; if (c != null) c.gameObject.name = value; else objectName = value; }
		}

		public static bool operator ==(Object a, Object b)
		{
			bool aNull = (object)a == null || a.destroyed;
			bool bNull = (object)b == null || b.destroyed;
			if (aNull || bNull) return aNull && bNull;
			return ReferenceEquals(a, b);
		}

		public static bool operator !=(Object a, Object b)
		{
			return !(a == b);
		}

		public static implicit operator bool(Object o)
		{
			return o != null;
		}

		public override bool Equals(object other)
		{
			return other is Object && this == (Object)other;
		}

		public override int GetHashCode()
		{
			return base.GetHashCode();
		}

		/// <summary>
		/// Takes effect at the end of the frame; a GameObject goes with all its children.
		/// </summary>
		public static void Destroy(Object obj)
		{
			Engine.destroyLater(obj);
		}

		public static void DontDestroyOnLoad(Object obj)
		{
			GameObject go = obj as GameObject ?? ((Component)obj).gameObject;
			go.keptOnLoad = true;
		}

		/// <summary>
		/// Copies a whole hierarchy with its components' field values; the copy is named "NAME(Clone)".
		/// </summary>
		public static Object Instantiate(Object original)
		{
			return Engine.instantiate((GameObject)original, null);
		}

		public static Object Instantiate(Object original, Vector3 position, Quaternion rotation)
		{
			return Engine.instantiate((GameObject)original, (Transform t) => { t.position = position; t.localRotation = rotation; });
		}

		internal Object copy()
		{
			return (Object)MemberwiseClone();
		}
	}

	public sealed class GameObject : Object
	{
		internal readonly List<Component> components = new List<Component>();
		internal bool activeSelf = true;
		internal bool inScene;
		internal bool keptOnLoad;
		public string tag = "Untagged";
		public readonly Transform transform;

		/// <summary>
		/// A new object joins the scene, except while the host builds a template.
		/// </summary>
		public GameObject(string name)
		{
			this.name = name;
			transform = new Transform();
			transform.gameObject = this;
			components.Add(transform);
			if (!Engine.buildingTemplate)
			{
				inScene = true;
				Engine.objects.Add(this);
			}
		}

		public bool activeInHierarchy
		{
			get { return !destroyed && activeSelf && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); }
		}

		public Renderer renderer
		{
			get { return GetComponent<Renderer>(); }
		}

		public void SetActive(bool value)
		{
			activeSelf = value;
		}

		public T GetComponent<T>() where T : class
		{
			foreach (Component c in components)
				if (c is T && !c.destroyed) return c as T;
			return null;
		}

		public T[] GetComponents<T>() where T : class
		{
			List<T> found = new List<T>();
			foreach (Component c in components)
				if (c is T && !c.destroyed) found.Add(c as T);
			return found.ToArray();
		}

		public T GetComponentInChildren<T>() where T : class
		{
			T[] all = GetComponentsInChildren<T>();
			return all.Length > 0 ? all[0] : null;
		}

		/// <summary>
		/// This object first, then its active descendants, depth first.
		/// </summary>
		public T[] GetComponentsInChildren<T>() where T : class
		{
			List<T> found = new List<T>(GetComponents<T>());
			foreach (Transform child in transform)
				if (child.gameObject.activeInHierarchy) found.AddRange(child.gameObject.GetComponentsInChildren<T>());
			return found.ToArray();
		}

		public T GetComponentInParent<T>() where T : class
		{
			T[] all = GetComponentsInParent<T>();
			return all.Length > 0 ? all[0] : null;
		}

		/// <summary>
		/// This object first, then each parent up to the root.
		/// </summary>
		public T[] GetComponentsInParent<T>() where T : class
		{
			List<T> found = new List<T>();
			for (Transform t = transform; t != null; t = t.parent)
				found.AddRange(t.gameObject.GetComponents<T>());
			return found.ToArray();
		}

		/// <summary>
		/// Gives each public array field an empty array, as the engine's serialiser does, and runs
		/// Awake at once on a scene object, as the engine does.
		/// </summary>
		public T AddComponent<T>() where T : Component, new()
		{
			T c = new T();
			foreach (System.Reflection.FieldInfo f in typeof(T).GetFields(System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.Instance))
				if (f.FieldType.IsArray && f.GetValue(c) == null)
					f.SetValue(c, Array.CreateInstance(f.FieldType.GetElementType(), 0));
			c.gameObject = this;
			components.Add(c);
			MonoBehaviour b = c as MonoBehaviour;
			if (b != null && inScene)
			{
				Engine.behaviours.Add(b);
				if (activeInHierarchy) Engine.call(b, "Awake");
			}
			return c;
		}

		public void SendMessage(string methodName, object value = null)
		{
			foreach (MonoBehaviour b in GetComponents<MonoBehaviour>())
				Engine.call(b, methodName, value);
		}

		/// <summary>
		/// Active scene objects only.
		/// </summary>
		public static GameObject Find(string name)
		{
			return Engine.objects.Find(o => o.name == name && o.activeInHierarchy);
		}

		public static GameObject FindWithTag(string tag)
		{
			return Engine.objects.Find(o => o.tag == tag && o.activeInHierarchy);
		}
	}

	public class Component : Object
	{
		public GameObject gameObject { get; internal set; }

		public Transform transform
		{
			get { return gameObject.transform; }
		}

		public T GetComponent<T>() where T : class
		{
			return gameObject.GetComponent<T>();
		}

		public T[] GetComponents<T>() where T : class
		{
			return gameObject.GetComponents<T>();
		}

		public T GetComponentInChildren<T>() where T : class
		{
			return gameObject.GetComponentInChildren<T>();
		}

		public T[] GetComponentsInChildren<T>() where T : class
		{
			return gameObject.GetComponentsInChildren<T>();
		}

		public T GetComponentInParent<T>() where T : class
		{
			return gameObject.GetComponentInParent<T>();
		}

		public T[] GetComponentsInParent<T>() where T : class
		{
			return gameObject.GetComponentsInParent<T>();
		}
	}

	public class Behaviour : Component
	{
		public bool enabled = true;
	}

	public class MonoBehaviour : Behaviour
	{
		internal bool startCalled;

		/// <summary>
		/// Runs the routine at once up to its first yield.
		/// </summary>
		public Coroutine StartCoroutine(IEnumerator routine)
		{
			return Engine.startRoutine(this, routine, null);
		}

		public Coroutine StartCoroutine(string methodName)
		{
			return StartCoroutine(methodName, null);
		}

		public Coroutine StartCoroutine(string methodName, object value)
		{
			return Engine.startRoutine(this, (IEnumerator)Engine.invoke(this, methodName, value), methodName);
		}

		public void StopCoroutine(string methodName)
		{
			Engine.stopRoutines(this, methodName);
		}
	}

	public class Coroutine
	{
	}

	public class YieldInstruction
	{
	}

	public sealed class WaitForSeconds : YieldInstruction
	{
		internal readonly float seconds;

		public WaitForSeconds(float seconds)
		{
			this.seconds = seconds;
		}
	}

	public class UnityException : Exception
	{
	}
}
