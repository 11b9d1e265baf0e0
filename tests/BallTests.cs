/*
 * Drives the ball through the test harness: each test builds a level, holds simulated keys, mouse
 * or touches, steps the engine an exact number of frames and checks velocity, sprite, sound, scene
 * or flag values. The step counts are the timing rules under test, so changing a delay or rate in
 * the ball code shows up here as a count off by some frames.
 */
using UnityEngine;
using Xunit;

/// <summary>Jobs 1, 2, 4, 6, 7 and 22: the ball, its deaths, the camera and the touch controls.</summary>
public class BallTests : Play
{
	Rigidbody2D Body { get { return Ball.GetComponent<Rigidbody2D>(); } }

	[Fact]
	public void RightArrowSpeedsUpOnTheGroundAndUpJumps()
	{
		StartLevel();
		Input.keys.Add(KeyCode.RightArrow);
		Engine.Step();
		// One step of right arrow on the ground adds 0.5.
		Near(0.5f, Body.velocity.x);
		Engine.Step(15);
		// Sixteen steps at 0.5 each would give 8, so 5.5 marks the ground speed cap.
		Near(5.5f, Body.velocity.x);
		Input.keys.Add(KeyCode.UpArrow);
		Engine.Step();
		Near(6f, Body.velocity.y);
		Assert.Equal("jumpClip", Sound);
	}

	[Fact]
	public void InTheAirControlIsWeakerAndCapped()
	{
		// Placing the ball at height 3 puts it in the air for the whole test.
		StartLevel().transform.position = new Vector2(0, 3);
		Input.keys.Add(KeyCode.LeftArrow);
		Input.keys.Add(KeyCode.UpArrow);
		Engine.Step();
		Near(-0.25f, Body.velocity.x);
		// Up in the air gives no jump: the vertical speed stays 0.
		Near(0, Body.velocity.y);
		Engine.Step(20);
		// Twenty-one steps at -0.25 would reach -5.25, so -2.5 is the air cap, below the 5.5 on
		// the ground.
		Near(-2.5f, Body.velocity.x);
	}

	[Fact]
	public void AJumpWaitsTenStepsBeforeTheNextOne()
	{
		StartLevel();
		Input.keys.Add(KeyCode.UpArrow);
		Engine.Step();
		// Each pass puts the ball back on the ground at rest. The jump must stay blocked for the
		// first ten passes and fire again on the eleventh.
		for (int i = 0; i <= 10; i++)
		{
			Ball.transform.position = new Vector2(0, 0.23f);
			Body.velocity = Vector2.zero;
			Engine.Step();
			// The last argument compares to three decimal places.
			Assert.Equal(i < 10 ? 0 : 6f, Body.velocity.y, 3);
		}
	}

	[Fact]
	public void DownBrakesOnLandAndInWaterUpAndDownPush()
	{
		StartLevel();
		Body.velocity = new Vector2(4, 0);
		Input.keys.Add(KeyCode.DownArrow);
		Engine.Step();
		// One step of down arrow on land takes a tenth off the speed: 4 becomes 3.6.
		Near(3.6f, Body.velocity.x);
		BallControl.inWater = true;
		Body.velocity = Vector2.zero;
		Engine.Step();
		// Down arrow is still held, so in water it pushes down by 0.22 in one step.
		Near(-0.22f, Body.velocity.y);
		Input.keys.Clear();
		Input.keys.Add(KeyCode.UpArrow);
		BallControl.inBubbles = true;
		BallControl.inWater = false;
		Engine.Step(2);
		// With the bubble flag set and up held, the push is upward by the same 0.22.
		Near(0.22f, Body.velocity.y);
	}

	[Fact]
	public void SpikesPopTheBallAndTheLevelReloads()
	{
		GameObject ball = StartLevel();
		Collide(ball, GameObject.Find("Spikes"));
		Engine.Step();
		Assert.Null(Ball);
		Assert.NotNull(GameObject.Find("SmokePop(Clone)"));
		Assert.Equal("ballPopClip", Sound);
		// The pop smoke must last exactly 75 steps: present after 1 + 74 steps, gone on the 76th,
		// when the reloaded level brings the ball back.
		Engine.Step(74);
		Assert.NotNull(GameObject.Find("SmokePop(Clone)"));
		Engine.Step();
		Assert.Null(GameObject.Find("SmokePop(Clone)"));
		Assert.NotNull(Ball);
	}

	[Fact]
	public void FallingScreamsAndReloadsLater()
	{
		StartLevel().transform.position = new Vector2(0, -8);
		Engine.Step();
		Assert.Equal("playerballscream", Ball.GetComponent<tk2dSprite>().spriteName);
		Assert.Equal("screamClip", Sound);
		// After falling, the ball stays at -8 through 125 steps and is back at the start height
		// 0.23 on the 126th.
		Engine.Step(124);
		Assert.Equal(-8, Ball.transform.position.y);
		Engine.Step();
		Assert.Equal(0.23f, Ball.transform.position.y);
	}

	[Fact]
	public void ToxicKillsOnlyAfterThreeQuartersOfASecondInside()
	{
		GameObject ball = StartLevel();
		GameObject toxic = Make("Toxic", 0, 0, "Toxic");
		toxic.AddComponent<Collider2D>();
		Touch(ball, toxic);
		// Thirty steps inside and then leaving must not kill, so leaving resets the time spent
		// inside.
		Engine.Step(30);
		Touch(ball, toxic, "OnTriggerExit2D");
		Engine.Step(30);
		Assert.False(LevelControl.redBallDie);
		Touch(ball, toxic);
		// The counts fit a 0.02 s step: 0.75 / 0.02 = 37.5, so step 37 is still alive and step 38
		// is the first past the limit.
		Engine.Step(37);
		Assert.False(LevelControl.redBallDie);
		Engine.Step();
		Assert.True(LevelControl.redBallDie);
	}

	[Fact]
	public void CameraFollowsTheBallUntilItDies()
	{
		GameObject ball = StartLevel();
		ball.transform.position = new Vector2(3, 2);
		Engine.Step();
		// The camera copies the ball's x and y and keeps its own z of -10.
		Assert.Equal("(3.00, 2.00, -10.00)", LevelControl.cam.transform.position.ToString());
		LevelControl.redBallDie = true;
		ball.transform.position = new Vector2(5, 2);
		Engine.Step();
		// Once the ball is dead, the camera keeps its last x of 3 although the ball moved to 5.
		Assert.Equal(3, LevelControl.cam.transform.position.x);
	}

	[Fact]
	public void OnScreenButtonsFollowTheMouseOnWindowsAndTouchesElsewhere()
	{
		StartLevel();
		GameObject right = GameObject.Find("RightTouchButton");
		// On Windows the held left mouse button at (-2, -9) must press the right button and dim it
		// to half alpha; releasing restores alpha 1.
		Application.platform = RuntimePlatform.WindowsPlayer;
		Input.mouseButton0 = true;
		Input.mousePosition = new Vector2(-2, -9);
		Engine.Step();
		Assert.True(BallControl.rightTouch);
		Assert.Equal(0.5f, right.GetComponent<tk2dSprite>().color.a);
		Input.mouseButton0 = false;
		Engine.Step();
		Assert.False(BallControl.rightTouch);
		Assert.Equal(1, right.GetComponent<tk2dSprite>().color.a);

		Application.platform = RuntimePlatform.Android;
		// The stationary and moved touches count as presses, while the ended touch must press
		// nothing.
		Input.touches.Add(new Touch { phase = TouchPhase.Stationary, position = new Vector2(-4, -3) });
		Input.touches.Add(new Touch { phase = TouchPhase.Moved, position = new Vector2(4, -3) });
		Input.touches.Add(new Touch { phase = TouchPhase.Ended, position = new Vector2(2, -3) });
		Engine.Step();
		Assert.True(BallControl.leftTouch && BallControl.jumpTouch);
		Assert.False(BallControl.downTouch || BallControl.rightTouch);
	}

	[Fact]
	public void TouchHandlersSetTheFlagAndDimTheGraphic()
	{
		StartLevel();
		// The handlers are reached by name through SendMessage, the same way the on-screen buttons
		// call them.
		Ball.SendMessage("OnLeftDown");
		Assert.True(BallControl.leftTouch);
		Color dimmed = GameObject.Find("LeftTouchButton").transform.Find("ButtonGraphic").GetComponent<tk2dSprite>().color;
		Assert.Equal(0.5f, dimmed.a);
		Ball.SendMessage("OnLeftUp");
		Assert.False(BallControl.leftTouch);
		Assert.Equal(1, GameObject.Find("LeftTouchButton").transform.Find("ButtonGraphic").GetComponent<tk2dSprite>().color.a);
	}

	[Fact]
	public void DropPlatformsFallAfterTheirDelay()
	{
		GameObject ball = StartLevel();
		Rigidbody2D slow = Add<Rigidbody2D>("Drop", 0, 0, "DropPlat");
		slow.isKinematic = true;
		Collide(ball, slow.gameObject);
		// The normal drop platform stays kinematic for 12 steps after contact and falls on the
		// 13th; the fast one has fallen within 5.
		Engine.Step(12);
		Assert.True(slow.isKinematic);
		Engine.Step();
		Assert.False(slow.isKinematic);
		Rigidbody2D fast = Add<Rigidbody2D>("DropFast", 0, 0, "DropPlatFast");
		fast.isKinematic = true;
		Collide(ball, fast.gameObject);
		Engine.Step(5);
		Assert.False(fast.isKinematic);
	}
}
