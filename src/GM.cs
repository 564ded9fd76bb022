using UnityEngine;
using System;
using System.Collections.Generic;

/// <summary>
/// The hub every screen reads: the game mode, the components on the persistent objects, the current
/// scene's pivot and limits, scene loading, and the insertion of new scores into the records.
/// </summary>
public class GM : MonoBehaviour {
	
	public const int MODE_NORMAL = 0;
	public const int MODE_COUNTDOWN = 1;
	
	public const bool slideLeft = true;
	public const bool slideRight = false;
	
	public static int GameMode = MODE_NORMAL;
	
	public static GM Instance;
	
	void Awake () {
		Instance = this;
		DontDestroyOnLoad(gameObject);
	}
	
	public static Text Text {
		get { return Instance.GetComponent<Text>(); }
	}
	
	public static Sound passSound {
		get { return Instance.GetComponent<Sound>(); }
	}
	
	public static AdsController AdsController {
		get { return GameObject.Find("mLeftRightLeft").GetComponent<AdsController>(); }
	}
	
	public static GameObject Pivot {
		get { return GameObject.FindWithTag("Pivot"); }
	}
	
	public static Transform LeftLimit {
		get { return GameObject.FindWithTag("LeftLimit").transform; }
	}
	
	public static Transform RightLimit {
		get { return GameObject.FindWithTag("RightLimit").transform; }
	}
	
	/// <summary>
	/// One unit beyond each limit, so whatever flies there is out of view.
	/// </summary>
	public static Vector3 LeftDestroyPos {
		get { Vector3 pos = LeftLimit.position; pos.x -= 1f; return pos; }
	}
	
	public static Vector3 RightDestroyPos {
		get { Vector3 pos = RightLimit.position; pos.x += 1f; return pos; }
	}
	
	public static void LoadScene(int level) {
		Application.LoadLevel(level);
	}
	
	public static void LoadSceneByName(string levelname) {
		Application.LoadLevel(levelname);
	}
	
	/// <summary>
	/// Times rank lowest first, and 0 is an empty slot. Returns the new row, or 10 when it did not place.
	/// </summary>
	public int insertMeasureTimeRecords(double time) {
		List<double> records = new List<double>(GameData.MeasureTimeRecords);
		int row = insert(records, time, r => r == 0 || time < r);
		GameData.MeasureTimeRecords = records.ToArray();
		return row;
	}
	
	/// <summary>
	/// Step counts rank highest first; an empty slot is 0, which any count above 0 beats.
	/// </summary>
	public int insertRestrictTimeRecords(int steps) {
		List<long> records = new List<long>(GameData.RestrictTimeRecords);
		int row = insert(records, steps, r => steps > r);
		GameData.RestrictTimeRecords = records.ToArray();
		return row;
	}
	
	/// <summary>
	/// Puts score before the first record it beats and drops the last, so the list keeps its length.
	/// </summary>
	private static int insert<T>(List<T> records, T score, Predicate<T> beats) {
		int row = records.FindIndex(beats);
		if(row < 0) return 10;
		records.Insert(row, score);
		records.RemoveAt(records.Count - 1);
		return row;
	}
}
