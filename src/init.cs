using UnityEngine;
using System.Collections;

/// <summary>
/// Startup scene that waits for GameData to finish loading before opening Home.
/// </summary>
public class init : MonoBehaviour {
  private string gameName;

  void Awake ()
  {
    gameName = GameData.Instance.gameName;
  }

  // Use this for initialization
  void Start () {
    StartCoroutine ("WaitForLoadData");
  }
  
  // Update is called once per frame
  void Update () {
    
  }

  IEnumerator WaitForLoadData()
  {
    // Always yields at least one frame, even if the data is already ready.
    do {
      yield return null;
    } while (!GameData.ready);
    {
      GM.LoadSceneByName ("Home");
    }
  }
}
