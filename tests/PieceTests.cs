/*
 * Scene tests for level pieces that react to the ball or drive themselves each step: platforms,
 * water and bubbles, toxic creep, torch and cannon, darkness and rope, the flag swap, and the
 * tween and tk2d demos. Each test builds only the objects its script needs through the helpers of
 * Play, advances time with Engine.Step and fakes contacts with Collide and Touch. Assertions come
 * after a set number of steps, so those counts encode each script's speed, wait or end point.
 */
using DG.Tweening;
using UnityEngine;
using Xunit;

/// <summary>Jobs 20, 21 and 23 to 30: platforms, water, toxic, torch and cannon, and the demos.</summary>
public class PieceTests : Play
{
	[Fact]
	public void AFadingPlatformIsSolidOnlyWhenVisibleAndHoldsClear()
	{
		// The platform starts fully opaque with a fade step of 0.25. After 5 steps its collider is
		// already off, it is still off once alpha reaches 0 at step 55, and 2 steps later it is
		// solid again.
		FadePlat plat = Add<FadePlat>("FadePlat");
		plat.gameObject.AddComponent<tk2dSprite>();
		Collider2D solid = plat.gameObject.AddComponent<Collider2D>();
		plat.startAlpha = 1;
		plat.fadeInc = 0.25f;
		Engine.Step(5);
		Assert.False(solid.enabled);
		Engine.Step(50);
		Assert.Equal(0, plat.GetComponent<tk2dSprite>().color.a);
		Assert.False(solid.enabled);
		Engine.Step(2);
		Assert.True(solid.enabled);
	}

	[Fact]
	public void AHiddenPlatformFadesInOnceTheBallTouchesIt()
	{
		GameObject ball = BareBall();
		tk2dSprite sprite = Add<tk2dSprite>("FadeInPlat");
		sprite.gameObject.AddComponent<FadeInPlat>();
		sprite.color = new Color(1, 1, 1, 0);
		// The first step runs Start before the contact is sent.
		Engine.Step();
		Collide(sprite.gameObject, ball);
		Assert.Equal("blockAppearClip", Sound);
		// At 51 steps the alpha is about 0.5, and 60 more bring it near 1.
		Engine.Step(51);
		Near(0.5f, sprite.color.a);
		Engine.Step(60);
		Near(1, sprite.color.a);
	}

	[Fact]
	public void ABlockCrumblesOnlyWhenTheBallLeavesFromAbove()
	{
		// At y 0.2 the ball is too low for its exit to count as leaving from above; at y 0.5 it
		// counts.
		GameObject ball = BareBall(0, 0.2f);
		tk2dSprite block = Add<tk2dSprite>("Block");
		block.gameObject.AddComponent<LeavePlatDestroy>();
		Engine.Step();
		Collide(block.gameObject, ball, "OnCollisionExit2D");
		// Sixty steps with no crumble show that the low exit was ignored.
		Engine.Step(60);
		Assert.True(block);
		ball.transform.position = new Vector2(0, 0.5f);
		Collide(block.gameObject, ball, "OnCollisionExit2D");
		Assert.Equal("blockDisappearClip", Sound);
		Engine.Step(40);
		// Forty steps into the crumble the block is part-way shrunk, and 15 more destroy it.
		Assert.InRange(block.scale.x, 0.02f, 0.9f);
		Engine.Step(15);
		Assert.False(block);
	}

	[Fact]
	public void WaterAndBubblesMarkTheBallAndTheSplashWaitsASecond()
	{
		GameObject ball = StartLevel();
		RedBallController control = BallControl;
		GameObject water = Add<Water>("Water").gameObject, bubbles = Add<Bubbles>("Bubbles").gameObject;
		Engine.Step();
		Touch(water, ball);
		Assert.True(control.inWater);
		Assert.Equal("waterClip", Sound);
		Touch(water, ball, "OnTriggerExit2D");
		Assert.False(control.inWater);
		// Stopping the sound lets Sound read null, so only a new splash can set it again.
		GameObject.Find("SoundEffects").GetComponent<SoundEffects>().StopSound();
		// Forty-nine steps are still inside the wait, so this entry stays silent; the next 50
		// steps pass it and the splash plays again.
		Engine.Step(49);
		Touch(water, ball);
		Assert.Null(Sound);
		Touch(water, ball, "OnTriggerExit2D");
		Engine.Step(50);
		Touch(water, ball);
		Assert.Equal("waterClip", Sound);
		Touch(bubbles, ball, "OnTriggerStay2D");
		Assert.True(control.inBubbles);
		Touch(bubbles, ball, "OnTriggerExit2D");
		Assert.False(control.inBubbles);
	}

	[Fact]
	public void ToxicRisesToItsTop()
	{
		// The creep starts at y 2, rises 0.045 in 10 steps and stops at 2.4 however long it runs
		// after that.
		Transform toxic = Add<ToxicCreep>("Toxic", 0, 2).transform;
		Engine.Step(10);
		Near(2.045f, toxic.position.y);
		Engine.Step(100);
		Near(2.4f, toxic.position.y);
	}

	[Fact]
	public void TheCannonFiresWhileTheBallHoldsALitTorchAndTouchesIt()
	{
		GameObject ball = BareBall(1, 1);
		// Lighting the torch starts this looped source, which the assertion after the touch
		// checks.
		Add<SoundEffectsLooped>("SoundEffectsLooped").gameObject.AddComponent<AudioSource>();
		Torch torch = Add<Torch>("Torch");
		ParticleSystem fire = Add<ParticleSystem>("Fire");
		fire.transform.parent = torch.transform;
		fire.Play();
		Cannon cannon = Add<Cannon>("Cannon");
		// With the cannon turned 90 degrees about z and BallStart 0.5 above it, the shot is
		// expected to leave with a y velocity of 8 to 10.
		cannon.transform.eulerAngles = new Vector3(0, 0, 90);
		Make("BallStart", 0, 0.5f).transform.parent = cannon.transform;
		cannon.cannonBall = Engine.Prefab("CannonBall");
		cannon.cannonBall.AddComponent<CannonBall>();
		cannon.cannonBall.tag = "CannonBall";
		cannon.cannonBall.AddComponent<Rigidbody2D>();
		Engine.Step();
		Touch(torch.gameObject, ball);
		Assert.True(GameObject.Find("SoundEffectsLooped").GetComponent<AudioSource>().isPlaying);
		Engine.Step(15);
		Assert.True(torch.isHeld);
		// Fifteen steps after pickup the torch sits at the ball's position (1, 1).
		Assert.Equal("(1.00, 1.00, 0.00)", torch.transform.position.ToString());

		Collide(cannon.gameObject, ball);
		Engine.Step();
		GameObject shot = GameObject.Find("CannonBall(Clone)");
		Assert.Equal("cannonClip", Sound);
		Assert.InRange(shot.GetComponent<Rigidbody2D>().velocity.y, 8, 10);
		GameObject brick = Make("Brick", 0, 0, "Brick");
		// A shot hitting a Brick-tagged object removes both on the next step.
		Collide(shot, brick);
		Engine.Step();
		Assert.False(shot);
		Assert.False(brick);
		Engine.Step(100);
		shot = GameObject.Find("CannonBall(Clone)");
		Collide(cannon.gameObject, ball);
		Engine.Step();
		// After a repeated enter, exactly one object tagged CannonBall is in the scene.
		Assert.Single(GameObject.FindGameObjectsWithTag("CannonBall"));

		// Touching water puts the torch out and stops its fire particles, so the cannon must stay
		// silent from here on.
		Touch(torch.gameObject, Add<Collider2D>("Water", 0, 0, "Water").gameObject);
		Assert.False(torch.isLit || fire.isPlaying);
		Collide(cannon.gameObject, ball, "OnCollisionExit2D");
		// Two hundred steps after the ball leaves, the earlier shot is gone and no clone is left.
		Engine.Step(200);
		Assert.False(shot);
		Assert.Null(GameObject.Find("CannonBall(Clone)"));
		Collide(cannon.gameObject, ball);
		Engine.Step();
		Assert.Null(GameObject.Find("CannonBall(Clone)"));
	}

	[Fact]
	public void DarknessFollowsTheBallAndTheRopeItsEnd()
	{
		// Darkness should snap to the ball at (3, 4) in one step, and the rope's second point to
		// RopeEndLoc at (5, 1).
		GameObject ball = BareBall(3, 4);
		Transform darkness = Add<Darkness>("Darkness").transform;
		LineRenderer line = Add<LineRenderer>("Bridge");
		line.gameObject.AddComponent<Bridge>();
		Make("RopeEndLoc", 5, 1).transform.parent = line.transform;
		Engine.Step();
		Assert.Equal("(3.00, 4.00, 0.00)", darkness.position.ToString());
		Assert.Equal("(5.00, 1.00, 0.00)", line.GetPosition(1).ToString());
	}

	[Fact]
	public void CrossingTheSwitcherooSwapsTheFlags()
	{
		GameObject ball = BareBall();
		// The switcheroo sits at x 1; the fake flag starts at 0.18 and the checkpoint at -2.26.
		Add<Switcheroo>("Switcheroo", 1);
		Transform fake = Make("FlagFake", 0.18f).transform, checkpoint = Make("Checkpoint1", -2.26f).transform;
		Engine.Step(60);
		Near(0.18f, fake.position.x);
		// Moving the ball to x 2 crosses the switcheroo, so the two flags trade x positions;
		// moving back to 0 trades them again.
		ball.transform.position = new Vector2(2, 0);
		Engine.Step(60);
		Assert.Equal("swapFlagsClip", Sound);
		Assert.Equal(-2.26f, fake.position.x, 0.001f);
		Assert.Equal(0.18f, checkpoint.position.x, 0.001f);
		ball.transform.position = Vector2.zero;
		Engine.Step(60);
		Assert.Equal(0.18f, fake.position.x, 0.001f);
		Assert.Equal(-2.26f, checkpoint.position.x, 0.001f);
	}

	[Fact]
	public void TheTweenDemosAndThePulsingButtonLoop()
	{
		Basics basics = Add<Basics>("Basics");
		basics.cubeA = Make("CubeA", 1, 1).transform;
		basics.cubeB = Make("CubeB").transform;
		Sequences sequences = Add<Sequences>("Sequences");
		sequences.target = Make("Target").transform;
		Transform button = Add<TweenButton>("Button").transform;
		// The button shrinks to 0.9 by step 26 and is back to 1 by step 101.
		Engine.Step(26);
		Near(0.9f, button.localScale.x);
		Engine.Step(25);
		// Halfway through, cubeA has moved from (1, 1) to (-1, 3) and cubeB sits at (-2, 2); by
		// step 101 cubeA is back at its start.
		Assert.Equal("(-1.00, 3.00, 0.00)", basics.cubeA.position.ToString());
		Assert.Equal("(-2.00, 2.00, 0.00)", basics.cubeB.position.ToString());
		Near(3, sequences.target.position.x);
		Near(2, sequences.target.position.y);
		Assert.Equal(135, sequences.target.eulerAngles.y);
		Engine.Step(50);
		Assert.Equal("(1.00, 1.00, 0.00)", basics.cubeA.position.ToString());
		Near(4, sequences.target.position.x);
		Near(0.2f, sequences.target.localScale.y);
		Near(1, button.localScale.x);
		Engine.Step(50);
		// By step 151 the sequence target is back at x 3 with its y scale restored to 1.
		Near(3, sequences.target.position.x);
		Near(1, sequences.target.localScale.y);
	}

	[Fact]
	public void TheTk2dDemoSpinsAndReloads()
	{
		// The scene builder runs again on each load, which lets Reload bring back a fresh
		// unrotated Spinner.
		Engine.AddScene("Demo", () => Add<tk2dDemoButtonController>("Spinner").gameObject.AddComponent<tk2dDemoReloadController>());
		Engine.Load("Demo");
		GameObject spinner = GameObject.Find("Spinner");
		spinner.SendMessage("SpinRight");
		Engine.Step(50);
		Near(-4, spinner.transform.eulerAngles.y);
		spinner.SendMessage("StopSpinning");
		spinner.SendMessage("Reload");
		Engine.Step();
		// The old Spinner is destroyed by the reload, so the later Find returns the new one.
		Assert.False(spinner);
		Assert.Equal(0, GameObject.Find("Spinner").transform.eulerAngles.y);
	}
}
