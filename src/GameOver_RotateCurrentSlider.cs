using UnityEngine;

/// <summary>
/// Until startRotate is called, eases toward y 180 each physics step. While started, it turns 8
/// degrees per step in the chosen direction.
/// </summary>
public class GameOver_RotateCurrentSlider : MonoBehaviour
{
	private float Velocity;
	
	private bool started = false;
	private bool LeftRight;

	// Use this for initialization
	void Start ()
	{
	}
	
	// Update is called once per frame
	void Update ()
	{	
	}
	
	void FixedUpdate ()
	{
		if (started) {
			this.transform.localEulerAngles = new Vector3(0f, this.transform.localEulerAngles.y + (LeftRight ? 8f : -8f), 0f);
		}
		else {
			// rotate 180 degree to show the current one
			this.transform.localEulerAngles = new Vector3(
				0f,
				Mathf.SmoothDampAngle(
					this.transform.localEulerAngles.y,
					180f, // destination
					ref Velocity,
					0.1f
			), 
				0f);
		}
	}
	
	public void startRotate(bool rotateLeftRight) {
		this.LeftRight = rotateLeftRight;
		this.started = true;
	}
	
	/// <summary>
	/// After stopping, it eases back toward 180 from wherever the spin left it.
	/// </summary>
	public void stopRotate() {
		this.started = false;
	}
}
