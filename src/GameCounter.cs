/*
 * Shows a timer on this object's TextMesh: counting up after start(), or down from a given total
 * when started with isCountDown, setting finished at zero. FixedUpdate drives the display from
 * Time.timeSinceLevelLoad, and stop() freezes it and marks it finished.
 */
using UnityEngine;
using System.Collections;

public class GameCounter : MonoBehaviour {
	TextMesh TimeTextMesh;
	
	bool isCountDown;
	public bool started;
	public float time;
	public bool finished;
	float startTime;

	void Start () {
		TimeTextMesh = GetComponent<TextMesh>();
	}
	
	void Update () {
		
	}
	
	void FixedUpdate(){
		if(started && !finished)
		{
			if(!isCountDown){
				time = Time.timeSinceLevelLoad - startTime;
				TimeTextMesh.text = time.ToString("F2");
			}else{
				// In countdown mode time holds the total and the display shows total minus
				// elapsed. A total of 10 started at 5 s shows 2.50 at 12.5 s.
				if((time - (Time.timeSinceLevelLoad - startTime)) <= 0){
					finished = true;
					started = false;
					TimeTextMesh.text = 0f.ToString("F2");
				}else{
					TimeTextMesh.text = (time - (Time.timeSinceLevelLoad - startTime)).ToString("F2");
				}
			}
		}
	}
	
	public void start(bool isCountDown = false, float countTime = 0){
		// Calls while running are ignored, so a caller may call this every frame.
		if(!started)
		{
			this.isCountDown = isCountDown;
			if(isCountDown) time = countTime;
			
			startTime = Time.timeSinceLevelLoad;
			started = true;
			finished = false;
		}
	}
	
	IEnumerator counting(){
		while(started){
			yield return new WaitForSeconds(.01f);
			if(!isCountDown){
				time = Time.timeSinceLevelLoad - startTime;
			}else{
				time = time - (Time.timeSinceLevelLoad - startTime);
				if(time <= 0)
				{
					time = 0;
					finished = true;
					started = false;
				}
			}
			
			TimeTextMesh.text = time.ToString("F2");
		}
	}
	
	public void stop(){
		if(started)
		{
			started = false;
			finished = true;
			StopCoroutine("counting");
		}
	}
	
	public void setText(string text)
	{
		TimeTextMesh.text = text;
	}
}
