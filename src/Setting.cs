/*
 * Drives the settings screen: labels come from GM.Text, an intro animation plays, and taps switch
 * language or sound, go back, or start a premium purchase. loadSceneStarted gates input: Start
 * sets it, startAnimation clears it after the rotation and button fly-in, and LoadScene sets it
 * again for the exit. OnGUI raycasts each mouse event, resizes the hovered button and acts on
 * release only when the release lands on what was pressed.
 */
using UnityEngine;
using System.Collections;

public class Setting : MonoBehaviour {
	private TextMesh LangLabel;
	private TextMesh SoundLabel;
	
	/// <summary>
	/// Highlight markers: OnGUI flies the W one onto the chosen language option and the B one onto
	/// the chosen sound option.
	/// </summary>
	private Fly SettingHoverBFlyController;
	private Fly SettingHoverWFlyController;
	
	private GameObject lang_cht;
	private GameObject lang_eng;
	private GameObject sound_on;
	private GameObject sound_off;
	
	private Fly backButtonPivotFlyController;
	public GameObject removeAdsButton;
	private Fly removeAdsButtonPivotFlyController;
	
	private GameObject backButton;
	
	/// <summary>
	/// Local scales for the two bottom buttons; the hover size is 90% of normal (281 × 0.9 ≈ 253,
	/// 120 × 0.9 = 108), so the touched button shrinks slightly.
	/// </summary>
	private Vector3 buttonSize_normal;
	private Vector3 buttonSize_hover;
	
	private Rotate rotateSelf;
	/// <summary>
	/// While true, OnGUI ignores every mouse event, so taps cannot interrupt the intro or start a
	/// second exit.
	/// </summary>
	private bool loadSceneStarted = false;
	/// <summary>
	/// Object under the pointer at the last mouse-down; actions fire on mouse-up only if it
	/// matches, so sliding off a button before release cancels it.
	/// </summary>
	private GameObject touchedGameObject;
	
	// Use this for initialization
	void Start() {
		// Input stays blocked until startAnimation finishes, about 0.98 s later (0.5 + 0.18 +
		// 0.3).
		this.loadSceneStarted = true;
		this.LangLabel = transform.FindChild("LangLabel").GetComponent<TextMesh>();
		this.LangLabel.text = GM.Text["lang"];
		this.SoundLabel = transform.FindChild("SoundLabel").GetComponent<TextMesh>();
		this.SoundLabel.text = GM.Text["sound"];
		
		this.SettingHoverBFlyController = transform.FindChild("SettingHoverB").gameObject.GetComponent<Fly>();
		this.SettingHoverWFlyController = transform.FindChild("SettingHoverW").gameObject.GetComponent<Fly>();
		
		this.lang_cht = transform.FindChild("lang_cht").gameObject;
		this.lang_eng = transform.FindChild("lang_eng").gameObject;
		this.sound_on = transform.FindChild("sound_on").gameObject;
		this.sound_on.GetComponentInChildren<TextMesh>().text = GM.Text["on"];
		this.sound_off = transform.FindChild("sound_off").gameObject;
		this.sound_off.GetComponentInChildren<TextMesh>().text = GM.Text["off"];
		
		this.backButtonPivotFlyController = GameObject.Find("backButtonPivot").GetComponent<Fly>();
		this.removeAdsButtonPivotFlyController = GameObject.Find("removeAdsButtonPivot").GetComponent<Fly>();
		this.backButton = this.backButtonPivotFlyController.transform.FindChild("backButton").gameObject;
		this.backButton.GetComponentInChildren<TextMesh>().text = GM.Text["back"];
		this.removeAdsButton = this.removeAdsButtonPivotFlyController.transform.FindChild("removeAdsButton").gameObject;
		if(!mLeftRightLeft.MPremium) {
			this.removeAdsButton.transform.FindChild("Text1").GetComponent<TextMesh>().text = GM.Text["support_us"];
			this.removeAdsButton.transform.FindChild("Text2").GetComponent<TextMesh>().text = GM.Text["remove_ads"];
		}
		else {
			this.removeAdsButton.transform.FindChild("Text1").GetComponent<TextMesh>().text = GM.Text["thank"];
			this.removeAdsButton.transform.FindChild("Text2").GetComponent<TextMesh>().text = GM.Text["you"];
		}
		
		this.rotateSelf = this.GetComponent<Rotate>();
		
		// Match the markers to the saved settings; with sound on, or a language other than "eng",
		// each marker stays at its scene position.
		if(!GameData.Setting_sound)
			this.SettingHoverBFlyController.gameObject.transform.position = this.sound_off.transform.position;
		if(GameData.Setting_lang == "eng")
			this.SettingHoverWFlyController.gameObject.transform.position  = this.lang_eng.transform.position;
		
		this.buttonSize_normal = new Vector3(281,120,1);
		this.buttonSize_hover = new Vector3(253,108,1);
		
		StartCoroutine("startAnimation");
	}
	
	IEnumerator startAnimation() {
		this.rotateSelf.startRotate(true, false);
		yield return new WaitForSeconds(0.5f);
		this.rotateSelf.stopRotate();
		
		yield return new WaitForSeconds(0.18f);
		this.backButtonPivotFlyController.startfly(GM.Pivot.transform.position,0.2f,true);
		this.removeAdsButtonPivotFlyController.startfly(GM.Pivot.transform.position,0.2f,true);
		yield return new WaitForSeconds(0.3f);

		this.loadSceneStarted = false;
	}
	
	// Update is called once per frame
	void Update() {
	
	}
	
	void OnGUI() {
		if((Event.current.isMouse) && (!this.loadSceneStarted)) {
			Vector3 point = Event.current.mousePosition;
            // GUI positions count y from the top and screen rays from the bottom, so y is flipped:
            // on an 800-pixel-high screen a GUI y of 100 becomes 700.
            point.y = Screen.height - point.y;
 
            RaycastHit hit;
 
            if(Physics.Raycast(Camera.main.ScreenPointToRay(point),out hit)){
                if(hit.transform != null)
					if((hit.transform.gameObject == this.backButton) || (hit.transform.gameObject == this.removeAdsButton)) {
						this.backButton.transform.localScale = this.buttonSize_normal;
						this.removeAdsButton.transform.localScale = this.buttonSize_normal;
						hit.transform.localScale = this.buttonSize_hover;
					}
					else {
						this.backButton.transform.localScale = this.buttonSize_normal;
						this.removeAdsButton.transform.localScale = this.buttonSize_normal;
					}
            }else{
				this.backButton.transform.localScale = this.buttonSize_normal;
				this.removeAdsButton.transform.localScale = this.buttonSize_normal;
			}
			
			if(Event.current.type == EventType.mouseDown) {
				if(hit.transform != null) {
					this.touchedGameObject = hit.transform.gameObject;
				}
			}
			if(Event.current.type == EventType.mouseUp) {
				this.backButton.transform.localScale = this.buttonSize_normal;
				this.removeAdsButton.transform.localScale = this.buttonSize_normal;
				if(hit.transform != null) {
					// Press and release may fall on either language option, so pressing one and
					// releasing on the other selects the one released on.
					if((this.touchedGameObject==this.lang_cht) || (this.touchedGameObject==this.lang_eng)) {
						if((hit.transform.gameObject == this.lang_cht) || (hit.transform.gameObject == this.lang_eng)) {
							this.SettingHoverWFlyController.startfly(hit.transform.position, 0.2f, false, true);
							if(hit.transform.gameObject == this.lang_cht)
								GameData.Setting_lang = "cht";
							else
								GameData.Setting_lang = "eng";
							// Saved at once; every label below is then re-read from GM.Text after
							// the new language is stored, without reloading the scene.
							GameData.Save("data.normetia");
							this.backButton.GetComponentInChildren<TextMesh>().text = GM.Text["back"];
							if(!mLeftRightLeft.MPremium) {
								this.removeAdsButton.transform.FindChild("Text1").GetComponent<TextMesh>().text = GM.Text["support_us"];
								this.removeAdsButton.transform.FindChild("Text2").GetComponent<TextMesh>().text = GM.Text["remove_ads"];
							}
							else {
								this.removeAdsButton.transform.FindChild("Text1").GetComponent<TextMesh>().text = GM.Text["thank"];
								this.removeAdsButton.transform.FindChild("Text2").GetComponent<TextMesh>().text = GM.Text["you"];
							}
							this.LangLabel.text = GM.Text["lang"];
							this.SoundLabel.text = GM.Text["sound"];
							this.sound_on.GetComponentInChildren<TextMesh>().text = GM.Text["on"];
							this.sound_off.GetComponentInChildren<TextMesh>().text = GM.Text["off"];
						}
					}
					
					if((this.touchedGameObject==this.sound_on) || (this.touchedGameObject==this.sound_off)) {
						if((hit.transform.gameObject == this.sound_on) || (hit.transform.gameObject == this.sound_off)) {
							this.SettingHoverBFlyController.startfly(hit.transform.position, 0.2f, false, true);
							if(hit.transform.gameObject == this.sound_on)
								GameData.Setting_sound = true;
							else
								GameData.Setting_sound = false;
							GameData.Save("data.normetia");
						}
					}
					
					// Back and remove-ads need press and release on the same button; back goes to
					// scene index 1, and the purchase starts only for non-premium players.
					if((hit.transform.gameObject == this.backButton) && (this.touchedGameObject==this.backButton))
						StartCoroutine(LoadScene(1));
					if((hit.transform.gameObject == this.removeAdsButton) && (this.touchedGameObject==this.removeAdsButton) && !mLeftRightLeft.MPremium)
						Iab.BuyPremium();
				}
			}
		}
	}
	
	/// <summary>
	/// Exit sequence: raise the busy flag, fly the buttons off to opposite sides, run
	/// startRotate(false) for 0.5 s, stop, pause 0.18 s, then pass the index to GM.LoadScene. The
	/// flag is not cleared afterwards, so the screen takes no more input.
	/// </summary>
	IEnumerator LoadScene(int level) {
		this.loadSceneStarted = true;
		
		this.backButtonPivotFlyController.startfly(GM.LeftDestroyPos,0.3f,true);
		this.removeAdsButtonPivotFlyController.startfly(GM.RightDestroyPos,0.3f,true);
		yield return new WaitForSeconds (0.3f);

		rotateSelf.startRotate(false);
		yield return new WaitForSeconds(0.5f);
		
		this.rotateSelf.stopRotate();
		yield return new WaitForSeconds(0.18f);
		
		GM.LoadScene(level);
	}
	/// <summary>
	/// Same timed exit, ending with GM.LoadSceneByName instead of an index.
	/// </summary>
	IEnumerator LoadScene(string levelname) {
		this.loadSceneStarted = true;
		
		this.backButtonPivotFlyController.startfly(GM.LeftDestroyPos,0.3f,true);
		this.removeAdsButtonPivotFlyController.startfly(GM.RightDestroyPos,0.3f,true);
		yield return new WaitForSeconds (0.3f);
		
		rotateSelf.startRotate(false);
		yield return new WaitForSeconds(0.5f);
		
		this.rotateSelf.stopRotate();
		yield return new WaitForSeconds(0.18f);
		
		GM.LoadSceneByName(levelname);
	}
}
