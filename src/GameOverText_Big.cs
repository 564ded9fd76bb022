/*
 * On start, flies this text to its pivot object, waits one second, then sends it toward the origin
 * with a 3 duration instead of 0.3. Each name looks for the scene pivot first, then for a
 * "(Clone)" copy.
 */
using UnityEngine;
using System.Collections;

public class GameOverText_Big : MonoBehaviour
{
	// Use this for initialization
	void Start ()
	{
		this.go();
	}
	
	// Update is called once per frame
	void Update ()
	{	
	}
	
	void FixedUpdate ()
	{
	}
	
	public void go() {
		StartCoroutine("flyTheText");
	}
	
	IEnumerator flyTheText()
	{
		// get the pivot position
		Fly flyController = this.gameObject.GetComponent<Fly>();
		GameObject pivot;
		
		// Any name that contains the digit 2 takes this branch, including the
		// "GameOverText_Big_2(Clone)" instance.
		if (this.gameObject.name.IndexOf("2") >= 0) { // is GameOverText_Big_2
			try {
				pivot = GameObject.Find("GameOverText_Big_Pivot_2");
				if (pivot == null)
					pivot = GameObject.Find("GameOverText_Big_Pivot_2(Clone)");
			}
			catch {
				pivot = GameObject.Find("GameOverText_Big_Pivot_2(Clone)");
			}
			flyController.startfly(pivot.transform.position, 0.3f, true, false, false);
		}
		else {
			try {
				pivot = GameObject.Find("GameOverText_Big_Pivot");
				if (pivot == null)
					pivot = GameObject.Find("GameOverText_Big_Pivot(Clone)");
			}
			catch { 
				pivot = GameObject.Find("GameOverText_Big_Pivot(Clone)");
			}
			
			flyController.startfly(pivot.transform.position, 0.3f, true, false, false);
		}
		
		yield return new WaitForSeconds(1f);
		
		// text flying out of the scene
		flyController.startfly(new Vector3(0f, 0f, 0f), 3f, true, false, false);
	}
}
