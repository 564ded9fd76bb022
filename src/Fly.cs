using UnityEngine;

/// <summary>
/// Eases the object's world position toward a target on the chosen axes only, arriving in about the
/// given duration; the other axes keep their own values.
/// </summary>
public class Fly : MonoBehaviour {
	private Vector3 target;
	private float duration;
	private bool moveX, moveY, moveZ;
	private bool flying = false;
	private Vector3 Velocity;
	
	void Update () {
		if(flying)
		{
			// A spring with a third of the duration as its smooth time is within 2% of the target when
			// the duration is over.
			Vector3 pos = transform.position;
			if(moveX) pos.x = Mathf.SmoothDamp(pos.x, target.x, ref Velocity.x, duration / 3f);
			if(moveY) pos.y = Mathf.SmoothDamp(pos.y, target.y, ref Velocity.y, duration / 3f);
			if(moveZ) pos.z = Mathf.SmoothDamp(pos.z, target.z, ref Velocity.z, duration / 3f);
			// Within a ten-thousandth it lands and stops, so others may move the object again.
			if((!moveX || close(pos.x, target.x)) && (!moveY || close(pos.y, target.y)) && (!moveZ || close(pos.z, target.z)))
			{
				if(moveX) pos.x = target.x;
				if(moveY) pos.y = target.y;
				if(moveZ) pos.z = target.z;
				stopfly();
			}
			transform.position = pos;
		}
	}
	
	/// <summary>
	/// May be called every frame: the speed it has is kept.
	/// </summary>
	public void startfly(Vector3 target, float duration, bool x = true, bool y = false, bool z = false) {
		this.target = target;
		this.duration = duration;
		this.moveX = x;
		this.moveY = y;
		this.moveZ = z;
		this.flying = true;
	}
	
	private static bool close(float a, float b) {
		return a - b < 0.0001f && b - a < 0.0001f;
	}
	
	public void stopfly() {
		flying = false;
		Velocity = new Vector3(0, 0, 0);
	}
}
