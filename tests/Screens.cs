/*
 * Walks the screens through the Host as a player would: the start and Home, the records tabs, the
 * settings for language and sound, and the ad-removal purchase through Billing.Store. Most tests
 * start a new Host and tap buttons by object name. They then check the scene name, the labels from
 * look() and the banner, interstitial and store lines in the output log.
 */
using System.Linq;
using UnityEngine;
using Xunit;

namespace Tests
{
	public class Screens : Play
	{
		[Fact]
		public void StartWaitsForTheSaveThenOpensHome()
		{
			// The Host is built here instead of calling start(), so the init scene can be seen
			// before any wait. GameData is ready, and Home showing, after 0.1 s.
			host = new Player.Host(folder);
			host.Start();
			Assert.Equal("init", scene());
			host.Wait(0.1f);
			Assert.True(GameData.ready);
			Assert.Equal("Home", scene());
		}

		[Fact]
		public void HomeShowsItsLabelsIntroAndBannerAndTheStepButtonSetsTheMode()
		{
			start();
			// look() returns the scene name first and then each label line, so Home has exactly
			// these four buttons.
			Assert.Equal(new[] { "Home", "HomeButtons/playButton_timeCount: Time Mode", "HomeButtons/playButton_stepCount: Step Mode",
				"HomeButtons/recordsButton: Records", "HomeButtons/settingButton: Settings" }, look());
			Assert.NotNull(GameObject.Find("IntroText_eng_7(Clone)"));
			Assert.Equal(1, count("banner shown"));
			open("playButton_stepCount", 1);
			Assert.Equal("Game", scene());
			Assert.Equal(GM.MODE_COUNTDOWN, GM.GameMode);
		}

		[Fact]
		public void RecordsShowTheSavedListsAndTheTabsSwitchThem()
		{
			start();
			GameData.MeasureTimeRecords = new double[] { 12.5, 20, 0, 0, 0, 0, 0, 0, 0, 0 };
			GameData.RestrictTimeRecords = new long[] { 40, 0, 0, 0, 0, 0, 0, 0, 0, 0 };
			GameData.Save();
			// Starting again makes the records screen read the lists just saved to disk.
			start();
			open("recordsButton", 1);
			open("Tab0", 7);
			Assert.Contains("record_even(Clone)/score: 12.50\"", look());
			Assert.Contains("record_odd(Clone)/score: 20.00\"", look());
			open("Tab1", 0.5f);
			// After Tab1 and then Tab0 are tapped, the mode is countdown and the rows show step
			// records. An empty slot shows "--", and all ten ranks are listed.
			open("Tab0", 8);
			Assert.Equal(GM.MODE_COUNTDOWN, GM.GameMode);
			Assert.Contains("record_even(Clone)/score: 40", look());
			Assert.Contains("record_odd(Clone)/score: --", look());
			Assert.Equal(10, look().Count(line => line.Contains("/rank: ")));
			Assert.Equal(1, count("interstitial shown"));
			open("backButton", 1.5f);
			Assert.Equal("Home", scene());
			open("recordsButton", 7);
			open("playButton", 1.5f);
			Assert.Equal("Game", scene());
		}

		[Fact]
		public void RecordsOpenedInStepModeMarkTheStepTab()
		{
			start();
			GM.GameMode = GM.MODE_COUNTDOWN;
			open("recordsButton", 3);
			// With countdown mode set before opening, TabHover1 sits at the height of
			// TabHoverPivot2 and TabHover0 at the height of TabHoverPivot1.
			Assert.Equal(GameObject.Find("TabHoverPivot2").transform.position.y, GameObject.Find("TabHover1").transform.position.y);
			Assert.Equal(GameObject.Find("TabHoverPivot1").transform.position.y, GameObject.Find("TabHover0").transform.position.y);
		}

		[Fact]
		public void SettingsSwitchLanguageAndSoundAndSaveThemAtOnce()
		{
			start();
			open("settingButton", 2.5f);
			open("lang_cht", 0.5f);
			Assert.Contains("Setting/LangLabel: 語言", look());
			Assert.Contains("backButtonPivot/backButton: 返回", look());
			open("sound_off", 0.5f);
			open("backButton", 1.5f);
			Assert.Equal("Home", scene());
			// A new start proves both settings were saved when they were tapped. Home labels come
			// up in cht, and a swipe plays no sound.
			start();
			Assert.Contains("HomeButtons/playButton_timeCount: 計時", look());
			open("playButton_timeCount", 4.5f);
			swipe(true);
			Assert.DoesNotContain(host.output, l => l.StartsWith("sound "));
		}

		[Fact]
		public void RemoveAdsGoesToTheStoreWhichRefusesIt()
		{
			start();
			open("settingButton", 2.5f);
			open("removeAdsButton", 0.5f);
			Assert.Contains("store: purchase of premium refused", host.output);
			Assert.False(mLeftRightLeft.MPremium);
			Assert.Contains("removeAdsButton/Text2: Remove Ads", look());
		}

		[Fact]
		public void PremiumHidesTheBannerSkipsInterstitialsAndThanks()
		{
			// Premium is granted before the start, so it is known from the start and no ad is ever
			// shown.
			Billing.Store.Grant(Iab.premiumItem);
			start();
			Assert.True(mLeftRightLeft.MPremium);
			open("settingButton", 2.5f);
			Assert.Contains("removeAdsButton/Text1: Thank", look());
			Assert.Contains("removeAdsButton/Text2: You!", look());
			open("backButton", 1.5f);
			open("playButton_timeCount", 4.5f);
			swipe(false);
			host.Wait(4);
			Assert.DoesNotContain("banner shown", host.output);
			Assert.DoesNotContain("interstitial shown", host.output);
		}

		[Fact]
		public void APurchaseCompletedOnTheSettingScreenThanksAtOnce()
		{
			start();
			open("settingButton", 2.5f);
			// The grant arrives while the Setting screen is open. Within 0.1 s the player is
			// premium, the banner is hidden once and the button thanks.
			Billing.Store.Grant(Iab.premiumItem);
			host.Wait(0.1f);
			Assert.True(mLeftRightLeft.MPremium);
			Assert.Equal(1, count("banner hidden"));
			Assert.Contains("removeAdsButton/Text1: Thank", look());
		}
	}
}
