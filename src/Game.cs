/*
 * Runs one round of a swipe game: eight sliders sit in a ring buffer, stacked 1.6 units apart
 * above the Pivot, and the player must swipe the bottom one in the direction its label shows. A
 * correct swipe sends that slider off, lowers the stack one step by re-creating the moving pivot,
 * and refills the emptied slot at the top. A wrong swipe starts GameOver. Start builds the stack,
 * startProcess runs the intro and the 3-count, OnGUI reads swipes once StartCounter.countFinished
 * is set, Update animates the stack and ends countdown rounds, and WIN or GameOver play the
 * closing sequence.
 */
using UnityEngine;
using System.Collections;

public class Game : MonoBehaviour {
	
	public const bool slideLeft = true;
	public const bool slideRight = false;
	
	/// <summary>
	/// Ring buffer of the live sliders; currentIndex is the bottom slider the player must swipe,
	/// and slot (currentIndex+7)%8 holds the top one.
	/// </summary>
	private GameObject[] Sliders;
	/// <summary>
	/// Required swipe direction for the slider in the same slot of Sliders.
	/// </summary>
	private bool[] LeftRight;
	private GameObject Pivot;
	private GameObject movingPivotPrefab;
	/// <summary>
	/// Parent of the stacked sliders, so moving it moves the whole stack; it is destroyed and
	/// re-created after each correct swipe.
	/// </summary>
	private GameObject movingPivotInstance;
	private GameObject Slider_white_Prefab;
	private GameObject Slider_black_Prefab;
	private int length;
	/// <summary>
	/// In normal mode remaindingLength counts swipes left to win and remaindingBoxToGen counts
	/// sliders still to create; countdown mode lowers neither, so its stack refills without end.
	/// </summary>
	private int remaindingLength;
	private int remaindingBoxToGen;
	private int currentIndex;
	
	private float countDownTime;
	
	/// <summary>
	/// Set in Start; the destroy positions lie one unit outside each limit.
	/// </summary>
	public static Transform LeftLimit;
	public static Transform RightLimit;
	
	public static Vector3 LeftDestroyPos;
	public static Vector3 RightDestroyPos;
	
	private Vector2 touchPos;
	
	private float Velocity;
	
	private StartCounter StartCounter;
	private GameCounter GameCounter;
	
	/// <summary>
	/// Correct swipes in countdown mode, passed to Records as the score.
	/// </summary>
	private int StepCount;
	
	private Camera mainCamera, endGameCamera;
	public bool gameOver;
	
	private PelraVio.NormetiaRandom NormetiaRandom;
	
	void Start () {
		GM.AdsController.ShowBanner();	//首次攤出廣告
		GM.AdsController.RequestInterstitial(); //首次先載入插頁式廣告
		
		GM.passSound.reset();
		
		gameOver = false;
		
		Pivot = GameObject.FindWithTag("Pivot");
		movingPivotPrefab = Resources.Load("Game/Prefabs/movingPivot") as GameObject;
		Slider_white_Prefab = Resources.Load("Game/Prefabs/Slider_white") as GameObject;
		Slider_black_Prefab = Resources.Load("Game/Prefabs/Slider_black") as GameObject;
		
		// A normal round is won after 30 swipes; the loop below creates eight sliders, leaving
		// remaindingBoxToGen at 22, so 30 sliders exist over the whole round.
		remaindingBoxToGen = remaindingLength  = length = 30;
		
		countDownTime = 10;
		
		LeftLimit = GameObject.FindWithTag("LeftLimit").transform;
		RightLimit = GameObject.FindWithTag("RightLimit").transform;
		LeftDestroyPos = LeftLimit.position;
		LeftDestroyPos.x -= 1f;
		RightDestroyPos = RightLimit.position;
		RightDestroyPos.x += 1f;
		
		StartCounter = GameObject.FindWithTag("StartCounter").GetComponent<StartCounter>();
		GameCounter = GameObject.Find("GameCounter").GetComponent<GameCounter>();
		// A sortingOrder of 1 draws the counter over renderers of lower order in the same sorting
		// layer.
		GameCounter.gameObject.renderer.sortingOrder = 1;
		// "n2" formats 10 as 10.00 before the countdown starts.
		if(GM.GameMode == GM.MODE_COUNTDOWN) GameCounter.setText(countDownTime.ToString("n2"));
		
		mainCamera = Camera.main;
		NormetiaRandom = new PelraVio.NormetiaRandom();
		
		
		
		// Coroutines here are started by name, so renaming startProcess, WIN or GameOver stops
		// them from running without a compile error.
		StartCoroutine("startProcess");
		
		
		
		// The first pivot uses the prefab's own position; setting a slider's parent keeps its
		// world position, so the stack stays where it was placed.
		movingPivotInstance = Instantiate(movingPivotPrefab) as GameObject;
		Sliders = new GameObject[8];
		LeftRight = new bool[8];
		for(int i=0;i<8;i++)
		{
			// Zero picks the white prefab and any other value picks black; the direction below is
			// drawn the same way.
			int leftRight = NormetiaRandom.rand01();
			// Slot i sits 1.6·i above the Pivot: slot 0 at the Pivot, slot 7 at 11.2 above it.
			float y = Pivot.transform.position.y + (1.6f * i);
			if(leftRight == 0)
				Sliders[i] = Instantiate(Slider_white_Prefab, new Vector3(0,y,0), Quaternion.identity) as GameObject;
			else
				Sliders[i] = Instantiate(Slider_black_Prefab, new Vector3(0,y,0), Quaternion.identity) as GameObject;
			
			int movingDirection = NormetiaRandom.rand01();
			// Each label gets a small random x offset and a random z rotation.
			float rndX = Random.Range(-0.00316f,0.00385f);
			Vector3 rndEulerAngles = new Vector3(0,0,Random.Range(0,360f));
			if(movingDirection == 0)
			{
				LeftRight[i] = GM.slideLeft;
				TextMesh TextMesh = Sliders[i].GetComponentInChildren<TextMesh>();
				TextMesh.text = GM.Text["left"];
				
				Vector3 pos = TextMesh.gameObject.transform.localPosition;
				pos.x = rndX;
				TextMesh.gameObject.transform.localPosition = pos;
				
				// Index 0 of GetComponentsInChildren is the text object's own transform, so index
				// 1 rotates its first child.
				TextMesh.GetComponentsInChildren<Transform>()[1].localRotation = Quaternion.Euler(rndEulerAngles);
			}
			else
			{
				LeftRight[i] = GM.slideRight;
				TextMesh TextMesh = Sliders[i].GetComponentInChildren<TextMesh>();
				TextMesh.text = GM.Text["right"];
				
				Vector3 pos = TextMesh.gameObject.transform.localPosition;
				pos.x = rndX;
				TextMesh.gameObject.transform.localPosition = pos;
				
				TextMesh.GetComponentsInChildren<Transform>()[1].localRotation = Quaternion.Euler(rndEulerAngles);
			}
			
			Sliders[i].transform.parent = movingPivotInstance.transform;
			
			if(GM.GameMode == GM.MODE_NORMAL) remaindingBoxToGen--;
		}
		
		currentIndex = 0;
	}
	
	private IEnumerator startProcess()
	{
		GameObject HomeBackgroundL = GameObject.Find("HomeBackgroundL");
		// The home backgrounds fly to 1.5 units inside each limit over 0.8 s; missing ones are
		// skipped. The wait matches that duration, so the 3-count starts after they arrive.
		if(HomeBackgroundL != null)		HomeBackgroundL.GetComponent<Fly>().startfly(new Vector3(LeftLimit.position.x + 1.5f, 0, 0), 0.8f);
		GameObject HomeBackgroundR = GameObject.Find("HomeBackgroundR");
		if(HomeBackgroundR != null)		HomeBackgroundR.GetComponent<Fly>().startfly(new Vector3(RightLimit.position.x - 1.5f, 0, 0), 0.8f);
		
		yield return new WaitForSeconds(0.8f);
		
		StartCounter.StartCountDown(3, LeftLimit.transform.position, RightLimit.transform.position, Pivot.transform.position);
	}
	
	void FixedUpdate () {
		
	}
	
	void Update () {
		
		if(movingPivotInstance != null)
		{
			// A new pivot is spawned at the next slider, 1.6 above the Pivot, and SmoothDamp with
			// a 0.2 s smooth time slides it down. Once Approximately holds, it snaps exactly, so
			// the inequality stops further work.
			if(movingPivotInstance.transform.position.y != Pivot.transform.position.y)
			{
				if(Mathf.Approximately(movingPivotInstance.transform.position.y, Pivot.transform.position.y))
				{
					movingPivotInstance.transform.position = Pivot.transform.position;
				}
				else
				{
					movingPivotInstance.transform.position = new Vector3(Pivot.transform.position.x, 
																		 Mathf.SmoothDamp(movingPivotInstance.transform.position.y, Pivot.transform.position.y, ref Velocity, 0.2f),
																		 Pivot.transform.position.z
																		 );
				}
			}
		}
		
		
		//handling counter
		if(GM.GameMode == GM.MODE_COUNTDOWN)
		{
			// gameOver is set before WIN starts, so the next frame does not start WIN a second
			// time.
			if(StartCounter.countFinished && GameCounter.finished && !gameOver)
			{
				gameOver = true;
				StartCoroutine("WIN");
			}
		}
	}
	
	void OnGUI()
	{
		// OnGUI runs on every GUI event, but GameCounter.start ignores calls while started. After
		// stop() sets finished, this guard blocks all further swipes.
		if(StartCounter.countFinished && remaindingLength > 0 && !gameOver && !GameCounter.finished)
		{
			if(GM.GameMode == GM.MODE_NORMAL)	GameCounter.start();
			else if(GM.GameMode == GM.MODE_COUNTDOWN)	GameCounter.start(true, countDownTime);
			
			// MouseDown stores the touch point and MouseUp compares only x. A release at exactly
			// the same x does nothing, and vertical movement is ignored.
			if(Event.current.isMouse && GameCounter.started){
				Vector2 mousePos = Event.current.mousePosition;
				Vector2 deltaPos = Event.current.delta;
				EventType eventType = Event.current.type;
				
				if(eventType == EventType.MouseDown){
					touchPos = mousePos;
				}else if(eventType == EventType.MouseUp){
					
					// GUI x grows to the right, so a positive difference is a rightward swipe.
					if(mousePos.x - touchPos.x > 0)
					{
						if(LeftRight[currentIndex] == GM.slideRight)
						{
							if(GameData.Setting_sound) GM.passSound.Play();
							
							// Wraps after the last slot: 7 becomes 0.
							int newCurrentIndex = (currentIndex+1)%8;
							
							// Destroy takes effect at the end of the frame, so the new pivot is
							// created, and the seven other slots are moved under it, before the
							// old pivot is removed. For newCurrentIndex 3 the loop covers 3..7, 0
							// and 1, skipping slot 2, the one just passed.
							Destroy(movingPivotInstance);
							if(Sliders[newCurrentIndex] != null)
							{
								movingPivotInstance = Instantiate(movingPivotPrefab, Sliders[newCurrentIndex].transform.position, Quaternion.identity) as GameObject;
								for(int i=newCurrentIndex;i<(newCurrentIndex+8-1);i++)
								{
									if(Sliders[i%8] != null)
										Sliders[i%8].transform.parent = movingPivotInstance.transform;
								}
							}
							Sliders[currentIndex].GetComponent<pass>().bye(LeftRight[currentIndex], 0.2f);
							Sliders[currentIndex].GetComponent<pass>().enabled = true;
							
							//update length
							if(GM.GameMode == GM.MODE_NORMAL)			remaindingLength--;
							else if(GM.GameMode == GM.MODE_COUNTDOWN)	StepCount++;
							
							// Refills the vacated slot before currentIndex advances. The new
							// slider is positioned from slot (slot+7)%8, the current top.
							genSliderAtTheEnd(currentIndex);
							currentIndex = newCurrentIndex;
							
							// Only normal mode reaches zero here; countdown rounds end through
							// Update.
							if(remaindingLength == 0)
							{
								GameCounter.stop();
								StartCoroutine("WIN");
							}
						}
						else
						{
							// Stopping the counter first makes the OnGUI guard reject input at
							// once.
							if(GameData.Setting_sound) GM.passSound.PlayLoseSound();
							
							GameCounter.stop();
							StartCoroutine("GameOver");
						}
					}
					else if(mousePos.x - touchPos.x < 0)
					{
						// Mirror of the rightward branch, for a leftward swipe.
						if(LeftRight[currentIndex] == GM.slideLeft)
						{
							if(GameData.Setting_sound) GM.passSound.Play();
							
							int newCurrentIndex = (currentIndex+1)%8;
							
							Destroy(movingPivotInstance);
							if(Sliders[newCurrentIndex] != null)
							{
								movingPivotInstance = Instantiate(movingPivotPrefab, Sliders[newCurrentIndex].transform.position, Quaternion.identity) as GameObject;
								for(int i=newCurrentIndex;i<(newCurrentIndex+8-1);i++)
								{
									if(Sliders[i%8] != null)
										Sliders[i%8].transform.parent = movingPivotInstance.transform;
								}
							}
							Sliders[currentIndex].GetComponent<pass>().bye(LeftRight[currentIndex], 0.2f);
							Sliders[currentIndex].GetComponent<pass>().enabled = true;
							
							//update length
							if(GM.GameMode == GM.MODE_NORMAL)			remaindingLength--;
							else if(GM.GameMode == GM.MODE_COUNTDOWN)	StepCount++;
							
							genSliderAtTheEnd(currentIndex);
							currentIndex = newCurrentIndex;
							
							if(remaindingLength == 0)
							{
								GameCounter.stop();
								StartCoroutine("WIN");
							}
						}
						else
						{
							if(GameData.Setting_sound) GM.passSound.PlayLoseSound();
							
							GameCounter.stop();
							StartCoroutine("GameOver");
						}
					}
				}
			}
		}
	}
	
	/// <summary>
	/// Overwrites the given slot, so call it only after movingPivotInstance is the new pivot. The
	/// new slider is placed 1.6 above the top slider in local space. Example: after a swipe from
	/// slot 2, slot 3 sits at local y 0 and slot 1 at 9.6, so the new slot 2 goes to 11.2.
	/// </summary>
	private void genSliderAtTheEnd(int currentIndex)
	{
		if(remaindingBoxToGen>0)
		{
			int leftRight = NormetiaRandom.rand01();
			// This y is replaced by the local position set below.
			float y = Pivot.transform.position.y + (1.6f * 8);
			if(leftRight == 0)
				Sliders[currentIndex] = Instantiate(Slider_white_Prefab, new Vector3(0,y,0), Quaternion.identity) as GameObject;
			else
				Sliders[currentIndex] = Instantiate(Slider_black_Prefab, new Vector3(0,y,0), Quaternion.identity) as GameObject;
			Sliders[currentIndex].transform.parent = movingPivotInstance.transform;
			
			Vector3 lastPos = Sliders[(currentIndex+7)%8].transform.localPosition;
			Sliders[currentIndex].transform.localPosition = new Vector3(lastPos.x,lastPos.y+1.6f,lastPos.z);
			
			int movingDirection = NormetiaRandom.rand01();
			float rndX = Random.Range(-0.00316f,0.00385f);
			Vector3 rndEulerAngles = new Vector3(0,0,Random.Range(0,360f));
			if(movingDirection == 0)
			{
				LeftRight[currentIndex] = GM.slideLeft;
				TextMesh TextMesh = Sliders[currentIndex].GetComponentInChildren<TextMesh>();
				TextMesh.text = GM.Text["left"];
				
				Vector3 pos = TextMesh.gameObject.transform.localPosition;
				pos.x = rndX;
				TextMesh.gameObject.transform.localPosition = pos;
				
				TextMesh.GetComponentsInChildren<Transform>()[1].localRotation = Quaternion.Euler(rndEulerAngles);
			}
			else
			{
				LeftRight[currentIndex] = GM.slideRight;
				TextMesh TextMesh = Sliders[currentIndex].GetComponentInChildren<TextMesh>();
				TextMesh.text = GM.Text["right"];
				
				Vector3 pos = TextMesh.gameObject.transform.localPosition;
				pos.x = rndX;
				TextMesh.gameObject.transform.localPosition = pos;
				
				TextMesh.GetComponentsInChildren<Transform>()[1].localRotation = Quaternion.Euler(rndEulerAngles);
			}
			// Countdown mode never lowers the count, so this slot is always refilled.
			if(GM.GameMode == GM.MODE_NORMAL) remaindingBoxToGen--;
		}
	}
	
	/// <summary>
	/// The failed slider rotates toward the opposite of its required direction for 0.5 s. All
	/// remaining sliders are then thrown off, the big texts appear, and after 2.5 s the buttons
	/// appear, followed by an interstitial.
	/// </summary>
	private IEnumerator GameOver()
	{
		gameOver = true;
		
		GameCounter.gameObject.GetComponent<MeshRenderer>().enabled = false;
		
		GameOver_RotateCurrentSlider GOR = Sliders[currentIndex].AddComponent<GameOver_RotateCurrentSlider>();
		GameObject GameOverText = (GameObject)Instantiate(Resources.Load("Game/Prefabs/GameOverText"));
		GameOverText.transform.parent = Sliders[currentIndex].transform;
		GameOverText.transform.localPosition = new Vector3(0,0,0.18f);
		// A white slider gets black text; other sliders keep the prefab's text color.
		if(Sliders[currentIndex].name.IndexOf("white") >= 0)	GameOverText.GetComponent<TextMesh>().color = Color.black;
		GOR.startRotate((LeftRight[currentIndex]==GM.slideLeft)?GM.slideRight:GM.slideLeft);
		
		yield return new WaitForSeconds(0.5f);
		
		GOR.stopRotate();
		
		yield return new WaitForSeconds(0.18f);
		
		Destroy(GOR);
		
		yield return new WaitForSeconds(0.2f);
		
		bool LR = GM.slideLeft;
		// Walks all eight slots from the bottom up and skips null ones. The throw direction
		// alternates only for sliders that exist, starting with left.
		for(int i=currentIndex;i<(currentIndex+8);i++)
		{
			if(Sliders[i%8] != null)
			{
				Sliders[i%8].GetComponent<pass>().bye(LR, 0.2f);
				LR = !LR;
				Sliders[i%8].GetComponent<pass>().enabled = true;
			}
		}
		
		yield return new WaitForSeconds(0.5f);
		GameObject.Find("StartCounterBackground").GetComponent<SpriteRenderer>().enabled = true;
		Instantiate(Resources.Load("Game/Prefabs/GameOverText_Big_Pivot") as GameObject);
		Instantiate(Resources.Load("Game/Prefabs/GameOverText_Big_Pivot_2") as GameObject);
		Instantiate(Resources.Load("Game/Prefabs/GameOverText_Big") as GameObject);
		Instantiate(Resources.Load("Game/Prefabs/GameOverText_Big_2") as GameObject);
		
		yield return new WaitForSeconds(2.5f);
		Instantiate(Resources.Load("Game/Prefabs/GameOverButtons") as GameObject);
		
		GM.AdsController.ShowInterstitial();
	}
	
	private IEnumerator WIN()
	{
		GM.AdsController.HideBanner();	//通過時取消廣告
		
		gameOver = true;
		
		// A countdown round ends with a full stack, so it is cleared first. In normal mode all 30
		// sliders have already been swiped.
		if(GM.GameMode == GM.MODE_COUNTDOWN)
		{
			bool LR = GM.slideLeft;
			for(int i=currentIndex;i<(currentIndex+8);i++)
			{
				if(Sliders[i%8] != null)
				{
					Sliders[i%8].GetComponent<pass>().bye(LR, 0.2f);
					LR = !LR;
					Sliders[i%8].GetComponent<pass>().enabled = true;
				}
			}
			
			yield return new WaitForSeconds(0.5f);
		}
		
		GameCounter.gameObject.GetComponent<MeshRenderer>().enabled = false;
		
		Instantiate(Resources.Load("Game/Prefabs/WINTextBackground"));
		
		WINText WINText = ((GameObject)Instantiate(Resources.Load("Game/Prefabs/WINText"))).GetComponent<WINText>();
		WINText.StartCoroutine("go");
		
		// The wait covers WINText's animation, four big-text intervals plus one move, with 0.3 s
		// to spare.
		yield return new WaitForSeconds(WINText.textBigInterval * 4 + WINText.textMoveDuration + 0.3f);
		
		Records Records = ((GameObject)Instantiate(Resources.Load("Game/Prefabs/Records"))).GetComponent<Records>();
		// Records.go receives a double either way: the time rounded to two decimals in normal
		// mode, or the step count in countdown mode.
		if(GM.GameMode == GM.MODE_NORMAL)				Records.StartCoroutine("go", System.Math.Round(GameCounter.time, 2));
		else if(GM.GameMode == GM.MODE_COUNTDOWN)		Records.StartCoroutine("go", System.Convert.ToDouble(StepCount));
		
		// Polls once per frame, so the buttons and the save come only after the records have
		// finished showing.
		do{
			yield return null;
		}while(!Records.showRecordsFinished);
		
		Instantiate(Resources.Load("Game/Prefabs/WINButtons"));
		
		GameData.Save();
		
		GM.AdsController.ShowInterstitial(); //顯示插頁式廣告
	}
}
