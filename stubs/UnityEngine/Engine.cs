// Stand-in for the Unity engine (UnityEngine): the host's side of it, which is not the engine's API.
// The host registers scenes and templates here and runs the game one fixed frame at a time.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
	/// <summary>
	/// A frame is one step of 0.02 s: Start for new behaviours, FixedUpdate, Update, coroutines, OnGUI
	/// once to repaint and once for each mouse event, then the frame's destroys and any scene load.
	/// </summary>
	public static class Engine
	{
		public const float step = 0.02f;

		internal static readonly List<GameObject> objects = new List<GameObject>();
		internal static readonly List<MonoBehaviour> behaviours = new List<MonoBehaviour>();
		internal static readonly Dictionary<string, Object> resources = new Dictionary<string, Object>();
		private static readonly List<KeyValuePair<string, Action>> scenes = new List<KeyValuePair<string, Action>>();
		private static readonly List<Routine> routines = new List<Routine>();
		private static readonly List<Object> destroyQueue = new List<Object>();
		private static readonly List<Action> later = new List<Action>();
		private static readonly Dictionary<string, MethodInfo> methods = new Dictionary<string, MethodInfo>();

		internal static double clock, levelStart;
		internal static int frame;
		internal static object pendingLoad;
		internal static bool buildingTemplate;

		/// <summary>
		/// Each line the game logs: scene loads, sounds, ads, and exceptions thrown by scripts.
		/// </summary>
		public static event Action<string> Logged;

		private class Routine
		{
			public MonoBehaviour owner;
			public IEnumerator body;
			public string name;
			public int resumeFrame;
			public double resumeAt;
		}

		/// <summary>
		/// Forgets every object, scene, template and listener, and sets the clock to zero.
		/// </summary>
		public static void Reset()
		{
			objects.Clear();
			behaviours.Clear();
			resources.Clear();
			scenes.Clear();
			routines.Clear();
			destroyQueue.Clear();
			later.Clear();
			Logged = null;
			clock = levelStart = 0;
			frame = 0;
			pendingLoad = null;
			Input.touches = new Touch[0];
		}

		/// <summary>
		/// Scenes take build indexes in the order they are added.
		/// </summary>
		public static void AddScene(string name, Action build)
		{
			scenes.Add(new KeyValuePair<string, Action>(name, build));
		}

		/// <summary>
		/// Builds an object outside the scene, for Resources.Load and Instantiate: it gets no Awake and
		/// is not found by Find.
		/// </summary>
		public static void AddResource(string path, Func<Object> build)
		{
			buildingTemplate = true;
			try { resources[path] = build(); }
			finally { buildingTemplate = false; }
		}

		/// <summary>
		/// Runs action at the start of the next frame.
		/// </summary>
		public static void Later(Action action)
		{
			later.Add(action);
		}

		/// <summary>
		/// Loads a scene at once, as the player does with the first one.
		/// </summary>
		public static void Load(int index)
		{
			pendingLoad = index;
			loadPending();
		}

		public static void Frame(Touch[] touches, params Event[] mouseEvents)
		{
			frame++;
			clock += step;
			Input.touches = touches ?? new Touch[0];
			List<Action> due = new List<Action>(later);
			later.Clear();
			foreach (Action action in due) action();

			foreach (MonoBehaviour b in behaviours.ToArray())
			{
				if (!b.startCalled && !b.destroyed && b.enabled && b.gameObject.activeInHierarchy)
				{
					b.startCalled = true;
					call(b, "Start");
				}
			}
			callAll("FixedUpdate");
			callAll("Update");
			foreach (Routine r in routines.ToArray())
			{
				if (r.owner.destroyed || !r.owner.gameObject.activeInHierarchy) routines.Remove(r);
				else if (frame >= r.resumeFrame && clock + 1e-6 >= r.resumeAt && !advance(r)) routines.Remove(r);
			}
			Event.current = new Event { type = EventType.Repaint };
			callAll("OnGUI");
			foreach (Event e in mouseEvents)
			{
				Event.current = e;
				callAll("OnGUI");
			}
			Event.current = new Event { type = EventType.Repaint };
			Input.touches = new Touch[0];

			flushDestroys();
			loadPending();
		}

		/// <summary>
		/// Calls OnDrawGizmos on every active behaviour, as the editor's scene view does, and returns what
		/// was drawn.
		/// </summary>
		public static List<Gizmos.Shape> DrawGizmos()
		{
			Gizmos.drawn.Clear();
			foreach (MonoBehaviour b in behaviours.ToArray())
				if (!b.destroyed && b.gameObject.activeInHierarchy) call(b, "OnDrawGizmos");
			return new List<Gizmos.Shape>(Gizmos.drawn);
		}

		private static void callAll(string method)
		{
			foreach (MonoBehaviour b in behaviours.ToArray())
				if (b.startCalled && !b.destroyed && b.enabled && b.gameObject.activeInHierarchy) call(b, method);
		}

		internal static void log(string line)
		{
			if (Logged != null) Logged(line);
		}

		/// <summary>
		/// Calls the named method if the behaviour has it; what it throws is logged, and the frame goes on.
		/// </summary>
		internal static void call(MonoBehaviour b, string method, object value = null)
		{
			try { invoke(b, method, value); }
			catch (Exception e) { log("exception in " + b.GetType().Name + "." + method + ": " + e.Message); }
		}

		internal static object invoke(MonoBehaviour b, string method, object value)
		{
			string key = b.GetType().FullName + "." + method;
			MethodInfo m;
			if (!methods.TryGetValue(key, out m))
				methods[key] = m = b.GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
			if (m == null) return null;
			ParameterInfo[] parameters = m.GetParameters();
			object[] args = new object[parameters.Length];
			for (int i = 0; i < args.Length; i++) args[i] = i == 0 && value != null ? value : parameters[i].DefaultValue;
			try { return m.Invoke(b, args); }
			catch (TargetInvocationException e) { System.Runtime.ExceptionServices.ExceptionDispatchInfo.Capture(e.InnerException).Throw(); throw; }
		}

		internal static Coroutine startRoutine(MonoBehaviour owner, IEnumerator body, string name)
		{
			Routine r = new Routine { owner = owner, body = body, name = name };
			if (body != null && advance(r)) routines.Add(r);
			return new Coroutine();
		}

		internal static void stopRoutines(MonoBehaviour owner, string name)
		{
			routines.RemoveAll(r => r.owner == owner && r.name == name);
		}

		/// <summary>
		/// Runs the routine to its next yield; false once it has ended.
		/// </summary>
		private static bool advance(Routine r)
		{
			try
			{
				if (!r.body.MoveNext()) return false;
			}
			catch (Exception e)
			{
				log("exception in " + r.owner.GetType().Name + " coroutine: " + e.Message);
				return false;
			}
			WaitForSeconds wait = r.body.Current as WaitForSeconds;
			r.resumeFrame = frame + 1;
			r.resumeAt = wait == null ? 0 : clock + wait.seconds;
			return true;
		}

		internal static GameObject instantiate(GameObject original, Action<Transform> place)
		{
			GameObject copy = cloneTree(original, null);
			copy.name = original.name + "(Clone)";
			if (place != null) place(copy.transform);
			foreach (MonoBehaviour b in copy.transform.GetComponentsInChildren<MonoBehaviour>())
				call(b, "Awake");
			return copy;
		}

		private static GameObject cloneTree(GameObject original, Transform parent)
		{
			GameObject copy = new GameObject(original.name);
			copy.tag = original.tag;
			copy.activeSelf = original.activeSelf;
			copy.transform.attach(parent);
			copy.transform.localPosition = original.transform.localPosition;
			copy.transform.localEulerAngles = original.transform.localEulerAngles;
			copy.transform.localScale = original.transform.localScale;
			foreach (Component c in original.components)
			{
				if (c is Transform) continue;
				Component k = (Component)c.copy();
				k.gameObject = copy;
				copy.components.Add(k);
				MonoBehaviour b = k as MonoBehaviour;
				if (b != null && copy.inScene)
				{
					b.startCalled = false;
					behaviours.Add(b);
				}
			}
			foreach (Transform child in original.transform)
				cloneTree(child.gameObject, copy.transform);
			return copy;
		}

		internal static void destroyLater(Object obj)
		{
			if (obj != null) destroyQueue.Add(obj);
		}

		private static void flushDestroys()
		{
			List<Object> due = new List<Object>(destroyQueue);
			destroyQueue.Clear();
			foreach (Object obj in due)
			{
				GameObject go = obj as GameObject;
				if (go != null) destroyTree(go);
				else if (obj is Component)
				{
					obj.destroyed = true;
					((Component)obj).gameObject.components.Remove((Component)obj);
				}
			}
			objects.RemoveAll(o => o.destroyed);
			behaviours.RemoveAll(b => b.destroyed);
		}

		private static void destroyTree(GameObject go)
		{
			foreach (Transform child in go.transform)
				destroyTree(child.gameObject);
			go.transform.attach(null);
			go.destroyed = true;
			foreach (Component c in go.components)
				c.destroyed = true;
		}

		/// <summary>
		/// Destroys every object not kept by DontDestroyOnLoad, then builds the scene the host registered.
		/// </summary>
		private static void loadPending()
		{
			if (pendingLoad == null) return;
			int index = pendingLoad is int ? (int)pendingLoad : scenes.FindIndex(s => s.Key == (string)pendingLoad);
			pendingLoad = null;
			foreach (GameObject go in objects.ToArray())
				if (go.transform.parent == null && !go.keptOnLoad) destroyTree(go);
			objects.RemoveAll(o => o.destroyed);
			behaviours.RemoveAll(b => b.destroyed);
			Application.loadedLevelName = scenes[index].Key;
			levelStart = clock;
			log("scene " + scenes[index].Key);
			scenes[index].Value();
		}
	}
}
