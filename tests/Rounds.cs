/*
 * Plays whole rounds through the Host: each test starts the game, taps a Home play button, waits
 * out the count-in and then swipes, or waits for the round to end. It checks the labels on screen,
 * the lines in the output log and the records that a new start reads back from the save.
 */
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

namespace Tests
{
	public class Rounds : Play
	{
		[Fact]
		public void TimeModeWinsAfterThirtyCardsWithTheElapsedTimeSaved()
		{
			start();
			open("playButton_timeCount", 4.5f);
			// Each swipe waits 0.5 s, so 30 right swipes take about 15 s. That is why the saved
			// time must fall between 15 and 18 seconds.
			for (int i = 0; i < 30; i++) swipe(true);
			Assert.True(host.output.Count(l => l.StartsWith("sound ")) >= 30);
			Assert.DoesNotContain("sound Lose", host.output);
			host.Wait(9);
			string time = look().Single(l => l.StartsWith("record_current(Clone)/score: ")).Split(": ")[1];
			Assert.Contains("record_current(Clone)/rank: 1.", look());
			Assert.Contains("WINText(Clone)/W: W", look());
			Assert.Equal(1, count("banner hidden"));
			Assert.Equal(1, count("interstitial shown"));
			open("backButton", 4);
			Assert.Equal("Home", scene());
			// A new Host on the same folder reads the records back from disk, and the score shown
			// before must equal the first time record formatted n2 with a trailing quote mark.
			start();
			Assert.Equal(time, GameData.MeasureTimeRecords[0].ToString("n2") + "\"");
			Assert.InRange(GameData.MeasureTimeRecords[0], 30 * 0.5, 30 * 0.6);
		}

		[Fact]
		public void StepModeCountsCorrectSwipesUntilTheCountdownEndsAtZero()
		{
			start();
			open("playButton_stepCount", 4.5f);
			Assert.Equal(GM.MODE_COUNTDOWN, GM.GameMode);
			for (int i = 0; i < 3; i++) swipe(true);
			// After three right swipes and a 10 s wait, the countdown shows 0.00. The score of 3
			// then fills the first step record, and the other nine stay 0.
			host.Wait(10);
			Assert.Equal("0.00", GameObject.Find("GameCounter").GetComponent<TextMesh>().text);
			host.Wait(9);
			Assert.Contains("record_current(Clone)/score: 3", look());
			Assert.Equal(new long[] { 3, 0, 0, 0, 0, 0, 0, 0, 0, 0 }, GameData.RestrictTimeRecords);
		}

		[Fact]
		public void WrongSwipeLosesThenPlayAgainAndBack()
		{
			start();
			open("playButton_timeCount", 4.5f);
			swipe(false);
			Assert.Contains("sound Lose", host.output);
			host.Wait(4);
			Assert.Contains("GameOverText_Big(Clone): GAME", look());
			Assert.Contains("GameOverText_Big_2(Clone): OVER", look());
			Assert.Equal(1, count("interstitial shown"));
			open("playagainButton", 2);
			Assert.Equal(2, count("scene Game"));
			Assert.Contains("StartCounter: 3", look());
			host.Wait(4.5f);
			swipe(false);
			host.Wait(4);
			open("backButton", 2);
			Assert.Equal("Home", scene());
		}

		[Fact]
		public void WinScreenRowsSpeedUpOnATapAndAScoreOutsideTheTopTenGetsAURow()
		{
			start();
			// The round is played with no swipes. After 18.5 s only some of the result rows have
			// appeared. A tap on WINText brings up the rest within 1 s, and the current score gets
			// a row ranked U with score "--".
			open("playButton_stepCount", 18.5f);
			Assert.Contains("record_even(Clone)/rank: 1.", look());
			Assert.DoesNotContain("record_even(Clone)/rank: 9.", look());
			open("WINText(Clone)", 1);
			Assert.Contains("playagainButtonPivot/playagainButton: Play Again", look());
			Assert.Contains("record_current(Clone)/rank: U.", look());
			Assert.Contains("record_current(Clone)/score: --", look());
			Assert.True(File.Exists(Path.Combine(folder, "data.normetia")));
			open("playagainButton", 4);
			Assert.Equal(2, count("scene Game"));
		}

		[Fact]
		public void ATapIsADragOfZeroWidthAndIsIgnored()
		{
			start();
			open("playButton_timeCount", 4.5f);
			string before = bottomCard();
			// Tapping the counter is a touch with no movement: it plays no sound and leaves the
			// bottom card in place.
			open("GameCounter", 0.5f);
			Assert.DoesNotContain(host.output, l => l.StartsWith("sound "));
			Assert.Equal(before, bottomCard());
			swipe(true);
			Assert.Contains(host.output, l => l.StartsWith("sound "));
		}
	}
}
