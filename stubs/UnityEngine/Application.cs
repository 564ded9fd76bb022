// Stand-in for the Unity engine (UnityEngine): scene loading, resources, the log and web forms.
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;

namespace UnityEngine
{
	public static class Application
	{
		/// <summary>
		/// Set by the host: the folder where the game keeps its save.
		/// </summary>
		public static string persistentDataPath { get; set; }

		public static string loadedLevelName { get; internal set; }

		/// <summary>
		/// The load happens at the end of the frame.
		/// </summary>
		public static void LoadLevel(int index)
		{
			Engine.pendingLoad = index;
		}

		public static void LoadLevel(string name)
		{
			Engine.pendingLoad = name;
		}
	}

	public static class Resources
	{
		/// <summary>
		/// The template the host registered under path, or null.
		/// </summary>
		public static Object Load(string path)
		{
			Object found;
			return Engine.resources.TryGetValue(path, out found) ? found : null;
		}
	}

	public static class Debug
	{
		public static void Log(object message)
		{
			Engine.log(message.ToString());
		}
	}

	/// <summary>
	/// Form fields for a web request; data is the body: URL-encoded, or multipart once binary data is
	/// added.
	/// </summary>
	public class WWWForm
	{
		private readonly List<string[]> fields = new List<string[]>();
		private readonly List<byte[]> values = new List<byte[]>();
		private bool binary;
		private const string boundary = "formBoundary";

		public void AddField(string fieldName, string value)
		{
			fields.Add(new[] { fieldName, null });
			values.Add(Encoding.UTF8.GetBytes(value));
		}

		public void AddBinaryData(string fieldName, byte[] contents, string fileName = "file.dat")
		{
			fields.Add(new[] { fieldName, fileName });
			values.Add(contents);
			binary = true;
		}

		public byte[] data
		{
			get
			{
				MemoryStream body = new MemoryStream();
				for (int i = 0; i < fields.Count; i++)
				{
					if (!binary)
					{
						write(body, (i > 0 ? "&" : "") + Uri.EscapeDataString(fields[i][0]) + "=" + Uri.EscapeDataString(Encoding.UTF8.GetString(values[i])));
						continue;
					}
					write(body, "--" + boundary + "\r\nContent-Disposition: form-data; name=\"" + fields[i][0] + "\""
						+ (fields[i][1] == null ? "" : "; filename=\"" + fields[i][1] + "\"") + "\r\n\r\n");
					body.Write(values[i], 0, values[i].Length);
					write(body, "\r\n");
				}
				if (binary) write(body, "--" + boundary + "--\r\n");
				return body.ToArray();
			}
		}

		private static void write(MemoryStream stream, string text)
		{
			byte[] bytes = Encoding.UTF8.GetBytes(text);
			stream.Write(bytes, 0, bytes.Length);
		}
	}
}
