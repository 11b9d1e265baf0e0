/*
 * Each physics step, sets RedBallController.jumpTouch while the pointer is over this button's box
 * and dims the button while pressed. The editor and Windows builds read the left mouse button;
 * other platforms check every touch.
 */
using UnityEngine;

public class JumpTouchButton : MonoBehaviour {
	
	private tk2dUIItem button;
	private RedBallController redball;
	private tk2dSprite sprite;
	private Camera uiCam;
	private BoxCollider collider;
	private float minX;
	private float maxX;
	private float maxY;
	
	// Use this for initialization
	void Start () {
		redball = GameObject.Find ("RedBall").GetComponent<RedBallController>();
		sprite = GetComponent<tk2dSprite>();
		collider = GetComponent<BoxCollider>();
		minX = collider.bounds.min.x;
		maxX = collider.bounds.max.x;
		maxY = collider.bounds.max.y;
		uiCam = GameObject.Find("tk2dCameraButtons").GetComponent<tk2dCamera>().ScreenCamera;
	}
	
	
	// Update is called once per frame
	void FixedUpdate () {

		// Cleared first on every step so that releasing ends the jump input; any one qualifying
		// touch sets it again.
		redball.jumpTouch = false;
		
		if (Application.platform == RuntimePlatform.WindowsEditor || Application.platform == RuntimePlatform.WindowsPlayer)
		{
			if (Input.GetMouseButton (0))
			{
				Vector2 mouseCoord = uiCam.ScreenToWorldPoint(Input.mousePosition);
				if (mouseCoord.x>collider.bounds.min.x)
				{
					if (mouseCoord.x<collider.bounds.max.x)
					{
						// Only the top edge bounds y, so a press anywhere below the box within its
						// x span also counts.
						if (mouseCoord.y<collider.bounds.max.y)
						{
							redball.jumpTouch = true;
							sprite.color = new Color(1,1,1,0.5f);
						}
					}
				}
			}
		}
		else
		{				
			for (int i=0; i<Input.touchCount; i++)
			{
				// Ended and canceled touches are ignored.
				if (Input.GetTouch (i).phase == TouchPhase.Began || Input.GetTouch (i).phase == TouchPhase.Stationary || Input.GetTouch (i).phase == TouchPhase.Moved)
				{
					Vector2 touchPosition = uiCam.ScreenToWorldPoint(Input.GetTouch(i).position);
					{
						if (touchPosition.x>collider.bounds.min.x)
						{
							if (touchPosition.x<collider.bounds.max.x)
							{
								if (touchPosition.y<collider.bounds.max.y)
								{
									redball.jumpTouch = true;
									sprite.color = new Color(1,1,1,0.5f);
								}
							}
						}
					}				
				}
			}
		}
		
		if (redball.jumpTouch == false)
			sprite.color = new Color(1,1,1,1);
	}
}
