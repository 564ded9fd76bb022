/*
 * Handles the back and play-again buttons on the win screen. Start finds both buttons among the
 * grandchildren and sets their labels. OnGUI raycasts each mouse event and shrinks the hovered
 * button's pivot; on a click without drag it starts one of the two LoadScene coroutines. Both
 * coroutines run the same exit, flying away the buttons, ground, records, win text and background,
 * then load the scene one second later. Once loadSceneStarted is set, a click only sets touched,
 * which speeds up the records still leaving.
 */
using UnityEngine;
using System.Collections;

public class WINButtons : MonoBehaviour {
  Vector3 buttonSize_normal;
  Vector3 buttonSize_hover;
  Vector3 buttonScale_normal;
  Vector3 buttonScale_hover;
  GameObject backButton;
  GameObject playagainButton;
  bool onClick;
  bool loadSceneStarted;
  bool touched;

  // Use this for initialization
  void Start () {
    // Only two levels down are searched, so a button placed deeper or directly under this object
    // stays null.
    foreach (Transform child in transform) {
      foreach (Transform grandchild in child) {
        if (grandchild.gameObject.name == "backButton") {
          backButton = grandchild.gameObject;
          backButton.GetComponentInChildren<TextMesh> ().text = GM.Text ["back"];
        } else if (grandchild.gameObject.name == "playagainButton") {
          playagainButton = grandchild.gameObject;
          playagainButton.GetComponentInChildren<TextMesh> ().text = GM.Text ["play_again"];
        }
      }
    }
    buttonScale_normal = new Vector3(0.8f,0.8f,1);
    // The hover scale is smaller than the normal one, so a hovered button's pivot shrinks from 0.8
    // to 0.7.
    buttonScale_hover = new Vector3(0.7f,0.7f,1);
  }

  // Update is called once per frame
  void Update () {
  }

  void OnGUI () {
    //判斷是否按完整個按鍵再放開來觸發事件
    if (Event.current.isMouse)
    {
      Vector3 mousePoint = Event.current.mousePosition;
      mousePoint.y = Screen.height - mousePoint.y;
      RaycastHit hit;
      if (Physics.Raycast (Camera.main.ScreenPointToRay (mousePoint), out hit))
      {
        if (hit.transform != null)
        {
          try
          {
            // GetComponentsInParent includes the button itself at index 0, so index 1 is its
            // direct parent; both pivots go back to normal before the hovered one shrinks again.
            // The empty catch skips the reset if a button is missing or has no parent.
            backButton.transform.GetComponentsInParent<Transform> () [1].localScale = buttonScale_normal;
            playagainButton.transform.GetComponentsInParent<Transform> () [1].localScale = buttonScale_normal;
          }
          catch
          {
          }
          foreach (Transform t in hit.transform.GetComponentsInParent<Transform> ()) {
            // Every parent whose name contains "Pivot" shrinks while hovered; index 1 of
            // GetComponentsInParent, above and below, is taken as that pivot and put back to normal size.
            if (t.name.IndexOf ("Pivot") >= 0) {
              t.localScale = buttonScale_hover;
            }
          }
        }
        else
        {
          try
          {
            backButton.transform.GetComponentsInParent<Transform> () [1].localScale = buttonScale_normal;
            playagainButton.transform.GetComponentsInParent<Transform> () [1].localScale = buttonScale_normal;
          }
          catch
          {
          }
        }
      }
      else
      {
        try
        {
          backButton.transform.GetComponentsInParent<Transform> () [1].localScale = buttonScale_normal;
          playagainButton.transform.GetComponentsInParent<Transform> () [1].localScale = buttonScale_normal;
        }
        catch
        {
        }
      }

      if ((Event.current.type == EventType.mouseDown))
      {
        // Press starts a click; a drag cancels it, so only a press and release with no drag
        // between triggers a button.
        onClick = true;
      }
      else if (Event.current.type == EventType.mouseDrag)
      {
        onClick = false;
      }
      else if (Event.current.type == EventType.mouseUp)
      {
        try
        {
          // Any release puts both pivots back to normal size.
          backButton.transform.GetComponentsInParent<Transform> () [1].localScale = buttonScale_normal;
          playagainButton.transform.GetComponentsInParent<Transform> () [1].localScale = buttonScale_normal;
        }
        catch
        {
        }
        // hit is filled only when the raycast succeeds; after a miss its transform is null and the
        // click is dropped.
        if (onClick && !loadSceneStarted && hit.transform != null)
        {
          if (hit.transform.gameObject == backButton)
          {
            // The int overload hands scene index 1 to GM.LoadScene; the string overload loads by
            // name.
            StartCoroutine (LoadScene (1));
          }
          else if (hit.transform.gameObject == playagainButton)
          {
            StartCoroutine (LoadScene ("Game"));
          }
          onClick = false;
        }
        if (onClick && loadSceneStarted)
        {
          // touched is set before the loop, so these flights take 0.01 s, and the remaining waits
          // in the running LoadScene shrink to 0.01 s.
          touched = true;
          try
          {
            // Records is found by the name of the instantiated prefab, "Records(Clone)".
            Records Records = GameObject.Find("Records(Clone)").GetComponent<Records>();
            for (int i = Records.records.Length-1; i >= 0; i--)
            {
              if (Records.records[i] != null)
              {
                Records.recordsL[i].GetComponent<Fly>().startfly(GM.LeftDestroyPos, touched ? 0.01f : 0.5f, true, false, false);
                Records.recordsR[i].GetComponent<Fly>().startfly(GM.RightDestroyPos, touched ? 0.01f : 0.5f, true, false, false);
              }
            }
          }
          catch
          {
          }
          onClick = false;
        }
      }
    }
  }



  void flyIn ()
  {

  }

  /// <summary>
  /// loadSceneStarted is set first so later clicks cannot start a second load; with four records
  /// and no touch, the exit takes 4 × 0.2 + 1 = 1.8 s before GM.LoadScene runs.
  /// </summary>
  IEnumerator LoadScene (int level)
  {
    loadSceneStarted = true;
    backButton.GetComponentInParent<GameOverButton> ().flyOut ();
    playagainButton.GetComponentInParent<GameOverButton> ().flyOut ();
    GameObject ground = GameObject.Find("ground");
    // The ground drops 5 units below its current height.
    ground.GetComponent<Fly>().startfly(new Vector3(0, ground.transform.position.y-5, 0), 0.3f, false, true, false);
    Records Records = GameObject.Find("Records(Clone)").GetComponent<Records>();
    for (int i = Records.records.Length-1; i >= 0; i--)
    {
      if (Records.records[i] != null)
      {
        Records.recordsL[i].GetComponent<Fly>().startfly(GM.LeftDestroyPos, touched ? 0.01f : 0.3f, true, false, false);
        Records.recordsR[i].GetComponent<Fly>().startfly(GM.RightDestroyPos, touched ? 0.01f : 0.3f, true, false, false);
        yield return new WaitForSeconds(touched ? 0.01f : 0.2f);
      }
    }
    GameObject WINText = GameObject.Find("WINText(Clone)");
    // The win text rises 5 units, and both background halves fly to the origin.
    WINText.GetComponent<Fly>().startfly(new Vector3(0, WINText.transform.position.y+5, 0), 0.3f, false, true, false);
    GameObject.Find("HomeBackgroundL").GetComponent<Fly> ().startfly (new Vector3 (0, 0, 0), 0.3f, true, false, false);
    GameObject.Find("HomeBackgroundR").GetComponent<Fly> ().startfly (new Vector3 (0, 0, 0), 0.3f, true, false, false);
    yield return new WaitForSeconds (1f);
    GM.LoadScene (level);
  }

  /// <summary>
  /// Same exit as the int overload; only the final call differs, loading by scene name through
  /// GM.LoadSceneByName.
  /// </summary>
  IEnumerator LoadScene (string levelname)
  {
    loadSceneStarted = true;
    backButton.GetComponentInParent<GameOverButton> ().flyOut ();
    playagainButton.GetComponentInParent<GameOverButton> ().flyOut ();
    GameObject ground = GameObject.Find("ground");
    ground.GetComponent<Fly>().startfly(new Vector3(0, ground.transform.position.y-5, 0), 0.3f, false, true, false);
    Records Records = GameObject.Find("Records(Clone)").GetComponent<Records>();
    for (int i = Records.records.Length-1; i >= 0; i--)
    {
      if (Records.records[i] != null)
      {
        Records.recordsL[i].GetComponent<Fly>().startfly(GM.LeftDestroyPos, touched ? 0.01f : 0.3f, true, false, false);
        Records.recordsR[i].GetComponent<Fly>().startfly(GM.RightDestroyPos, touched ? 0.01f : 0.3f, true, false, false);
        yield return new WaitForSeconds(touched ? 0.01f : 0.2f);
      }
    }
    GameObject WINText = GameObject.Find("WINText(Clone)");
    WINText.GetComponent<Fly>().startfly(new Vector3(0, WINText.transform.position.y+5, 0), 0.3f, false, true, false);
    GameObject.Find("HomeBackgroundL").GetComponent<Fly> ().startfly (new Vector3 (0, 0, 0), 0.3f, true, false, false);
    GameObject.Find("HomeBackgroundR").GetComponent<Fly> ().startfly (new Vector3 (0, 0, 0), 0.3f, true, false, false);
    yield return new WaitForSeconds (1f);
    GM.LoadSceneByName (levelname);
  }
}
