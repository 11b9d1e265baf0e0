/*
 * Drives leftward movement the same way the jump button drives jumping: each FixedUpdate clears
 * RedBallController.leftTouch, then sets it and half-fades the sprite when the mouse (Windows
 * editor or player) or any began, moved or stationary touch falls inside the box.
 */
using UnityEngine;

public class LeftTouchButton : MonoBehaviour {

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

		redball.leftTouch = false;

		if (Application.platform == RuntimePlatform.WindowsEditor || Application.platform == RuntimePlatform.WindowsPlayer)
		{
			if (Input.GetMouseButton (0))
			{
				Vector2 mouseCoord = uiCam.ScreenToWorldPoint(Input.mousePosition);
				if (mouseCoord.x>collider.bounds.min.x)
				{
					if (mouseCoord.x<collider.bounds.max.x)
					{
						// The bottom edge is never tested, so points below the box within its x
						// range also register.
						if (mouseCoord.y<collider.bounds.max.y)
						{
							redball.leftTouch = true;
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
									redball.leftTouch = true;
									sprite.color = new Color(1,1,1,0.5f);
								}
							}
						}
					}				
				}
			}
		}

		// Full opacity returns on the first step with no press.
		if (redball.leftTouch == false)
			sprite.color = new Color(1,1,1,1);
	}
}
