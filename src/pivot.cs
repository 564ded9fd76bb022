using UnityEngine;

/// <summary>
/// Keeps its object alive across scene loads.
/// </summary>
public class pivot : MonoBehaviour {

  void Awake ()
  {
    DontDestroyOnLoad (gameObject);
  }
  // Use this for initialization
  void Start () {
  }
  
  // Update is called once per frame
  void Update () {
  }
}
