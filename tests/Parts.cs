/*
 * Runs the form, drag and gizmo components directly, with no Host or screen: each test builds its
 * own objects, steps Engine.Frame by hand where time must pass, and reads back positions or the
 * shapes from Engine.DrawGizmos. xUnit makes a new instance for each test, so the constructor
 * gives every test an empty scene with a tagged main camera.
 */
using System;
using System.Linq;
using System.Text;
using System.Text.RegularExpressions;
using PelraVio;
using UnityEngine;
using Xunit;

namespace Tests
{
	/// <summary>
	/// The parts that no screen uses, run on the engine stand-in alone.
	/// </summary>
	public class Parts
	{
		public Parts()
		{
			// Reset comes first, so objects left by an earlier test are gone before the camera is
			// made.
			Engine.Reset();
			GameObject camera = new GameObject("Main Camera");
			camera.tag = "MainCamera";
			camera.AddComponent<Camera>();
			camera.transform.position = new Vector3(0, 0, -10);
		}

		/// <summary>
		/// Undoes what the form does to one field: Base64 text to bytes, then Sec.decrypt, then
		/// UTF-8.
		/// </summary>
		private static string plain(string encrypted)
		{
			return Encoding.UTF8.GetString(Sec.decrypt(Convert.FromBase64String(encrypted)));
		}

		[Fact]
		public void NormetiaFormEncryptsNamesValuesAndFileNames()
		{
			NormetiaForm form = new NormetiaForm();
			form.AddField("player", "Ann");
			form.AddBinaryData("shot", new byte[] { 1, 2, 3 }, "shot.png");
			string body = Encoding.UTF8.GetString(form.form.data);
			Assert.DoesNotContain("player", body);
			Assert.DoesNotContain("Ann", body);
			Assert.DoesNotContain("shot", body);
			// Captures the name, the filename if there is one, and the value up to the next
			// carriage return for each part; parts[0] is the text field and parts[1] the file,
			// whose bytes are not checked.
			MatchCollection parts = Regex.Matches(body, "name=\"([^\"]+)\"(?:; filename=\"([^\"]+)\")?\r\n\r\n([^\r]*)");
			Assert.Equal("player", plain(parts[0].Groups[1].Value));
			Assert.Equal("Ann", plain(parts[0].Groups[3].Value));
			Assert.Equal("shot", plain(parts[1].Groups[1].Value));
			Assert.Equal("shot.png", plain(parts[1].Groups[2].Value));
		}

		/// <summary>
		/// A pivot with five items, each one step further than the last.
		/// </summary>
		private static GameObject row(Vector3 step)
		{
			GameObject items = new GameObject("items");
			for (int i = 0; i < 5; i++)
			{
				GameObject item = new GameObject("item" + i);
				// The parent is set before the local position, so item i ends at step times i from
				// the pivot: with step (1,0,0) the items sit at x 0 to 4.
				item.transform.parent = items.transform;
				item.transform.localPosition = step * i;
			}
			return items;
		}

		[Fact]
		public void DragMovesThePivotOnItsAxisThenCoastsBackInsideTheLimits()
		{
			DragController drag = new GameObject("drag").AddComponent<DragController>();
			GameObject items = row(new Vector3(1, 0, 0));
			drag.setLimit(items, 2, true, false);
			Engine.Frame(null);
			// Thirteen finger points, x from 30 to 510 in steps of 40, with y climbing by x/4;
			// each point goes in as a Moved touch for that frame and also to performMovement.
			for (int x = 30; x <= 510; x += 40)
			{
				Vector2 finger = new Vector2(x, 480 + x / 4);
				Engine.Frame(new[] { new Touch { position = finger, phase = TouchPhase.Moved } });
				drag.performMovement(items, finger);
			}
			Assert.Equal(5, items.transform.position.x, 0.01);
			Assert.Equal(0, items.transform.position.y);
			drag.release(items);
			for (int i = 0; i < 100; i++) Engine.Frame(null);
			// After release the pivot drifts back from 5 but stays at 3 or more, and it is still
			// moving: the next 100 frames take it at least 0.1 lower.
			float back = items.transform.position.x;
			Assert.InRange(back, 3, 4.9);
			for (int i = 0; i < 100; i++) Engine.Frame(null);
			Assert.InRange(items.transform.position.x, 3, back - 0.1);
			Assert.Equal(new[] { "Cube", "Cube" }, Engine.DrawGizmos().Select(s => s.kind));
		}

		[Fact]
		public void LimitsOnBothAxesKeepTheRangeOfEach()
		{
			DragController drag = new GameObject("drag").AddComponent<DragController>();
			GameObject items = row(new Vector3(1, -1, 0));
			drag.setLimit(items, 2, true, true);
			for (int step = 0; step <= 8; step++)
			{
				Vector2 finger = new Vector2(100 + 24 * step, 400 + 12 * step);
				Engine.Frame(new[] { new Touch { position = finger, phase = TouchPhase.Moved } });
				drag.performMovement(items, finger);
			}
			drag.release(items);
			for (int i = 0; i < 100; i++) Engine.Frame(null);
			// With both axes limited, 100 frames after release leave x in 2..3 and y in 1..3.
			Assert.InRange(items.transform.position.x, 2, 3);
			Assert.InRange(items.transform.position.y, 1, 3);
		}

		[Fact]
		public void GizmoDrawsAWireSphereOfItsSizeAndColourAtItsObject()
		{
			GameObject marker = new GameObject("marker");
			marker.transform.position = new Vector3(1, 2, 3);
			Gizmo gizmo = marker.AddComponent<Gizmo>();
			gizmo.gizmoSize = 2;
			gizmo.gizmoColor = Color.red;
			// Single holds because the gizmo is the only component in this scene that draws.
			Gizmos.Shape shape = Engine.DrawGizmos().Single();
			Assert.Equal("WireSphere", shape.kind);
			Assert.Equal(new Vector3(1, 2, 3), shape.center);
			Assert.Equal(2, shape.size.x);
			Assert.Equal(Color.red, shape.color);
		}
	}
}
