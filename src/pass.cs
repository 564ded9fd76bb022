/*
 * Sends an object off screen and removes it. bye detaches the object and sets a target 1 unit past
 * the left or right limit. Update then eases x toward that target, and FixedUpdate destroys the
 * object with its children and grandchildren once x leaves the limits.
 */
using UnityEngine;

public class pass : MonoBehaviour {
  private bool LeftRight;
  private float endPos;
  private float duration;
  private float Velocity = 0.0f;
  public bool kill;
  // Use this for initialization
  void Start () {
    kill = false;
  }

  // Update is called once per frame
  void Update () {
    if (kill)
    {
      Vector3 v = gameObject.transform.position;
      v.x = Mathf.SmoothDamp (v.x, endPos, ref Velocity, this.duration);
      v.z = 1f;
      gameObject.transform.position = v;
    }
  }

  void FixedUpdate ()
  {
    if (kill)
    {
      // endPos lies 1 unit outside the limit, so x crosses the limit before SmoothDamp settles;
      // with LeftLimit at x = -3 the target is -4, and removal happens once x < -3.
      if (transform.position.x < GM.LeftLimit.position.x || transform.position.x > GM.RightLimit.position.x)
      {
        foreach (Transform child in transform)
        {
          foreach (Transform child2 in child)
          {
            Destroy (child2.gameObject);
          }
          Destroy (child.gameObject);
        }
        Destroy (gameObject);
      }
    }
  }

  public void bye (bool LeftRight, float duration)
  {
    gameObject.transform.parent = null;
    try
    {
      gameObject.transform.GetChild(1).gameObject.GetComponent<SpriteRenderer>().sortingOrder = 0;
    }
    catch
    {
    }
    this.LeftRight = LeftRight;
    if (LeftRight)
    {
      endPos = GM.LeftLimit.position.x-1f;
    }
    else
    {
      endPos = GM.RightLimit.position.x+1f;
    }
    this.duration = duration;
    kill = true;
  }
}
