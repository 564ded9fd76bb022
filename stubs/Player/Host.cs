// The host's part in place of the phone and the engine's player: it starts the game at scene 0 and
// turns typed commands into frames, touches and mouse events. Started by `dotnet run --project Game.csproj`.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Reflection;
using System.Runtime.CompilerServices;
using System.Text;
using UnityEngine;

namespace Player
{
	public class Host
	{
		/// <summary>
		/// Every line the host has printed: scene loads, sounds, ads, the store, and what look showed.
		/// </summary>
		public readonly List<string> output = new List<string>();
		private static readonly Dictionary<FieldInfo, object> firstValues = staticFields();
		private readonly string saveFolder;
		private readonly Action<string> print;

		public Host(string saveFolder, Action<string> print = null)
		{
			this.saveFolder = saveFolder;
			this.print = print;
		}

		/// <summary>
		/// A new start of the game, as a new process on the phone: the scripts' static fields go back to
		/// their first values, the scenes are registered and scene 0 is loaded.
		/// </summary>
		public void Start()
		{
			Engine.Reset();
			foreach (KeyValuePair<FieldInfo, object> first in firstValues)
				first.Key.SetValue(null, first.Value);
			Directory.CreateDirectory(saveFolder);
			Application.persistentDataPath = saveFolder;
			Engine.Logged += say;
			Scenes.Register();
			Engine.Load(0);
		}

		/// <summary>
		/// The first values of the scripts' static fields (the types outside any namespace).
		/// </summary>
		private static Dictionary<FieldInfo, object> staticFields()
		{
			Dictionary<FieldInfo, object> values = new Dictionary<FieldInfo, object>();
			foreach (Type type in typeof(Host).Assembly.GetTypes())
			{
				if (type.Namespace != null || type.IsGenericTypeDefinition) continue;
				RuntimeHelpers.RunClassConstructor(type.TypeHandle);
				foreach (FieldInfo field in type.GetFields(BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic))
					if (!field.IsInitOnly && !field.IsLiteral) values[field] = field.GetValue(null);
			}
			return values;
		}

		public void Wait(float seconds)
		{
			for (int i = (int)Math.Round(seconds / Engine.step); i > 0; i--)
				Engine.Frame(null);
		}

		/// <summary>
		/// Press and release on the named object's place, as a finger does.
		/// </summary>
		public bool Tap(string name)
		{
			GameObject target = GameObject.Find(name);
			if (target == null)
			{
				say("no such object: " + name);
				return false;
			}
			Vector3 at = Camera.main.WorldToScreenPoint(target.transform.position);
			press(at, at);
			return true;
		}

		/// <summary>
		/// A horizontal drag across the middle of the screen.
		/// </summary>
		public void Swipe(bool left)
		{
			Vector2 from = new Vector2(Screen.width * (left ? 0.75f : 0.25f), Screen.height / 2f);
			press(from, new Vector2(Screen.width - from.x, from.y));
		}

		/// <summary>
		/// One frame to press, one to drag when the finger moves, one to release; the phone sends both a
		/// touch and a mouse event each time. Positions are the screen's, y from the bottom.
		/// </summary>
		private void press(Vector2 from, Vector2 to)
		{
			Engine.Frame(touch(TouchPhase.Began, from), mouse(EventType.MouseDown, from, new Vector2()));
			if (from.x != to.x || from.y != to.y)
				Engine.Frame(touch(TouchPhase.Moved, to), mouse(EventType.MouseDrag, to, to - from));
			Engine.Frame(touch(TouchPhase.Ended, to), mouse(EventType.MouseUp, to, new Vector2()));
		}

		private static Touch[] touch(TouchPhase phase, Vector2 at)
		{
			return new[] { new Touch { position = at, phase = phase } };
		}

		private static Event mouse(EventType type, Vector2 at, Vector2 delta)
		{
			return new Event { type = type, mousePosition = new Vector2(at.x, Screen.height - at.y), delta = new Vector2(delta.x, -delta.y) };
		}

		/// <summary>
		/// The scene's name, then each text on screen, top to bottom, as "parent/object: text".
		/// </summary>
		public List<string> Look()
		{
			List<TextMesh> texts = new List<TextMesh>();
			Camera camera = Camera.main;
			foreach (GameObject go in Engine.objects)
			{
				TextMesh text = go.GetComponent<TextMesh>();
				Renderer renderer = go.GetComponent<Renderer>();
				Vector3 at = camera.WorldToScreenPoint(go.transform.position);
				if (text != null && text.text != "" && go.activeInHierarchy && (renderer == null || renderer.enabled)
					&& at.x >= -1 && at.x <= Screen.width + 1 && at.y >= -1 && at.y <= Screen.height + 1)
					texts.Add(text);
			}
			texts.Sort((a, b) => a.transform.position.y != b.transform.position.y
				? b.transform.position.y.CompareTo(a.transform.position.y) : a.transform.position.x.CompareTo(b.transform.position.x));
			List<string> lines = new List<string> { Application.loadedLevelName };
			foreach (TextMesh text in texts)
				lines.Add((text.transform.parent == null ? "" : text.transform.parent.name + "/") + text.name + ": " + text.text);
			return lines;
		}

		/// <summary>
		/// tap NAME, swipe left, swipe right, wait SECONDS, or look.
		/// </summary>
		public void Command(string line)
		{
			string[] words = line.Trim().Split(new[] { ' ' }, 2, StringSplitOptions.RemoveEmptyEntries);
			float seconds;
			if (words.Length == 0) return;
			if (words[0] == "tap" && words.Length == 2) Tap(words[1].Trim());
			else if (words[0] == "swipe" && words.Length == 2 && (words[1] == "left" || words[1] == "right")) Swipe(words[1] == "left");
			else if (words[0] == "wait" && words.Length == 2 && float.TryParse(words[1], NumberStyles.Float, CultureInfo.InvariantCulture, out seconds)) Wait(seconds);
			else if (words[0] == "look" && words.Length == 1) Look().ForEach(say);
			else say("unknown command: " + line.Trim());
		}

		private void say(string line)
		{
			output.Add(line);
			if (print != null) print(line);
		}

		/// <summary>
		/// The save folder is the --save option, else GAME_SAVE_DIR, else the user's local data folder.
		/// </summary>
		public static void Main(string[] args)
		{
			string folder = Environment.GetEnvironmentVariable("GAME_SAVE_DIR");
			for (int i = 0; i + 1 < args.Length; i++)
				if (args[i] == "--save") folder = args[i + 1];
			if (string.IsNullOrEmpty(folder))
				folder = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), "Game");
			Console.OutputEncoding = Encoding.UTF8;
			Host host = new Host(folder, Console.WriteLine);
			host.Start();
			string line;
			while ((line = Console.ReadLine()) != null)
				host.Command(line);
		}
	}
}
