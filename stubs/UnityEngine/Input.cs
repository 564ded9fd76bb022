// Stand-in for the Unity engine (UnityEngine): the clock, the screen, touches and GUI mouse events.
// The host's Engine.Frame sets them for each frame.

namespace UnityEngine
{
	public static class Time
	{
		public static float deltaTime { get { return Engine.step; } }
		public static float timeSinceLevelLoad { get { return (float)(Engine.clock - Engine.levelStart); } }
	}

	/// <summary>
	/// A phone in portrait.
	/// </summary>
	public static class Screen
	{
		public static int width { get { return 540; } }
		public static int height { get { return 960; } }
	}

	public enum TouchPhase
	{
		Began,
		Moved,
		Stationary,
		Ended
	}

	public struct Touch
	{
		public Vector2 position;
		public TouchPhase phase;
	}

	public static class Input
	{
		public static Touch[] touches { get; internal set; } = new Touch[0];

		public static int touchCount
		{
			get { return touches.Length; }
		}
	}

	/// <summary>
	/// The lower-case names are the engine's old aliases of the same values.
	/// </summary>
	public enum EventType
	{
		MouseDown = 0,
		MouseUp = 1,
		MouseDrag = 3,
		Repaint = 7,
		mouseDown = 0,
		mouseUp = 1,
		mouseDrag = 3
	}

	/// <summary>
	/// A GUI event: mousePosition counts y from the top of the screen.
	/// </summary>
	public class Event
	{
		public static Event current { get; internal set; } = new Event { type = EventType.Repaint };

		public EventType type;
		public Vector2 mousePosition;
		public Vector2 delta;

		public bool isMouse
		{
			get { return type == EventType.MouseDown || type == EventType.MouseUp || type == EventType.MouseDrag; }
		}
	}
}
