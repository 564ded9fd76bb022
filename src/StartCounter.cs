/*
 * Animates a countdown label: each pass snaps it to the left edge, flies it just short of and just
 * past a resting point, then off to the right, 0.7 s in all. StartCountDown stores the positions
 * and starts the loop, and countFinished turns true after the last pass.
 */
using UnityEngine;
using System.Collections;

public class StartCounter : MonoBehaviour {
	public bool countFinished = false;
	
	private int countDown;
	private Vector3 leftEnd;
	private Vector3 rightEnd;
	private Vector3 stationaryPos;
	
	// Use this for initialization
	void Start() {
		this.countFinished = false;
	}
	
	// Update is called once per frame
	void Update() {
	
	}
	
	public void StartCountDown(int countTimes, Vector3 LeftEnd, Vector3 RightEnd, Vector3 StationaryPos) {
		this.countDown = countTimes;
		this.leftEnd = LeftEnd;
		this.rightEnd = RightEnd;
		this.stationaryPos = StationaryPos;
		StartCoroutine("start");
	}
	
	/// <summary>
	/// With countTimes 3, the passes show the initial text, then "2", "1", "0", and the fourth pass
	/// ends it. A negative count skips the loop and never sets countFinished.
	/// </summary>
	IEnumerator start() {
		while(this.countDown >= 0) {
			Vector3 resetPos = new Vector3(this.leftEnd.x,this.transform.position.y,this.transform.position.z);
			this.transform.position = resetPos;
			this.gameObject.GetComponent<Fly>().startfly(new Vector3(this.stationaryPos.x-0.2f,0,0),0.2f,true,false,false);
			yield return new WaitForSeconds(0.2f);
			this.gameObject.GetComponent<Fly>().startfly(new Vector3(this.stationaryPos.x+0.2f,0,0),0.3f,true,false,false);
			yield return new WaitForSeconds(0.3f);
			this.gameObject.GetComponent<Fly>().startfly(this.rightEnd,0.2f,true,false,false);
			yield return new WaitForSeconds(0.2f);
			if(this.countDown <= 0) {
				this.countDown = -1;
				GameObject.Find("StartCounterBackground").GetComponent<SpriteRenderer>().enabled = false;
				this.gameObject.SetActive(false);
				this.countFinished = true;
			}
			else {
				this.countDown--;
				this.gameObject.GetComponent<TextMesh>().text = this.countDown.ToString();
			}
		}
	}
}
