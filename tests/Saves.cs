/*
 * Checks the records and the save file: where a new score is ranked, that the save is encrypted on
 * disk, and that a new start or a first access reads it back. Most tests call start() to get a
 * loaded GameData. Tests then set its lists or settings directly and check them after another
 * start.
 */
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using System.Text;
using PelraVio;
using UnityEngine;
using Xunit;

namespace Tests
{
	public class Saves : Play
	{
		[Fact]
		public void TimesRankLowestFirstAndStepsHighestFirstOverEmptySlots()
		{
			start();
			GameData.MeasureTimeRecords = new double[] { 15, 20, 0, 0, 0, 0, 0, 0, 0, 0 };
			// Zeros are empty slots, and times go lowest first. 18 lands at index 1, after 15.
			// Then 10 lands at 0. Then 30 takes index 4, the first empty slot after 20.
			Assert.Equal(1, GM.Instance.insertMeasureTimeRecords(18));
			Assert.Equal(0, GM.Instance.insertMeasureTimeRecords(10));
			Assert.Equal(4, GM.Instance.insertMeasureTimeRecords(30));
			Assert.Equal(new double[] { 10, 15, 18, 20, 30, 0, 0, 0, 0, 0 }, GameData.MeasureTimeRecords);
			GameData.RestrictTimeRecords = new long[] { 50, 40, 30, 20, 10, 9, 8, 7, 6, 5 };
			// Steps go highest first, so 35 lands at index 2 and the last entry, 5, drops off. A
			// score equal to the lowest entry (6) or a 0 gets 10 and changes nothing.
			Assert.Equal(2, GM.Instance.insertRestrictTimeRecords(35));
			Assert.Equal(new long[] { 50, 40, 35, 30, 20, 10, 9, 8, 7, 6 }, GameData.RestrictTimeRecords);
			Assert.Equal(10, GM.Instance.insertRestrictTimeRecords(6));
			Assert.Equal(10, GM.Instance.insertRestrictTimeRecords(0));
			Assert.Equal(new long[] { 50, 40, 35, 30, 20, 10, 9, 8, 7, 6 }, GameData.RestrictTimeRecords);
		}

		[Fact]
		public void TheSaveIsEncryptedAndAFreshLoadReadsItBack()
		{
			start();
			Assert.False(GameData.isSaveExist());
			GameData.MeasureTimeRecords = new double[] { 12.34, 0, 0, 0, 0, 0, 0, 0, 0, 0 };
			GameData.RestrictTimeRecords = new long[] { 7, 0, 0, 0, 0, 0, 0, 0, 0, 0 };
			GameData.Setting_sound = false;
			GameData.Setting_lang = "cht";
			GameData.AdsPurchaseRecord["order"] = "1";
			GameData.Save();
			string onDisk = Encoding.UTF8.GetString(File.ReadAllBytes(Path.Combine(folder, "data.normetia")));
			// The key name is absent from the raw bytes read as UTF-8, as the whole file is
			// encrypted.
			Assert.DoesNotContain("setting_lang", onDisk);
			start();
			Assert.Equal(12.34, GameData.MeasureTimeRecords[0]);
			Assert.Equal(7, GameData.RestrictTimeRecords[0]);
			Assert.False(GameData.Setting_sound);
			Assert.Equal("cht", GameData.Setting_lang);
			Assert.Equal("1", GameData.AdsPurchaseRecord["order"]);
			GameData.deleteSave();
			Assert.False(GameData.isSaveExist());
		}

		[Fact]
		public void ALoadAppliesEachKeyAloneAndMissingKeysKeepTheirDefaults()
		{
			// A save holding only two keys, written before the game starts, shows that each key is
			// applied alone.
			Directory.CreateDirectory(folder);
			string json = JsonHandler.Serialize(new Dictionary<string, object> { { "setting_lang", "cht" }, { "restrictTimeRecords", new long[] { 9, 0, 0, 0, 0, 0, 0, 0, 0, 0 } } });
			File.WriteAllBytes(Path.Combine(folder, "data.normetia"), Sec.encrypt(Encoding.UTF8.GetBytes(json)));
			start();
			Assert.Equal("cht", GameData.Setting_lang);
			Assert.Equal(9, GameData.RestrictTimeRecords[0]);
			Assert.True(GameData.Setting_sound);
			Assert.Equal(new double[10], GameData.MeasureTimeRecords);
			Assert.Contains("HomeButtons/recordsButton: 紀錄", look());
			// A first access in a scene without the tagged object makes one, which loads the same save.
			Engine.Reset();
			GameData.instance = null;
			// The private static field is set to GameData.init by reflection, so the next read of
			// Setting_lang goes through a first access again.
			typeof(GameData).GetField("current", BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, GameData.init);
			Assert.Equal("cht", GameData.Setting_lang);
			Assert.Same(GameData.instance, GameObject.FindWithTag("GameData").GetComponent<GameData>());
		}
	}
}
