/*
 * Sets the red ball's downTouch flag each physics step when the mouse on Windows, or any active
 * touch elsewhere, falls inside this button's collider bounds as seen by the UI camera. The sprite
 * is dimmed to half alpha while pressed.
 */
using UnityEngine;

public class DownTouchButton : MonoBehaviour 
{
	RedBallController redball;
	tk2dUIItem button;
	tk2dSprite sprite;
	BoxCollider collider;
    private float minX;
    private float maxX;
	private float maxY;
    private Camera uiCam;

	void Start ()	{
		redball = GameObject.Find("RedBall").GetComponent<RedBallController>();
		sprite = GetComponent<tk2dSprite>();
		collider = GetComponent<BoxCollider>();
        minX = collider.bounds.min.x;
        maxX = collider.bounds.max.x;
		maxY = collider.bounds.max.y;
        uiCam = GameObject.Find("tk2dCameraButtons").GetComponent<tk2dCamera>().ScreenCamera;
	}

	void FixedUpdate() {
        // Clearing the flag first means it is true only while a press is found in this step. The
        // final check restores full alpha otherwise.
        redball.downTouch = false;
		
		if (Application.platform == RuntimePlatform.WindowsEditor || Application.platform == RuntimePlatform.WindowsPlayer) {
			if (Input.GetMouseButton (0)) {
                Vector2 pos = uiCam.ScreenToWorldPoint(Input.mousePosition);
                if (pos.x > collider.bounds.min.x) {
                    if (pos.x < collider.bounds.max.x) {
						// Only the top edge is tested for y, so any point below the collider's top
						// counts as a press.
						if (pos.y < collider.bounds.max.y) {
                            redball.downTouch = true;
                            sprite.color = new Color(1,1,1,0.5f);
						}
                    }
                }
			} 
		}
		else {
            for (int i = 0; i < Input.touchCount; i++) {
				// Ended and Canceled touches are skipped, so a lifted finger stops counting on the
				// next step.
				if (Input.GetTouch(i).phase == TouchPhase.Began || Input.GetTouch(i).phase == TouchPhase.Stationary || Input.GetTouch(i).phase == TouchPhase.Moved) {
                    Vector2 pos = uiCam.ScreenToWorldPoint(Input.GetTouch(i).position);
                    
                    if (pos.x > collider.bounds.min.x) {
                        if (pos.x < collider.bounds.max.x) {
                            if (pos.y < collider.bounds.max.y) {
                                redball.downTouch = true;
                                sprite.color = new Color(1,1,1,0.5f);
                            }
                        }
                    }
                }
            }
		}
        
		if (!redball.downTouch) {
            sprite.color = new Color(1,1,1,1);
        }
	}
}
