using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Player;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Tests
{
	/// <summary>
	/// Starts the game with its save in a new temporary folder, and plays it as a player would.
	/// </summary>
	public class Play : IDisposable
	{
		protected readonly string folder = Path.Combine(Path.GetTempPath(), "game-test-" + Guid.NewGuid());
		protected Host host;

		/// <summary>
		/// No script may have thrown along the way.
		/// </summary>
		public void Dispose()
		{
			Billing.Store.Clear();
			if (Directory.Exists(folder)) Directory.Delete(folder, true);
			Assert.DoesNotContain(host.output, line => line.StartsWith("exception"));
		}

		/// <summary>
		/// A new start, waited until Home shows.
		/// </summary>
		protected void start()
		{
			host = new Host(folder);
			host.Start();
			host.Wait(0.2f);
		}

		protected List<string> look()
		{
			return host.Look();
		}

		protected string scene()
		{
			return look()[0];
		}

		protected void open(string button, float seconds)
		{
			Assert.True(host.Tap(button));
			host.Wait(seconds);
		}

		/// <summary>
		/// The text of the lowest card on screen: the one to swipe.
		/// </summary>
		protected string bottomCard()
		{
			return look().Last(line => line.EndsWith("/label: L") || line.EndsWith("/label: R") || line.Contains("/label: 左") || line.Contains("/label: 右")).Split(": ")[1];
		}

		/// <summary>
		/// Swipes the way the bottom card says, or the other way, and lets the stack settle.
		/// </summary>
		protected void swipe(bool right)
		{
			string card = bottomCard();
			bool left = card == "L" || card == "左";
			host.Swipe(right ? left : !left);
			host.Wait(0.5f);
		}

		protected int count(string line)
		{
			return host.output.Count(l => l == line);
		}
	}
}
