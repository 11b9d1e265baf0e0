/*
 * Drives the player ball from arrow keys or public touch flags: each physics step it raycasts for
 * ground, then nudges velocity or adds forces to roll, jump, swim and brake. Deaths are reported
 * through flags on the LevelController found at start, and the private died flag halts movement
 * until UnDie clears it. Collision and trigger callbacks handle hazards, toxic zones and dropping
 * platforms through Invoke timers that share fields with them.
 */
using UnityEngine;

public class RedBallController : MonoBehaviour {

	[HideInInspector]
	public bool leftTouch;
	[HideInInspector]
	public bool rightTouch;
	[HideInInspector]
	public bool jumpTouch;
	[HideInInspector]
	public bool downTouch;
	private bool jumpOk;
	private bool inAir;
	private Rigidbody2D body;
	private Vector2 force;
	private Vector2 clampVel;
	private int jumpCoolDown;
	[HideInInspector]
	public bool inWater;
	[HideInInspector]
	public bool inBubbles;
	[HideInInspector]
	public bool hasCrown;
	private LevelController levelController;
	private bool died;
	private bool delayDied;

	private Vector2 downForce;
	private Vector2 upDownForce;

	private Vector2[] testVecs = new Vector2[14];


	private Camera uiCam;

	private GameObject rightTouchButton;
	private GameObject leftTouchButton;
	private GameObject jumpTouchButton;

	void Start () {
		
		levelController = GameObject.Find ("LevelController").GetComponent<LevelController> ();

		// Angles start at -27.5 degrees and step by -9.645, so the fourteen probe rays fan from
		// -27.5 to about -152.9 degrees, below the ball.
		float a = -27.5f;
		for(int i = 0; i < 14; i++){

			testVecs[i] = new Vector2(Mathf.Cos(a*Mathf.Deg2Rad), Mathf.Sin(a*Mathf.Deg2Rad));
			a -= 9.645f;
		}

		hasCrown = false;


		inWater = false;
		inBubbles = false;

		died = false;
		delayDied = false;

		jumpCoolDown = -1;

		jumpOk = false;
		inAir = true;

		leftTouch = false;
		rightTouch = false;
		jumpTouch = false;
		downTouch = false;

		force = Vector2.zero;

		downForce = new Vector2 (0, -10);
		upDownForce = new Vector2 (0, 0);

		clampVel = Vector2.zero;

		body = GetComponent<Rigidbody2D> ();

		leftTouchButton = GameObject.Find ("LeftTouchButton");
		rightTouchButton = GameObject.Find ("RightTouchButton");
		jumpTouchButton = GameObject.Find ("JumpTouchButton");

		// When currentLevelNum is above 20, the crown becomes a child of the ball at a fixed
		// offset, with its collider off.
		if (levelController.currentLevelNum > 20) {
			GameObject.Find ("Crown").transform.parent = gameObject.transform;
			GameObject.Find ("Crown").transform.localRotation = Quaternion.identity;
			GameObject.Find ("Crown").transform.localPosition = new Vector2 (0, -0.35f);
			GameObject.Find ("Crown").GetComponent<Collider2D>().enabled = false;
		}
			

		uiCam = GameObject.Find ("tk2dCameraButtons").GetComponent<tk2dCamera>().ScreenCamera;

	}

	void Update(){

		// After completion, velocity and spin lose 10% per rendered frame so the ball coasts to
		// rest; this runs even after death, since died is not checked here.
		if (levelController.levelCompleted == true) {
			body.velocity *= 0.9f;
			body.angularVelocity *= 0.9f;
		}
	}

	void FixedUpdate () {

		if (died) {
			return;
		}

		jumpOk = false;
		inAir = true;

		// Grounded only if some ray hits a collider 0.22 to 0.24 units away; the first such hit
		// ends the scan, otherwise the reset above leaves the ball airborne with jumpOk false.
		for(int i = 0; i < testVecs.Length; i++){
			RaycastHit2D hit = Physics2D.Raycast( transform.position, testVecs[i], 1f ); 

			if (hit.collider != null) {	
				if (hit.distance >= 0.22f && hit.distance <= 0.24f) {
					jumpOk = true;
					inAir = false;
					break;
				}
			}
		}

		force.x = 0;
		force.y = 0;


		bool sprint = false;

		// Ground nudges are 0.5 per step while x velocity is above -5.5, air nudges 0.25 while
		// above -2.5; the cap is checked before nudging, so -5.4 becomes -5.9, and a faster ball
		// is not slowed. Right mirrors this.
		if (Input.GetKey(KeyCode.LeftArrow) || leftTouch) {

			Vector2 vel = body.velocity;

			if (inAir == false) {
			
				if (body.velocity.x > -5.5f) {
					vel.x -= 0.5f;
					body.velocity = vel;
				}
			} else {

				if (body.velocity.x > -2.5f) {
					vel.x -= 0.25f;
					body.velocity = vel;
				}
			}
					

			sprint = true;
		}

		if (Input.GetKey(KeyCode.RightArrow) || rightTouch) {

			Vector2 vel = body.velocity;

			if (inAir == false) {

				if (body.velocity.x < 5.5f) {
					vel.x += 0.5f;
					body.velocity = vel;
				}
			} else {

				if (body.velocity.x < 2.5f) {
					vel.x += 0.25f;
					body.velocity = vel;
				}
			}
				

			sprint = true;
		}


		if (Input.GetKey(KeyCode.UpArrow) || jumpTouch) {


			// In water or bubbles, up pushes with a steady 11-unit force each step, with no ground
			// check or cooldown.
			if (inWater == true || inBubbles == true) {
				upDownForce.y = 11f;
				body.AddForce (upDownForce);
			} else {
				// Upward velocity is cut to 60% before the 300-unit jump force is added.
				if (jumpOk && jumpCoolDown == -1) {

					Vector2 vel = body.velocity;

					if (vel.y > 0) {
						vel.y *= 0.6f;
						body.velocity = vel;
					}

					
					force.y = 300f;
					 
					body.AddForce (force);

					// The decrement at the end of this same step leaves 9, so the jump check fails
					// for the next ten steps.
					jumpCoolDown = 10;

					GameObject.Find ("SoundEffects").GetComponent<SoundEffects> ().PlayJump ();

				}
			}

			sprint = true;
		}

		// Down swims downward in water or bubbles; on land it brakes by keeping 90% of velocity
		// per step.
		if (Input.GetKey(KeyCode.DownArrow) || downTouch) {


			if (inWater == true || inBubbles == true) {
				upDownForce.y = -11f;
				body.AddForce (upDownForce);
			} else {

				Vector2 vel = body.velocity;
				vel *= 0.9f;
				body.velocity = vel;
			}
		}


		if (sprint == false) {
			if (inAir == false) {
				body.angularDrag = 0.5f;
				body.drag = 0.5f;
				

			}
		} 


		if (jumpCoolDown > -1) {
			jumpCoolDown -= 1;
		}


		// A fall below local y -7 raises the scream flag instead of redBallDie.
		if (transform.localPosition.y < -7f) {
			levelController.redBallDieScream = true;
			died = true;
		}
	}

	/// <summary>
	/// A second drop contact before the timer fires overwrites this, so both pending DropPlat calls
	/// release the later platform.
	/// </summary>
	private Rigidbody2D dropPlat;

	void OnCollisionEnter2D(Collision2D coll) {
		if (coll.gameObject.tag == "Spikes") {
			levelController.redBallDie = true;
			died = true;
		}else if (coll.gameObject.tag == "AngryRedBall") {
			levelController.redBallDie = true;
			died = true;
		}else if (coll.gameObject.tag == "DropPlat") {
			dropPlat = coll.rigidbody;
			Invoke ("DropPlat", 0.25f);
		}else if (coll.gameObject.tag == "DropPlatFast") {
			dropPlat = coll.rigidbody;
			Invoke ("DropPlat", 0.1f);
		}
	}

	void DropPlat(){
		dropPlat.isKinematic = false;
	}
		
	void OnTriggerEnter2D(Collider2D other){
		if (other.tag == "Toxic") {
			// Death follows only if the ball is still inside 0.75 s later; exit clears delayDied
			// and cancels the timer.
			Invoke ("Toxic", 0.75f);
			delayDied = true;
		}else if (other.gameObject.tag == "Spikes") {
			levelController.redBallDie = true;
			died = true;
		}
	}

	void Toxic(){
		if (delayDied == true) {
			levelController.redBallDie = true;
			died = true;
			delayDied = false;
		}
	}

	void OnTriggerExit2D(Collider2D other){
		if (other.tag == "Toxic") {
			delayDied = false;
			CancelInvoke ("Toxic");
		}
	}

	public void UnDie(){
		died = false;
	}

	/// <summary>
	/// Pressed buttons show at half opacity; each Up handler restores full opacity and clears its
	/// flag.
	/// </summary>
	void OnRightDown(){
		rightTouchButton.transform.Find ("ButtonGraphic").gameObject.GetComponent<tk2dSprite> ().color = new Color (1f, 1f, 1f, 0.5f);
		rightTouch = true;
	}

	void OnRightUp(){
		rightTouchButton.transform.Find ("ButtonGraphic").gameObject.GetComponent<tk2dSprite> ().color = new Color (1f, 1f, 1f, 1f);
		rightTouch = false;
	}

	void OnLeftDown(){
		leftTouchButton.transform.Find ("ButtonGraphic").gameObject.GetComponent<tk2dSprite> ().color = new Color (1f, 1f, 1f, 0.5f);
		leftTouch = true;
	}

	void OnLeftUp(){
		leftTouchButton.transform.Find ("ButtonGraphic").gameObject.GetComponent<tk2dSprite> ().color = new Color (1f, 1f, 1f, 1f);
		leftTouch = false;
	}

	void OnJumpDown(){
		jumpTouchButton.transform.Find ("ButtonGraphic").gameObject.GetComponent<tk2dSprite> ().color = new Color (1f, 1f, 1f, 0.5f);
		jumpTouch = true;
	}

	void OnJumpUp(){
		jumpTouchButton.transform.Find ("ButtonGraphic").gameObject.GetComponent<tk2dSprite> ().color = new Color (1f, 1f, 1f, 1f);
		jumpTouch = false;
	}
}
