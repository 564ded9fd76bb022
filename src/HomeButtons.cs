/*
 * Runs the home screen. Start shows the banner ad, finds the four button children by name and
 * labels them from GM.Text, nudging the two play labels for English. It then creates the
 * intro-text prefabs for the chosen language. OnGUI casts a ray on each mouse event, shrinks
 * whatever it hits, and treats a release as a click only if no drag came after the press. A click
 * flies all four buttons off screen and loads Game, Records or Setting after 0.8 seconds; the two
 * play buttons first set GM.GameMode.
 */
using UnityEngine;
using System.Collections;

public class HomeButtons : MonoBehaviour
{
	/// <summary>
	/// Idle and hovered local scales; the hover scale is the smaller one, 281×80 down to 246×70.
	/// </summary>
	private Vector3 buttonSize_normal;
	private Vector3 buttonSize_hover;
	
	private GameObject playButton_timeCount;
	private GameObject playButton_stepCount;
	private GameObject recordsButton;
	private GameObject settingButton;
	
	/// <summary>
	/// Set on mouse down and cleared by a drag; a mouse up acts only while it is true.
	/// </summary>
	private bool onClick = false;
	
	// Use this for initialization
	void Start ()
	{
		GM.AdsController.ShowBanner();
		
		foreach (Transform child in this.transform) {
			if (child.gameObject.name == "playButton_timeCount") {
				playButton_timeCount = child.gameObject;
				playButton_timeCount.GetComponentInChildren<TextMesh>().text = GM.Text["play_time_count"];
				// For English only, the label's local x is set to 0.0005, while y and z keep their
				// values.
				if (GameData.Setting_lang == "eng") {
					Vector3 textPos = playButton_timeCount.GetComponentInChildren<TextMesh>().transform.localPosition;
					textPos.x = 0.0005f;
					playButton_timeCount.GetComponentInChildren<TextMesh>().transform.localPosition = textPos;
				}
			}
			else if (child.gameObject.name == "playButton_stepCount") {
				playButton_stepCount = child.gameObject;
				playButton_stepCount.GetComponentInChildren<TextMesh>().text = GM.Text["play_step_count"];
				if (GameData.Setting_lang == "eng") {
					Vector3 textPos = playButton_stepCount.GetComponentInChildren<TextMesh>().transform.localPosition;
					textPos.x = 0.0005f;
					playButton_stepCount.GetComponentInChildren<TextMesh>().transform.localPosition = textPos;
				}
			}
			else if (child.gameObject.name == "recordsButton") {
				recordsButton = child.gameObject;
				recordsButton.GetComponentInChildren<TextMesh>().text = GM.Text["records"];
			}
			else if (child.gameObject.name == "settingButton") {
				settingButton = child.gameObject;
				settingButton.GetComponentInChildren<TextMesh>().text = GM.Text["setting"];
			}
		}
		
		buttonSize_normal = new Vector3(281f, 80f, 1f);
		buttonSize_hover = new Vector3(246f, 70f, 1f);
		
		// Five cht intro prefabs, seven eng ones, and none for any other language; each path ends
		// in a 1-based index, for example "Home/Prefabs/IntroText_eng_3".
		if (GameData.Setting_lang == "cht") {
			for (int i = 1; i <= 5; i++) {
				Instantiate(Resources.Load("Home/Prefabs/IntroText_cht_" + i.ToString()));
			}
		}
		else if (GameData.Setting_lang == "eng") {
			for (int i = 1; i <= 7; i++) {
				Instantiate(Resources.Load("Home/Prefabs/IntroText_eng_" + i.ToString()));
			}
		}
	}
	
	// Update is called once per frame
	void Update ()
	{
	}
	
	void OnGUI ()
	{
		if (Event.current.isMouse) {
			// shoot a ray to detect hover
			Vector3 screenPosition = Event.current.mousePosition;
			// Event y counts from the top of the screen and ScreenPointToRay from the bottom, so a
			// y of 100 on an 800-pixel-high screen becomes 700.
			screenPosition.y = Screen.height - screenPosition.y;
			RaycastHit hit;
			if (Physics.Raycast(Camera.main.ScreenPointToRay(screenPosition), out hit)) {
				if (hit.transform != null) {
					// hover on
					// all four are reset first, so only the one under the pointer shrinks
					playButton_timeCount.transform.localScale = buttonSize_normal;
					playButton_stepCount.transform.localScale = buttonSize_normal;
					recordsButton.transform.localScale = buttonSize_normal;
					settingButton.transform.localScale = buttonSize_normal;
					// Whatever collider the ray hits gets the hover scale, not only the four
					// buttons.
					hit.transform.localScale = buttonSize_hover;
				}
				else {
					// hover out
					playButton_timeCount.transform.localScale = buttonSize_normal;
					playButton_stepCount.transform.localScale = buttonSize_normal;
					recordsButton.transform.localScale = buttonSize_normal;
					settingButton.transform.localScale = buttonSize_normal;
				}
			}
			else {
				// hover out
				playButton_timeCount.transform.localScale = buttonSize_normal;
				playButton_stepCount.transform.localScale = buttonSize_normal;
				recordsButton.transform.localScale = buttonSize_normal;
				settingButton.transform.localScale = buttonSize_normal;
			}
			
			if (Event.current.type == EventType.MouseDown) {
				// mouse down
				onClick = true;
			}
			else if (Event.current.type == EventType.MouseDrag) {
				// mouse drag
				onClick = false;
			}
			else if (Event.current.type == EventType.MouseUp) {
				// on click
				playButton_timeCount.transform.localScale = buttonSize_normal;
				playButton_stepCount.transform.localScale = buttonSize_normal;
				recordsButton.transform.localScale = buttonSize_normal;
				settingButton.transform.localScale = buttonSize_normal;
				
				// The button is chosen by comparing the hit object with the stored references; a
				// hit on any other collider loads nothing.
				if (onClick && hit.transform != null) {
					if (hit.transform.gameObject == playButton_timeCount) {
						// Records reads GM.GameMode to pick its list and score format: MODE_NORMAL
						// is the time list, MODE_COUNTDOWN the step list.
						GM.GameMode = GM.MODE_NORMAL;
						StartCoroutine(LoadScene("Game"));
					}
					else if (hit.transform.gameObject == playButton_stepCount) {
						GM.GameMode = GM.MODE_COUNTDOWN;
						StartCoroutine(LoadScene("Game"));
					}
					else if (hit.transform.gameObject == recordsButton) {
						StartCoroutine(LoadScene("Records"));
					}
					else if (hit.transform.gameObject == settingButton) {
						StartCoroutine(LoadScene("Setting"));
					}
				}
			}
		}
	}
	
	private void flyIn ()
	{
	}
	
	IEnumerator LoadScene (int level)
	{
		// The buttons fly alternately toward x -6 and x 6, so they leave left and right in turn.
		playButton_timeCount.GetComponent<Fly>().startfly(new Vector3(-6f, 0f, 0f), 0.3f, true, false, false);
		playButton_stepCount.GetComponent<Fly>().startfly(new Vector3(6f, 0f, 0f), 0.3f, true, false, false);
		recordsButton.GetComponent<Fly>().startfly(new Vector3(-6f, 0f, 0f), 0.3f, true, false, false);
		settingButton.GetComponent<Fly>().startfly(new Vector3(6f, 0f, 0f), 0.3f, true, false, false);
			
		// The 0.8-second wait lets those flights run before GM swaps the scene.
		yield return new WaitForSeconds(0.8f);

		GM.LoadScene(level);
	}
	
	/// <summary>
	/// Same exit as the index overload, but the scene is loaded by name through GM.LoadSceneByName.
	/// </summary>
	IEnumerator LoadScene (string levelname)
	{
		playButton_timeCount.GetComponent<Fly>().startfly(new Vector3(-6f, 0f, 0f), 0.3f, true, false, false);
		playButton_stepCount.GetComponent<Fly>().startfly(new Vector3(6f, 0f, 0f), 0.3f, true, false, false);
		recordsButton.GetComponent<Fly>().startfly(new Vector3(-6f, 0f, 0f), 0.3f, true, false, false);
		settingButton.GetComponent<Fly>().startfly(new Vector3(6f, 0f, 0f), 0.3f, true, false, false);
		
		yield return new WaitForSeconds(0.8f);
		
		GM.LoadSceneByName(levelname);
	}
}
