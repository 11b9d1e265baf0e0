using UnityEngine;

/// <summary>
/// Slides the platform along x between leftX and rightX while moving, turning at each end.
/// </summary>
public class MovePlatHoriz : MonoBehaviour {

	public float leftX;
	public float rightX;
	public float step = 0.01f; // amount to move per tick

	bool moving;

	public void SetMoving(bool value) {
		moving = value;
	}

	void FixedUpdate() {
		if (moving) {
			Vector3 pos = transform.position;
			pos.x += step;
			// At either end the step turns back towards the other end.
			if (pos.x >= rightX) {
				pos.x = rightX;
				step = -Mathf.Abs (step);
			} else if (pos.x <= leftX) {
				pos.x = leftX;
				step = Mathf.Abs (step);
			}
			transform.position = pos;
		}
	}
}
