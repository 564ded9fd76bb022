using UnityEngine;
using System.Collections;

public class WINText : MonoBehaviour {
  TextMesh W;
  TextMesh I;
  TextMesh N;
  Fly flyController;
  public bool step1Started = false;
  public bool step1Ended = false;
  public bool step2Started = false;
  public bool step2Ended = false;
  float Velocity = 0.0f;
  float VelocityY = 0.0f;

  //文字變大的間距
  public float textBigInterval;
  //文字變小往旁邊移動需要的秒數
  public float textMove1Duration;
  //文字變小並移動至上排的秒數
  public float textMove2Duration;
  /// <summary>
  /// Flight time used only by go, which sets it to 0.3 s.
  /// </summary>
  public float textMoveDuration;
  // Use this for initialization
  void Start () {
    TextMesh[] texts = GetComponentsInChildren<TextMesh> ();
    foreach (TextMesh tm in texts)
    {
      if (tm.gameObject.name == "W")
      {
        W = tm;
      }
      else if (tm.gameObject.name == "I")
      {
        I = tm;
      }
      else if (tm.gameObject.name == "N")
      {
        N = tm;
      }
    }
    flyController = GetComponent<Fly> ();
  }
  
  // Update is called once per frame
  void Update () {
    
  }

  /// <summary>
  /// While step 2 runs, scale eases toward 0.4; x and y each keep their own velocity.
  /// </summary>
  void FixedUpdate ()
  {
    if (step2Started)
    {
      // The smooth time is textMove2Duration, which go sets to 0.3 s, so the scale nears 0.4 over
      // roughly that long.
      float x = Mathf.SmoothDamp (transform.localScale.x, 0.4f, ref Velocity, this.textMove2Duration);
      float y = Mathf.SmoothDamp (transform.localScale.y, 0.4f, ref VelocityY, this.textMove2Duration);
      float z = transform.localScale.z;
      transform.localScale = new Vector3 (x, y, z);
    }
  }
  /// <summary>
  /// Each letter's font size becomes 250 one textBigInterval after the previous one, and the flight
  /// starts one interval later; at 0.5 s these steps come at 0.5, 1.0, 1.5 and 2.0 s.
  /// </summary>
  public IEnumerator step1 ()
  {
    step1Started = true;
    yield return new WaitForSeconds (textBigInterval);
    W.fontSize = 250;
    yield return new WaitForSeconds (textBigInterval);
    I.fontSize = 250;
    yield return new WaitForSeconds (textBigInterval);
    N.fontSize = 250;
    yield return new WaitForSeconds (textBigInterval);
    GameObject WINTextPivot1 = (GameObject)Instantiate (Resources.Load ("Game/Prefabs/WINTextPivot1"));
    // Parenting the background to this text makes it follow the flight and the later shrink.
    GameObject.Find ("WINTextBackground(Clone)").transform.parent = this.transform;
    flyController.startfly (WINTextPivot1.transform.position, textMove1Duration, false, true, false);
    yield return new WaitForSeconds (textMove1Duration);
    flyController.stopfly ();
    step1Ended = true;
  }

  public IEnumerator step2 ()
  {
    step2Started = true;
    GameObject WINTextPivot2 = (GameObject)Instantiate (Resources.Load ("Game/Prefabs/WINTextPivot2"));
    flyController.startfly (WINTextPivot2.transform.position, textMove2Duration, false, true, false);
    yield return new WaitForSeconds (textMove2Duration);
    step2Ended = true;
  }

  /// <summary>
  /// Overwrites the inspector timings and skips pivot 1. step1Ended and step2Started are set
  /// together, so the shrink starts as the flight to pivot 2 begins, about 2 s in, and step2Ended
  /// follows 0.3 s later.
  /// </summary>
  public IEnumerator go ()
  {
    //文字出現

    textBigInterval = 0.5f;
    textMove2Duration = 0.3f;
    textMoveDuration = 0.3f;
    step1Started = true;
    yield return new WaitForSeconds (textBigInterval);
    W.fontSize = 250;
    yield return new WaitForSeconds (textBigInterval);
    I.fontSize = 250;
    yield return new WaitForSeconds (textBigInterval);
    N.fontSize = 250;
    yield return new WaitForSeconds (textBigInterval);

    step1Ended = true;
    step2Started = true;
    GameObject WINTextPivot2 = (GameObject)Instantiate (Resources.Load ("Game/Prefabs/WINTextPivot2"));
    GameObject.Find ("WINTextBackground(Clone)").transform.parent = this.transform;
    flyController.startfly (WINTextPivot2.transform.position, textMoveDuration, false, true, false);
    yield return new WaitForSeconds (textMoveDuration);

    //WIN秀完


    step2Ended = true;
  }
}
