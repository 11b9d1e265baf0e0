/*
 * Recomputes the ball's rightTouch flag every physics step from the pointer: mouse button 0 on the
 * Windows editor or player, touches elsewhere. A press counts when the point lies inside the
 * collider's horizontal span and below its top edge, and the sprite is dimmed while pressed.
 */
using UnityEngine;

public class RightTouchButton : MonoBehaviour {

	private RedBallController redball;

	private tk2dSprite sprite;
	private BoxCollider collider;
	private float minX;
	private float maxX;
	private float maxY;

	private Camera uiCam;

	
	void Start () {
		redball = GameObject.Find ("RedBall").GetComponent<RedBallController> ();
		sprite = GetComponent<tk2dSprite> ();
		collider = GetComponent<BoxCollider> ();

		minX = collider.bounds.min.x;
		maxX = collider.bounds.max.x;
		maxY = collider.bounds.max.y;

		uiCam = GameObject.Find ("tk2dCameraButtons").GetComponent<tk2dCamera>().ScreenCamera;
	}

	void FixedUpdate () {
		// Cleared first, so the flag holds only while a pointer is inside during this step.
		redball.rightTouch = false;

		if (Application.platform == RuntimePlatform.WindowsEditor || Application.platform == RuntimePlatform.WindowsPlayer)
		{

			if (Input.GetMouseButton (0)) {
				Vector2 curPos = uiCam.ScreenToWorldPoint(Input.mousePosition);

				if (curPos.x > collider.bounds.min.x) {
					if (curPos.x < collider.bounds.max.x) {
						if (curPos.y < collider.bounds.max.y) {
							redball.rightTouch = true;
							sprite.color = new Color (1f, 1f, 1f, 0.5f);
						}
					}
				}
			}

			
		}else{

		for (int i = 0; i < Input.touchCount; i++) {

			// Began, Moved and Stationary touches count; ended or cancelled ones do not, and any
			// one qualifying touch is enough.
			if (Input.GetTouch(i).phase == TouchPhase.Began || Input.GetTouch(i).phase == TouchPhase.Moved || Input.GetTouch(i).phase == TouchPhase.Stationary) { 

				Vector2 curPos = uiCam.ScreenToWorldPoint(Input.GetTouch (i).position);

				if (curPos.x > collider.bounds.min.x) {
					if (curPos.x < collider.bounds.max.x) {
						if (curPos.y < collider.bounds.max.y) {
							redball.rightTouch = true;
							sprite.color = new Color (1f, 1f, 1f, 0.5f);
						}
					}
				}
			}
		}
		}


		if (redball.rightTouch == false) {
			sprite.color = new Color (1f, 1f, 1f, 1f);
		}
	}
}
