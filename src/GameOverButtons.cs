/*
 * Runs the two buttons on the game-over screen. Start finds the back and play-again children by
 * name and labels them from GM.Text. OnGUI casts a ray on every mouse event to shrink the object
 * under the pointer and to spot a click. onClick is set on mouse down and cleared by a drag, so a
 * release counts only if no drag came after the last press. A click starts a coroutine that flies
 * the buttons, the big game-over texts and the home backgrounds away, then loads the next scene.
 * Start must run before OnGUI, which uses both button references.
 */
using UnityEngine;
using System.Collections;

public class GameOverButtons : MonoBehaviour
{
	/// <summary>
	/// Local scale of an idle button; the hover scale is smaller, so hovering shrinks a button from
	/// 281×80 to 246×70.
	/// </summary>
	private Vector3 buttonSize_normal;
	private Vector3 buttonSize_hover;
	
	private GameObject backButton;
	private GameObject playagainButton;
	
	/// <summary>
	/// True from a mouse down until a drag event; it is not cleared after a click.
	/// </summary>
	private bool onClick = false;
	
	// Use this for initialization
	void Start ()
	{
		// Only direct children with these exact names are matched; any other child is ignored and
		// leaves its field unset.
		foreach (Transform child in this.transform) {
			if (child.gameObject.name == "backButton") {
				backButton = child.gameObject;
				backButton.GetComponentInChildren<TextMesh>().text = GM.Text["back"];
			}
			else if (child.gameObject.name == "playagainButton") {
				playagainButton = child.gameObject;
				playagainButton.GetComponentInChildren<TextMesh>().text = GM.Text["play_again"];
			}
		}
		
		buttonSize_normal = new Vector3(281f, 80f, 1f);
		buttonSize_hover = new Vector3(246f, 70f, 1f);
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
			// Event mouse positions count y from the top, but ScreenPointToRay counts from the
			// bottom, so y is flipped: on a 1080-pixel-high screen, 100 becomes 980.
			screenPosition.y = Screen.height - screenPosition.y;
			RaycastHit hit;
			if (Physics.Raycast(Camera.main.ScreenPointToRay(screenPosition), out hit)) {
				if (hit.transform != null) {
					// hover on
					// both are reset first, so only the one under the pointer shrinks
					backButton.transform.localScale = buttonSize_normal;
					playagainButton.transform.localScale = buttonSize_normal;
					hit.transform.localScale = buttonSize_hover;
				}
				else {
					// hover out
					backButton.transform.localScale = buttonSize_normal;
					playagainButton.transform.localScale = buttonSize_normal;
				}
			}
			else {
				// hover out
				backButton.transform.localScale = buttonSize_normal;
				playagainButton.transform.localScale = buttonSize_normal;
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
				backButton.transform.localScale = buttonSize_normal;
				// Both scales are reset before the hit test, so neither button stays shrunk while
				// the exit animation runs.
				playagainButton.transform.localScale = buttonSize_normal;
				
				// When the ray missed, hit has no transform and nothing loads.
				if (onClick && hit.transform != null) {
					if (hit.transform.gameObject == backButton) {
						// Back passes build index 1 to GM.LoadScene, while play again loads the
						// scene named Game.
						StartCoroutine(LoadScene(1));
					}
					else if (hit.transform.gameObject == playagainButton) {
						StartCoroutine(LoadScene("Game"));
					}
				}
			}
		}
	}
	
	private void flyIn ()
	{
	}
	
	/// <summary>
	/// Both overloads play the same exit animation and differ only in loading by build index or by
	/// scene name.
	/// </summary>
	IEnumerator LoadScene (int level)
	{
		// game over text flying out
		backButton.GetComponent<Fly>().startfly(GM.LeftDestroyPos, 0.3f, true, false, false);
		playagainButton.GetComponent<Fly>().startfly(GM.RightDestroyPos, 0.3f, true, false, false);
		
		// These objects are looked up by name and may be absent; the NullReferenceException from a
		// null Find is swallowed, and flights started before the failing lookup still run.
		try {
			GameObject.Find("GameOverText_Big(Clone)").GetComponent<Fly>().startfly(GM.LeftDestroyPos, 0.3f, true, false, false);
			GameObject.Find("GameOverText_Big_2(Clone)").GetComponent<Fly>().startfly(GM.RightDestroyPos, 0.3f, true, false, false);
			
			GameObject.Find("HomeBackgroundL").GetComponent<Fly>().startfly(new Vector3(0f, 0f, 0f), 0.3f, true, false, false);
			GameObject.Find("HomeBackgroundR").GetComponent<Fly>().startfly(new Vector3(0f, 0f, 0f), 0.3f, true, false, false);
		}
		catch {
		}
		
		// The one-second wait lets the flights started above play before the scene is replaced.
		yield return new WaitForSeconds(1f);

		GM.LoadScene(level);
	}
	
	IEnumerator LoadScene (string levelname)
	{
		// game over text flying out
		backButton.GetComponent<Fly>().startfly(GM.LeftDestroyPos, 0.3f, true, false, false);
		playagainButton.GetComponent<Fly>().startfly(GM.RightDestroyPos, 0.3f, true, false, false);
		
		try {
			GameObject.Find("GameOverText_Big(Clone)").GetComponent<Fly>().startfly(GM.LeftDestroyPos, 0.3f, true, false, false);
			GameObject.Find("GameOverText_Big_2(Clone)").GetComponent<Fly>().startfly(GM.RightDestroyPos, 0.3f, true, false, false);
			
			GameObject.Find("HomeBackgroundL").GetComponent<Fly>().startfly(new Vector3(0f, 0f, 0f), 0.3f, true, false, false);
			GameObject.Find("HomeBackgroundR").GetComponent<Fly>().startfly(new Vector3(0f, 0f, 0f), 0.3f, true, false, false);
		}
		catch {
		}
		
		yield return new WaitForSeconds(1f);
		
		GM.LoadSceneByName(levelname);
	}
}
