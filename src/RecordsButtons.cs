/*
 * Runs the back and play buttons on the records screen. Start finds each button under its own
 * pivot child and labels it from GM.Text. OnGUI casts a ray on each mouse event and shrinks the
 * pivot above the hovered object. A release counts as a click only after a press with no drag in
 * between. A click starts a coroutine that sets loadSceneStarted, flies the two home backgrounds,
 * waits one second and loads build index 1 or the Game scene.
 */
using UnityEngine;
using System.Collections;

public class RecordsButtons : MonoBehaviour
{
	private Vector3 buttonSize_normal;
	private Vector3 buttonSize_hover;
	
	/// <summary>
	/// These scales go on the pivots rather than the buttons, 0.8 idle and 0.7 hovered, so each
	/// button shrinks with its pivot.
	/// </summary>
	private Vector3 buttonScale_normal;
	private Vector3 buttonScale_hover;
	
	private GameObject backButton;
	private GameObject playButton;
	
	private GameObject backButtonPivot;
	private GameObject playButtonPivot;
	
	private bool onClick = false;
	
	public bool loadSceneStarted = false;
	
	private bool touched;
	
	// Use this for initialization
	void Start ()
	{
		buttonScale_normal = new Vector3(0.8f, 0.8f, 1f);
		buttonScale_hover = new Vector3(0.7f, 0.7f, 1f);
		
		// FindChild paths are relative to this object; "backButtonPivot/backButton" reaches the
		// button one level down.
		backButtonPivot = this.transform.FindChild("backButtonPivot").gameObject;
		playButtonPivot = this.transform.FindChild("playButtonPivot").gameObject;
		
		backButton = this.transform.FindChild("backButtonPivot/backButton").gameObject;
		backButton.GetComponentInChildren<TextMesh>().text = GM.Text["back"];
		playButton = this.transform.FindChild("playButtonPivot/playButton").gameObject;
		playButton.GetComponentInChildren<TextMesh>().text = GM.Text["play"];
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
			screenPosition.y = Screen.height - screenPosition.y;
			RaycastHit hit;
			if (Physics.Raycast(Camera.main.ScreenPointToRay(screenPosition), out hit)) {
				if (hit.transform != null) {
					// hover on
					// Both pivots go back to normal first, so only the one under the pointer stays shrunk.
					try {
						backButtonPivot.transform.localScale = buttonScale_normal;
						playButtonPivot.transform.localScale = buttonScale_normal;
					}
					catch {
					}
					// GetComponentsInParent walks from the hit object up through all its
					// ancestors, so every ancestor whose name contains "Pivot" gets the hover
					// scale.
					foreach (Transform t in hit.transform.GetComponentsInParent<Transform>()) {
						if (t.name.IndexOf("Pivot") >= 0) {
							t.localScale = buttonScale_hover;
						}
					}
				}
				else {
					// hover out
					try {
						backButtonPivot.transform.localScale = buttonScale_normal;
						playButtonPivot.transform.localScale = buttonScale_normal;
					}
					catch {
					}
				}
			}
			else {
				// hover out
				try {
					backButtonPivot.transform.localScale = buttonScale_normal;
					playButtonPivot.transform.localScale = buttonScale_normal;
				}
				catch {
				}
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
				
				try {
					backButtonPivot.transform.localScale = buttonScale_normal;
					playButtonPivot.transform.localScale = buttonScale_normal;
				}
				catch {
				}
				
				if (onClick && hit.transform != null) {
					if (hit.transform.gameObject == backButton) {
						StartCoroutine(LoadScene(1));
					}
					else if (hit.transform.gameObject == playButton) {
						StartCoroutine(LoadScene("Game"));
					}
					
					// onClick is cleared after each click, so another release without a new press
					// does nothing.
					onClick = false;
				}
			}
		}
	}
	
	IEnumerator LoadScene (int level)
	{
		loadSceneStarted = true;
		
		// An exception here, such as a missing background, ends the coroutine before the scene
		// loads.
		GameObject.Find("HomeBackgroundL").GetComponent<Fly>().startfly(new Vector3(0f, 0f, 0f), 0.3f, true, false, false);
		GameObject.Find("HomeBackgroundR").GetComponent<Fly>().startfly(new Vector3(0f, 0f, 0f), 0.3f, true, false, false);
		
		yield return new WaitForSeconds(1f);

		GM.LoadScene(level);
	}
	
	IEnumerator LoadScene (string levelname)
	{
		// The flag is set before the flights start, so it is already true during the one-second
		// wait.
		loadSceneStarted = true;
		
		GameObject.Find("HomeBackgroundL").GetComponent<Fly>().startfly(new Vector3(0f, 0f, 0f), 0.3f, true, false, false);
		GameObject.Find("HomeBackgroundR").GetComponent<Fly>().startfly(new Vector3(0f, 0f, 0f), 0.3f, true, false, false);
		
		yield return new WaitForSeconds(1f);
		
		GM.LoadSceneByName(levelname);
	}
}
