// The host's part in place of the engine's scene and prefab files: each scene and template is built in
// code with only the objects, names, tags, children and components that the scripts look up or bind.
// Art and sound clips are blank placeholders. The screen is 5.6 units wide and 10 high, centred on 0.
using UnityEngine;

namespace Player
{
	public static class Scenes
	{
		/// <summary>
		/// Templates first (the init scene's Sound loads its clips at once), then the scenes in build
		/// order: 0 init, 1 Home, 2 Game, 3 Records, 4 Setting.
		/// </summary>
		public static void Register()
		{
			foreach (string clip in new[] { "Lose", "A3", "A3#", "A4", "A4#", "B2", "B3", "B4", "C3", "C3#", "C4", "C4#", "C5", "C5#", "D3", "D3#", "D4", "D4#", "D5", "D5#", "D6", "E3", "E4", "E5", "F3", "F3#", "F4", "F4#", "F5#", "G3", "G3#", "G4", "G4#", "G5" })
				Engine.AddResource("Sounds/" + clip, () => new AudioClip(clip));
			for (int i = 1; i <= 7; i++)
			{
				string cht = "IntroText_cht_" + i, eng = "IntroText_eng_" + i;
				if (i <= 5) Engine.AddResource("Home/Prefabs/" + cht, () => sprite(cht, 0, 3.5f, null));
				Engine.AddResource("Home/Prefabs/" + eng, () => sprite(eng, 0, 3.5f, null));
			}
			gameTemplates();
			Engine.AddResource("Records/Prefabs/RecordsButtons", () =>
			{
				GameObject root = make("RecordsButtons", 0, -4.3f, null);
				pivotButton("backButtonPivot", "backButton", -1.4f, 0, root.transform, new Vector3(3, 1, 1));
				pivotButton("playButtonPivot", "playButton", 1.4f, 0, root.transform, new Vector3(3, 1, 1));
				root.AddComponent<RecordsButtons>();
				return root;
			});

			Engine.AddScene("init", init);
			Engine.AddScene("Home", home);
			Engine.AddScene("Game", game);
			Engine.AddScene("Records", records);
			Engine.AddScene("Setting", setting);
		}

		/// <summary>
		/// What outlives every load: the save, the shared components, the ads and premium object, and the
		/// two background halves.
		/// </summary>
		private static void init()
		{
			common();
			GameObject data = new GameObject("GameData");
			data.tag = "GameData";
			data.AddComponent<GameData>();
			GameObject gm = new GameObject("GM");
			gm.AddComponent<Text>();
			gm.AddComponent<AudioSource>();
			gm.AddComponent<AudioSource>();
			gm.AddComponent<Sound>();
			gm.AddComponent<GM>();
			GameObject ads = new GameObject("mLeftRightLeft");
			ads.AddComponent<AdsController>();
			ads.AddComponent<mLeftRightLeft>();
			foreach (string name in new[] { "HomeBackgroundL", "HomeBackgroundR" })
			{
				GameObject background = sprite(name, 0, 0, null);
				background.AddComponent<pivot>();
				background.AddComponent<Fly>();
			}
			new GameObject("init").AddComponent<init>();
		}

		private static void home()
		{
			common();
			GameObject root = make("HomeButtons", 0, 0, null);
			root.transform.localScale = new Vector3(0.01f, 0.01f, 1);
			string[] names = { "playButton_timeCount", "playButton_stepCount", "recordsButton", "settingButton" };
			for (int i = 0; i < names.Length; i++)
				button(names[i], 0, 150 - 100 * i, root.transform, new Vector3(281, 80, 1)).AddComponent<Fly>();
			root.AddComponent<HomeButtons>();
		}

		/// <summary>
		/// The GameCounter comes before the Game object, whose Start calls its setText.
		/// </summary>
		private static void game()
		{
			common();
			GameObject counter = make("StartCounter", -2.8f, 0, null);
			counter.tag = "StartCounter";
			text(counter, "3");
			counter.AddComponent<Fly>();
			counter.AddComponent<StartCounter>();
			sprite("StartCounterBackground", 0, 0, null);
			GameObject gameCounter = make("GameCounter", 0, 4.3f, null);
			text(gameCounter, "");
			gameCounter.AddComponent<GameCounter>();
			sprite("ground", 0, -4.8f, null).AddComponent<Fly>();
			new GameObject("Game").AddComponent<Game>();
		}

		private static void records()
		{
			common();
			GameObject tabs = make("TabButtons", 0, 6, null);
			foreach (string name in new[] { "Tab0", "Tab1" })
				button(name, name == "Tab0" ? -1.4f : 1.4f, 0, tabs.transform, new Vector3(2.6f, 0.6f, 1));
			tabs.AddComponent<Fly>();
			tabs.AddComponent<TabButtons>();
			sprite("TabHover0", -1.4f, 6, null).AddComponent<Fly>();
			sprite("TabHover1", 1.4f, 6, null).AddComponent<Fly>();
			make("TabHoverPivot1", 0, 6, null);
			make("TabHoverPivot2", 0, 4.2f, null);
			make("Records", 0, 0, null).AddComponent<Records>();
			sprite("ground", 0, -4.8f, null).AddComponent<Fly>();
		}

		/// <summary>
		/// The panel turns half round as it opens; the back and remove-ads buttons wait off screen until
		/// they fly in.
		/// </summary>
		private static void setting()
		{
			common();
			GameObject panel = make("Setting", 0, 0, null);
			text(make("LangLabel", 0, 3, panel.transform), "");
			button("lang_cht", -1.2f, 2.2f, panel.transform, new Vector3(2, 0.6f, 1));
			button("lang_eng", 1.2f, 2.2f, panel.transform, new Vector3(2, 0.6f, 1));
			text(make("SoundLabel", 0, 1, panel.transform), "");
			button("sound_on", -1.2f, 0.2f, panel.transform, new Vector3(2, 0.6f, 1));
			button("sound_off", 1.2f, 0.2f, panel.transform, new Vector3(2, 0.6f, 1));
			sprite("SettingHoverW", -1.2f, 2.2f, panel.transform).AddComponent<Fly>();
			sprite("SettingHoverB", -1.2f, 0.2f, panel.transform).AddComponent<Fly>();
			panel.AddComponent<Rotate>();
			panel.AddComponent<Setting>();
			pivotButton("backButtonPivot", "backButton", -6, -2, null, new Vector3(281, 120, 1)).transform.localScale = new Vector3(0.01f, 0.01f, 1);
			GameObject removeAds = make("removeAdsButtonPivot", 6, -3.5f, null);
			removeAds.transform.localScale = new Vector3(0.01f, 0.01f, 1);
			removeAds.AddComponent<Fly>();
			GameObject removeAdsButton = make("removeAdsButton", 0, 0, removeAds.transform);
			removeAdsButton.transform.localScale = new Vector3(281, 120, 1);
			removeAdsButton.AddComponent<BoxCollider>();
			text(make("Text1", 0, 0.2f, removeAdsButton.transform), "");
			text(make("Text2", 0, -0.2f, removeAdsButton.transform), "");
		}

		private static void gameTemplates()
		{
			// The stack's pivot starts where the Game scene's Pivot is, so the first cards stay in place.
			Engine.AddResource("Game/Prefabs/movingPivot", () => make("movingPivot", 0, -3, null));
			foreach (string name in new[] { "Slider_white", "Slider_black" })
				Engine.AddResource("Game/Prefabs/" + name, () =>
				{
					// The label's own child is what Game turns; the card's second child is its sprite.
					GameObject card = make(name, 0, 0, null);
					GameObject label = text(make("label", 0, 0, card.transform), "");
					make("mark", 0, 0, label.transform);
					sprite("card", 0, 0, card.transform).GetComponent<SpriteRenderer>().sortingOrder = 1;
					card.AddComponent<pass>();
					return card;
				});
			Engine.AddResource("Game/Prefabs/GameOverText", () => text(make("GameOverText", 0, 0, null), "X"));
			Engine.AddResource("Game/Prefabs/GameOverText_Big_Pivot", () => make("GameOverText_Big_Pivot", 0, 1, null));
			Engine.AddResource("Game/Prefabs/GameOverText_Big_Pivot_2", () => make("GameOverText_Big_Pivot_2", 0, 0, null));
			Engine.AddResource("Game/Prefabs/GameOverText_Big", () => bigText("GameOverText_Big", "GAME", -6, 1));
			Engine.AddResource("Game/Prefabs/GameOverText_Big_2", () => bigText("GameOverText_Big_2", "OVER", 6, 0));
			Engine.AddResource("Game/Prefabs/GameOverButtons", () =>
			{
				GameObject root = make("GameOverButtons", 0, 0, null);
				root.transform.localScale = new Vector3(0.01f, 0.01f, 1);
				button("backButton", 0, -150, root.transform, new Vector3(281, 80, 1)).AddComponent<Fly>();
				button("playagainButton", 0, -250, root.transform, new Vector3(281, 80, 1)).AddComponent<Fly>();
				root.AddComponent<GameOverButtons>();
				return root;
			});
			Engine.AddResource("Game/Prefabs/WINTextBackground", () => sprite("WINTextBackground", 0, 0, null));
			Engine.AddResource("Game/Prefabs/WINText", () =>
			{
				GameObject win = make("WINText", 0, 0, null);
				text(make("W", -0.8f, 0, win.transform), "W");
				text(make("I", 0, 0, win.transform), "I");
				text(make("N", 0.8f, 0, win.transform), "N");
				win.AddComponent<Fly>();
				win.AddComponent<WINText>();
				return win;
			});
			Engine.AddResource("Game/Prefabs/WINTextPivot1", () => make("WINTextPivot1", 0, 3, null));
			Engine.AddResource("Game/Prefabs/WINTextPivot2", () => make("WINTextPivot2", 0, 4.2f, null));
			Engine.AddResource("Game/Prefabs/Records", () =>
			{
				GameObject records = make("Records", 0, 0, null);
				records.AddComponent<Records>();
				return records;
			});
			foreach (string name in new[] { "record_odd", "record_even", "record_current" })
				Engine.AddResource("Game/Prefabs/" + name, () =>
				{
					// Records reads the first row's height from this template.
					GameObject row = make(name, 0, 3.2f, null);
					text(make("rank", 0, 0, row.transform), "").AddComponent<Fly>();
					text(make("score", 0, 0, row.transform), "").AddComponent<Fly>();
					return row;
				});
			Engine.AddResource("Game/Prefabs/RecordPivotLeft", () => make("RecordPivotLeft", -1.5f, 0, null));
			Engine.AddResource("Game/Prefabs/RecordPivotRight", () => make("RecordPivotRight", 1.2f, 0, null));
			Engine.AddResource("Game/Prefabs/WINButtons", () =>
			{
				// Each pivot flies in from its side to x 0 and out again with GameOverButton.
				GameObject root = make("WINButtons", 0, 0, null);
				GameObject back = pivotButton("backButtonPivot", "backButton", -6, -4.1f, root.transform, new Vector3(2.5f, 0.5f, 1));
				GameObject again = pivotButton("playagainButtonPivot", "playagainButton", 6, -4.7f, root.transform, new Vector3(2.5f, 0.5f, 1));
				foreach (GameObject pivot in new[] { back, again })
				{
					pivot.transform.localScale = new Vector3(0.8f, 0.8f, 1);
					pivot.AddComponent<GameOverButton>().LR = pivot == back ? "L" : "R";
				}
				root.AddComponent<WINButtons>();
				return root;
			});
		}

		/// <summary>
		/// Every scene has these: the camera and the tagged pivot and limits that GM reads.
		/// </summary>
		private static void common()
		{
			GameObject camera = make("Main Camera", 0, 0, null);
			camera.transform.position = new Vector3(0, 0, -10);
			camera.tag = "MainCamera";
			camera.AddComponent<Camera>();
			make("Pivot", 0, -3, null).tag = "Pivot";
			make("LeftLimit", -2.8f, 0, null).tag = "LeftLimit";
			make("RightLimit", 2.8f, 0, null).tag = "RightLimit";
		}

		private static GameObject make(string name, float x, float y, Transform parent)
		{
			GameObject go = new GameObject(name);
			go.transform.parent = parent;
			go.transform.localPosition = new Vector3(x, y, 0);
			go.transform.localScale = new Vector3(1, 1, 1);
			return go;
		}

		private static GameObject text(GameObject go, string text)
		{
			go.AddComponent<TextMesh>().text = text;
			go.AddComponent<MeshRenderer>();
			return go;
		}

		private static GameObject sprite(string name, float x, float y, Transform parent)
		{
			GameObject go = make(name, x, y, parent);
			go.AddComponent<SpriteRenderer>();
			return go;
		}

		/// <summary>
		/// Something to tap: a box of the given scale that carries its own label.
		/// </summary>
		private static GameObject button(string name, float x, float y, Transform parent, Vector3 scale)
		{
			GameObject go = text(make(name, x, y, parent), "");
			go.transform.localScale = scale;
			go.AddComponent<BoxCollider>();
			return go;
		}

		private static GameObject pivotButton(string pivotName, string buttonName, float x, float y, Transform parent, Vector3 scale)
		{
			GameObject pivot = make(pivotName, x, y, parent);
			pivot.AddComponent<Fly>();
			button(buttonName, 0, 0, pivot.transform, scale);
			return pivot;
		}

		private static GameObject bigText(string name, string label, float x, float y)
		{
			GameObject go = text(make(name, x, y, null), label);
			go.AddComponent<Fly>();
			go.AddComponent<GameOverText_Big>();
			return go;
		}
	}
}
