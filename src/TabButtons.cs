/*
 * Drives the two mode tabs on the records screen. Start labels the tabs, picks the current tab
 * from GM.GameMode and finds the hover markers, then startProcess plays the entrance and has
 * Records show its list. OnGUI raycasts each mouse event to move the markers, and on a clean click
 * over the other tab it switches GM.GameMode and runs showRecords. showRecords flies the old
 * records away and has Records show the new mode's list. OnGUI and showRecords share the flags
 * onClick, changingTab and touched, and showRecords clears all three when it ends.
 */
using UnityEngine;
using System.Collections;

/// <summary>
/// Records screen tab bar that switches the shown records between GM.MODE_NORMAL (time) and
/// GM.MODE_COUNTDOWN (step), sliding a hover marker under the chosen tab.
/// </summary>
public class TabButtons : MonoBehaviour
{ 
  Records Records;
  GameObject TabButton0;
  GameObject TabButton1;
  /// <summary>
  /// 0 for the time tab, 1 for the step tab; the current tab's marker stays at TabHoverPivot2.
  /// </summary>
  int currentTab;
  Fly TabHover0FlyController;
  Fly TabHover1FlyController;
  /// <summary>
  /// TabHoverPivot1 is where markers of tabs that are not current rest; TabHoverPivot2 is where the
  /// current or hovered tab's marker goes.
  /// </summary>
  Transform TabHoverPivot1;
  Transform TabHoverPivot2;
  /// <summary>
  /// Set by mouseDown and cleared by mouseDrag, so a release counts as a click only after a press
  /// with no drag between.
  /// </summary>
  bool onClick;
  /// <summary>
  /// Set by a click during a tab change; it makes record flights and waits in showRecords take 0.01
  /// s, and showRecords clears it at its end.
  /// </summary>
  bool touched;
  /// <summary>
  /// True from a tab switch until showRecords finishes, which blocks another switch in the
  /// meantime.
  /// </summary>
  bool changingTab;
  RecordsButtons RecordsButtons;

  // Use this for initialization
  void Start ()
  {
    TabButton0 = transform.FindChild("Tab0").gameObject;
    TabButton0.GetComponentInChildren<TextMesh> ().text = GM.Text ["time_count"];
    TabButton1 = transform.FindChild("Tab1").gameObject;
    TabButton1.GetComponentInChildren<TextMesh> ().text = GM.Text ["step_count"];
    // Any other GameMode leaves currentTab at its default of 0.
    if (GM.GameMode == GM.MODE_NORMAL)
    {
      currentTab = 0;
    }
    else if (GM.GameMode == GM.MODE_COUNTDOWN)
    {
      currentTab = 1;
    }
    TabHover0FlyController = GameObject.Find("TabHover0").GetComponent<Fly>();
    TabHover1FlyController = GameObject.Find("TabHover1").GetComponent<Fly>();
    TabHoverPivot1 = GameObject.Find("TabHoverPivot1").transform;
    TabHoverPivot2 = GameObject.Find("TabHoverPivot2").transform;
    Records = GameObject.Find("Records").GetComponent<Records>();
    // Run as a coroutine so the entrance can wait between its steps.
    StartCoroutine("startProcess");
  }
  
  IEnumerator startProcess ()
  {

    //調整地板位置
    GameObject ground = GameObject.Find ("ground");
    Vector3 groundPos = ground.transform.position;
    // The ground drops 2 units now and flies back up after the first wait.
    groundPos.y -= 2f;
    ground.transform.position = groundPos;

    //開始浮出
    GameObject HomeBackgroundL = GameObject.Find("HomeBackgroundL");
    if (HomeBackgroundL != null)
    {
      // Each background half flies to 1.5 units inside its screen limit over 0.8 s, and either
      // half may be absent.
      HomeBackgroundL.GetComponent<Fly> ().startfly (new Vector3 (GM.LeftLimit.position.x + 1.5f, 0, 0), 0.8f, true, false, false);
    }
    GameObject HomeBackgroundR = GameObject.Find ("HomeBackgroundR");
    if (HomeBackgroundR != null)
    {
      HomeBackgroundR.GetComponent<Fly> ().startfly (new Vector3 (GM.RightLimit.position.x - 1.5f, 0, 0), 0.8f, true, false, false);
    }

    yield return new WaitForSeconds (0.5f);

    gameObject.GetComponent<Fly> ().startfly (TabHoverPivot2.position, 0.2f, false, true, false);
    // Undo the 2-unit drop so the ground flies back to where it started.
    groundPos.y += 2f;
    ground.GetComponent<Fly> ().startfly (groundPos, 0.2f, false, true, false);

    yield return new WaitForSeconds (0.3f);

    if (currentTab == 0)
    {
      TabHover0FlyController.startfly (TabHoverPivot2.position, 0.3f, false, true, false);
    }
    else if (currentTab == 1)
    {
      TabHover1FlyController.startfly (TabHoverPivot2.position, 0.3f, false, true, false);
    }
    // RecordsButtons is created in the same frame, and OnGUI reads its loadSceneStarted only after
    // Records reports showRecordsFinished.
    Records.StartCoroutine (Records.go ());
    RecordsButtons = ((GameObject)Instantiate (Resources.Load ("Records/Prefabs/RecordsButtons"))).GetComponent<RecordsButtons> ();
  }

  // Update is called once per frame
  void Update ()
  {
  }

  void OnGUI ()
  {
    // Mouse input is ignored until Records has finished showing and while RecordsButtons is
    // loading a scene.
    if (Event.current.isMouse && Records.showRecordsFinished && !RecordsButtons.loadSceneStarted)
    {
      Vector3 mousePoint = Event.current.mousePosition;
      // GUI positions count y down from the top, but ScreenPointToRay counts up from the bottom;
      // with Screen.height 1920, a GUI y of 100 becomes 1820.
      mousePoint.y = Screen.height - mousePoint.y;
      RaycastHit hit;
      if (Physics.Raycast (Camera.main.ScreenPointToRay (mousePoint), out hit))
      {
        // Over a tab that is not the current one, its marker rises; over anything else the markers
        // of the tabs that are not current go back down.
        if ((hit.transform.gameObject == TabButton0 && currentTab != 0) || (hit.transform.gameObject == TabButton1 && currentTab != 1))
        {
          if (hit.transform.gameObject == TabButton0 && (currentTab != 0))
          {
            TabHover0FlyController.startfly (TabHoverPivot2.position, 0.2f, false, true, false);
          }
          else if (hit.transform.gameObject == TabButton1 && (currentTab != 1))
          {
            TabHover1FlyController.startfly (TabHoverPivot2.position, 0.2f, false, true, false);
          }
        }
        else
        {
          if (currentTab != 0)
          {
            TabHover0FlyController.startfly (TabHoverPivot1.position, 0.2f, false, true, false);
          }
          if (currentTab != 1)
          {
            TabHover1FlyController.startfly (TabHoverPivot1.position, 0.2f, false, true, false);
          }
        }
      }
      else
      {
        // The ray hit nothing, so every marker except the current tab's goes down.
        if (currentTab != 0)
        {
          TabHover0FlyController.startfly (TabHoverPivot1.position, 0.2f, false, true, false);
        }
        if (currentTab != 1)
        {
          TabHover1FlyController.startfly (TabHoverPivot1.position, 0.2f, false, true, false);
        }
      }

      if ((Event.current.type == EventType.mouseDown))
      {
        onClick = true;
      }
      else if (Event.current.type == EventType.mouseDrag)
      {
        onClick = false;
      }
      else if (Event.current.type == EventType.mouseUp)
      {
        // A switch needs a click with no drag, no change already running, and a hit; when the ray
        // missed, hit keeps its default and its transform is null.
        if (onClick && !changingTab && hit.transform != null)
        {
          if (hit.transform.gameObject == TabButton0 && (currentTab != 0))
          {
            changingTab = true;
            currentTab = 0;
            TabHover0FlyController.startfly (TabHoverPivot2.position, 0.2f, false, true, false);
            TabHover1FlyController.startfly (TabHoverPivot1.position, 0.2f, false, true, false);
            GM.GameMode = GM.MODE_NORMAL;
            StartCoroutine ("showRecords");
          }
          else if (hit.transform.gameObject == TabButton1 && (currentTab != 1))
          {
            changingTab = true;
            currentTab = 1;
            TabHover1FlyController.startfly (TabHoverPivot2.position, 0.2f, false, true, false);
            TabHover0FlyController.startfly (TabHoverPivot1.position, 0.2f, false, true, false);
            GM.GameMode = GM.MODE_COUNTDOWN;
            StartCoroutine ("showRecords");
          }
          // Clearing onClick here keeps the skip block below from firing on the click that started
          // the change.
          onClick = false;
        }
        else
        {
          if (currentTab != 0)
          {
            TabHover0FlyController.startfly (TabHoverPivot1.position, 0.2f, false, true, false);
          }
          if (currentTab != 1)
          {
            TabHover1FlyController.startfly (TabHoverPivot1.position, 0.2f, false, true, false);
          }
        }
        // A click during a tab change skips the rest of the exit; touched is set first, so these
        // flights take 0.01 s and the remaining waits in showRecords shrink to 0.01 s.
        if (onClick && changingTab)
        {
          touched = true;
          try
          {
            // The empty catch swallows any failure in this loop, and onClick is still cleared
            // afterwards.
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


  /// <summary>
  /// Records leave from the last index to the first, and each pair is followed by a 0.2 s wait;
  /// five records take 5 × 0.2 + 0.8 = 1.8 s before the new list starts, or 5 × 0.01 + 0.8 = 0.85 s
  /// with touched set from the start.
  /// </summary>
  IEnumerator showRecords ()
  {
    if (Records == null)
    {
      Records = GameObject.Find("Records").GetComponent<Records>();
    }
    for (int i = Records.records.Length-1; i >= 0; i--)
    {
      if (Records.records[i] != null)
      {
        Records.recordsL[i].GetComponent<Fly>().startfly(GM.LeftDestroyPos, touched ? 0.01f : 0.3f, true, false, false);
        Records.recordsR[i].GetComponent<Fly>().startfly(GM.RightDestroyPos, touched ? 0.01f : 0.3f, true, false, false);
        yield return new WaitForSeconds(touched ? 0.01f : 0.2f);
      }
    }
    yield return new WaitForSeconds(0.8f);
    // The flags are cleared only after the last wait, so clicks during the exit cannot start
    // another switch.
    changingTab = false;
    touched = false;
    onClick = false;
    //新紀錄
    Records.StartCoroutine(Records.go());
    // Each finished tab switch ends by calling ShowInterstitial.
    GM.AdsController.ShowInterstitial();
  }
}
