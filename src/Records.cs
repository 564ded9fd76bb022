/*
 * Builds and animates the records list. go is a coroutine that calls init, which copies the stored
 * records for the current GM.GameMode into recordsData. If a new result is passed, init also
 * inserts it through GM.Instance and keeps its index. go then creates one row per entry, 0.7 units
 * apart, and flies each row's rank and score halves from the screen edges to the pivots, with a
 * wait between rows. Update watches touches; after a tap, it snaps the rows already shown to the
 * pivots and speeds up the rest. Callers can follow progress through showRecordsStarted and
 * showRecordsFinished.
 */
using UnityEngine;
using System.Collections;
using System;
using System.Collections.Generic;

public class Records : MonoBehaviour
{
	public bool showRecordsStarted = false;
	public bool showRecordsFinished = false;
	
	/// <summary>
	/// Ten stored records, plus an eleventh slot when a new result is given.
	/// </summary>
	private double[] recordsData;
	/// <summary>
	/// Row of the newest result. It is -1 when go gets no result, so no row uses the current
	/// prefab, and 10 when the result missed the top ten and shows as an extra row.
	/// </summary>
	private int currentRecordIndex = 0;
	
	public GameObject[] records; // rank, score
	public GameObject[] recordsL; // rank
	public GameObject[] recordsR; // score
	
	private GameObject record_odd_prefab;
	private GameObject record_even_prefab;
	private GameObject record_current_prefab;
	
	private GameObject RecordPivotLeft;
	private GameObject RecordPivotRight;
	
	/// <summary>
	/// Touch phases seen so far across frames. A tap is Began and Ended without Moved; a slide
	/// clears all four.
	/// </summary>
	private bool touchB;
	private bool touchS;
	private bool touchM;
	private bool touchE;
	
	/// <summary>
	/// Once true it stays true: Update stops reading touches, and every later row flies and waits
	/// 0.01 seconds instead of 0.5.
	/// </summary>
	private bool touched;
	
	// Use this for initialization
	void Start ()
	{
	}
	
	// Update is called once per frame
	void Update ()
	{	
		// user touch
		if (Input.touchCount > 0 && !touched) {
			foreach (Touch t in Input.touches) {
				if (t.phase == TouchPhase.Began) {
					touchB = true;
				}
				else if (t.phase == TouchPhase.Moved) {
					touchM = true;
				}
				else if (t.phase == TouchPhase.Stationary) {
					touchS = true;
				}
				else if (t.phase == TouchPhase.Ended) {
					touchE = true;
				}
				
				// phone slide
				if (touchB && touchM && touchE) {
					// A slide resets the flags so the next gesture starts fresh; Stationary is
					// recorded but used in neither test.
					touchB = touchS = touchM = touchE = false;
				}
				// one tap
				else if (touchB && touchE && !touchM) {
					touched = true;
					
					// Rows not created yet are null and skipped; rows already shown jump to the
					// pivots with the 0.01 duration.
					for (int i = 0; i < records.Length; i++) {
						if (records[i] != null) {
							recordsL[i].GetComponent<Fly>().startfly (RecordPivotLeft.transform.position, touched ? 0.01f : 0.5f, true, false, false);
							recordsR[i].GetComponent<Fly>().startfly (RecordPivotRight.transform.position, touched ? 0.01f : 0.5f, true, false, false);
						}
					}
				}
			}
		}
	}
	
	void FixedUpdate ()
	{
	}
	
	public IEnumerator go(double? newRecord = null) {
		showRecordsStarted = false;
		showRecordsFinished = false;
		
		this.init(newRecord);
		
		showRecordsStarted = true;
		
		// create records objects and fly
		if (newRecord != null) {
			// With a new result there are eleven rows; the last holds the result only if it ranked
			// outside the top ten.
			records = new GameObject[11];
			recordsL = new GameObject[11];
			recordsR = new GameObject[11];
		}
		else {
			records = new GameObject[10];
			recordsL = new GameObject[10];
			recordsR = new GameObject[10];
		}
		
		// Rows start at the prefab's own y, and their halves start at the x of GM.LeftLimit and
		// GM.RightLimit.
		Vector3 recordPosY = new Vector3(0f, record_odd_prefab.transform.position.y, 0f);
		Vector3 recordPosL = new Vector3(GM.LeftLimit.position.x, recordPosY.y, recordPosY.z);
		Vector3 recordPosR = new Vector3(GM.RightLimit.position.x, recordPosY.y, recordPosY.z);
		
		for (int i = 0; i < records.Length; i++) {
			if (i != 0) {
				// Each later row is 0.7 lower: if the prefab sits at y 3, row index 3 is at 3 -
				// 3×0.7 = 0.9.
				recordPosY.y = recordPosY.y - 0.7f;
				
				recordPosL.y = recordPosY.y;
				recordPosR.y = recordPosY.y;
			}
			
			if (i != currentRecordIndex) {
				// Odd indexes, which are even ranks, use record_odd; even indexes use record_even.
				records[i] = (GameObject)Instantiate(i % 2 != 0 ? record_odd_prefab : record_even_prefab, recordPosY, Quaternion.identity);
			}
			else {
				records[i] = (GameObject)Instantiate(record_current_prefab, recordPosY, Quaternion.identity);
			}
			
			foreach (Transform child in records[i].transform) {
				if (child.name == "rank") {
					recordsL[i] = child.gameObject;
					child.position = recordPosL;
					
					// create label
					if (i != 10) {
						TextMesh rankText = recordsL[i].GetComponentInChildren<TextMesh>();
						// Ranks are 1-based, so index 0 shows "1." and index 9 shows "10."; index
						// 10 gets no number here.
						rankText.text = (i + 1).ToString() + ".";
					}
					
					if (currentRecordIndex == 10 && i == 10) {
						recordsL[i].GetComponentInChildren<TextMesh>().text = "U.";
					}
					
					// rank fly
					recordsL[i].GetComponent<Fly>().startfly (RecordPivotLeft.transform.position, touched ? 0.01f : 0.5f, true, false, false);
				}
				else if (child.name == "score") {
					recordsR[i] = child.gameObject;
					child.position = recordPosR;
					
					// create label
					if (currentRecordIndex == 10 || i != 10) {
						if (GM.GameMode == GM.MODE_NORMAL) {
							// A stored 0 means an empty slot shown as "---"; a time of 12.5 shows
							// as 12.50 followed by a double-quote mark.
							recordsR[i].GetComponentInChildren<TextMesh>().text = (recordsData[i] == 0 ? "---" : recordsData[i].ToString("n2")) + "\"";
						}
						else if (GM.GameMode == GM.MODE_COUNTDOWN) {
							// Step mode shows whole numbers, or "--" for an empty slot.
							recordsR[i].GetComponentInChildren<TextMesh>().text = (recordsData[i] == 0 ? "--" : recordsData[i].ToString());
						}
					}
					
					// score fly
					recordsR[i].GetComponent<Fly>().startfly (RecordPivotRight.transform.position, touched ? 0.01f : 0.5f, true, false, false);
				}
			}
			
			records[i].transform.parent = this.transform;
			
			// The wait between rows makes them appear one after another, 0.5 seconds apart until a
			// tap.
			yield return new WaitForSeconds(touched ? 0.01f : 0.5f);
		}
		
		showRecordsFinished = true;
		
		yield return null;
	}
	
	private void init(double? newRecord = null)
	{
		if (newRecord != null) {
			recordsData = new double[11];
			
			// get records data
			if (GM.GameMode == GM.MODE_NORMAL) {
				// The stored list is copied after the insert, so the new time already sits at the
				// returned index.
				currentRecordIndex = GM.Instance.insertMeasureTimeRecords (newRecord.Value);
				GameData.MeasureTimeRecords.CopyTo(recordsData, 0);
			}
			else if (GM.GameMode == GM.MODE_COUNTDOWN) {
				// Step counts are stored as ints; Convert.ToInt32 rounds half to even, so 12.5
				// becomes 12.
				currentRecordIndex = GM.Instance.insertRestrictTimeRecords (Convert.ToInt32(newRecord.Value));
				GameData.RestrictTimeRecords.CopyTo(recordsData, 0);
			}
			
			if (currentRecordIndex == 10) {
				// Index 10 means the result stayed out of the stored list, so slot 10 is filled
				// here by hand.
				recordsData[10] = newRecord.Value;
			}
		}
		else { // not the latest
			recordsData = new double[10];
			
			// get records data
			if (GM.GameMode == GM.MODE_NORMAL) {
				currentRecordIndex = -1;
				GameData.MeasureTimeRecords.CopyTo(recordsData, 0);
			}
			else if (GM.GameMode == GM.MODE_COUNTDOWN) {
				currentRecordIndex = -1;
				GameData.RestrictTimeRecords.CopyTo(recordsData, 0);
			}
		}
		
		
		record_odd_prefab = Resources.Load ("Game/Prefabs/record_odd") as GameObject;
		record_even_prefab = Resources.Load ("Game/Prefabs/record_even") as GameObject;
		record_current_prefab = Resources.Load ("Game/Prefabs/record_current") as GameObject;
		
		// Scene pivots are reused; if none is found, one is created from a prefab, and later calls
		// then find it.
		RecordPivotLeft = GameObject.Find("RecordPivotLeft");
		if (RecordPivotLeft == null) {
			RecordPivotLeft = (GameObject)Instantiate(Resources.Load("Game/Prefabs/RecordPivotLeft"));
		}
		RecordPivotRight = GameObject.Find("RecordPivotRight");
		if (RecordPivotRight == null) {
			RecordPivotRight = (GameObject)Instantiate(Resources.Load("Game/Prefabs/RecordPivotRight"));
		}
	}
}
