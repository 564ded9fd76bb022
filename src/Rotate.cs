using UnityEngine;

/// <summary>
/// Turns 8 degrees per physics step while started. After stopping, it eases to y 0 when faceFront is
/// true or 180 otherwise, then sets finished.
/// </summary>
public class Rotate : MonoBehaviour
{
	private float Velocity;
	
	public bool started = false;
	public bool finished = false;
	private bool LeftRight;
	private bool FaceFront;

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
		else if (!finished) {
			// rotate the property for counting steps
			this.transform.localEulerAngles = new Vector3(
				0f,
				Mathf.SmoothDampAngle(
					this.transform.localEulerAngles.y,
					FaceFront ? 0f : 180f, // destination
					ref Velocity,
					0.1f
			), 
				0f);
			
			// finished is set only once the eased angle is within a thousandth of a degree of the
			// target, either way round, so 359.99997 counts as 0. Until then easing continues each step.
			if (Mathf.Abs(Mathf.DeltaAngle(
				this.transform.localEulerAngles.y,
				FaceFront ? 0f : 180f
			)) < 0.001f) {
				finished = true;
			}
		}
	}
	
	public void startRotate(bool rotateLeftRight, bool faceFront = false) {
		this.LeftRight = rotateLeftRight;
		this.FaceFront = faceFront;
		this.started = true;
		// Clearing finished lets the next stop ease again.
		this.finished = false;
	}
	
	public void stopRotate() {
		this.started = false;
	}
}
