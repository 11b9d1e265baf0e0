/*
 * Tests for the switch scripts and the machines they drive: sliding platforms, the moving
 * platform, the crane, the door lock, water faucets, tanks and wheels. Each switch gets a
 * tk2dSprite so that its sprite name can show its pressed state, and the tests read that name
 * along with the sound and the driven object's position, scale or velocity after a set number of
 * steps.
 */
using UnityEngine;
using Xunit;

/// <summary>Jobs 13 to 19: switches, the moving platform, the crane, the door lock, water and wheels.</summary>
public class SwitchTests : Play
{
	/// <summary>
	/// The switch scripts swap sprite names, so every switch needs a tk2dSprite to read.
	/// </summary>
	static T Switch<T>(string name = "Switch") where T : MonoBehaviour, new()
	{
		T s = Add<T>(name);
		s.gameObject.AddComponent<tk2dSprite>();
		return s;
	}

	static string Sprite(Component c) { return c.GetComponent<tk2dSprite>().spriteName; }

	[Fact]
	public void ABoxSwitchSlidesItsPlatformOutAndBack()
	{
		BareBall();
		BoxSwitch box = Switch<BoxSwitch>();
		box.boxPlatform = Make("Platform", 2.68f);
		// The WoodBlock tag is what presses the box switch.
		GameObject block = Make("Block", 0, 0, "WoodBlock");
		Engine.Step();
		Collide(box.gameObject, block);
		Assert.Equal("boxcheck2", Sprite(box));
		Assert.Equal("buttonClip", Sound);
		// Over 101 steps the platform slides from 2.68 to 3.3, and after the exit it slides back
		// to 2.68.
		Engine.Step(101);
		Near(3.3f, box.boxPlatform.transform.position.x);
		Collide(box.gameObject, block, "OnCollisionExit2D");
		Assert.Equal("boxcheck1", Sprite(box));
		Engine.Step(101);
		Near(2.68f, box.boxPlatform.transform.position.x);
	}

	[Fact]
	public void TheCircleSwitchOpensForTheBallOnlyOnStayAndTheTriangleForTriangles()
	{
		GameObject ball = BareBall();
		CircleSwitch circle = Switch<CircleSwitch>();
		circle.circlePlatform = Make("CirclePlatform", 2.68f);
		TriangleSwitch triangle = Switch<TriangleSwitch>();
		triangle.trianglePlatform = Make("TrianglePlatform", 2.68f);
		Engine.Step();
		Collide(circle.gameObject, ball);
		Collide(triangle.gameObject, ball);
		// A plain enter by the ball unlocks neither switch; the circle needs a stay and the
		// triangle a Triangle-tagged object.
		Assert.False(circle.unlocked || triangle.unlocked);
		Collide(circle.gameObject, ball, "OnCollisionStay2D");
		Collide(triangle.gameObject, Make("Piece", 0, 0, "Triangle"));
		Assert.Equal("ballcheck2", Sprite(circle));
		Engine.Step(101);
		Near(3.3f, circle.circlePlatform.transform.position.x);
		// The circle's platform slides right to 3.3, while the triangle's slides left to 1.69.
		Near(1.69f, triangle.trianglePlatform.transform.position.x);
	}

	[Fact]
	public void TheMovingPlatformMovesOnlyWhilePressedAndTurnsAtItsEnds()
	{
		GameObject ball = BareBall();
		MovePlatHoriz plat = Add<MovePlatHoriz>("MovingPlatform");
		// Ends 0.05 either side of the start keep the turnarounds within a few steps.
		plat.leftX = -0.05f;
		plat.rightX = 0.05f;
		HorizPlatStartStop control = Switch<HorizPlatStartStop>();
		control.plat = plat.gameObject;
		// With no press, 5 steps leave the platform at x 0.
		Engine.Step(5);
		Assert.Equal(0, plat.transform.position.x);
		Collide(control.gameObject, ball);
		Assert.Equal("platcontrolgreen", Sprite(control));
		Assert.Equal("buttonClip", Sound);
		Engine.Step(5);
		// At about 0.01 a step the platform reaches rightX in 5 steps and leftX within 12 more,
		// and 2 further steps show it heading right again at -0.03.
		Near(0.05f, plat.transform.position.x);
		Engine.Step(12);
		Near(-0.05f, plat.transform.position.x);
		Engine.Step(2);
		Near(-0.03f, plat.transform.position.x);
		Collide(control.gameObject, ball, "OnCollisionExit2D");
		Assert.Equal("platcontrolred", Sprite(control));
		Engine.Step(5);
		Near(-0.03f, plat.transform.position.x);
	}

	[Fact]
	public void TheCraneLiftsWhileTheBallStaysUntilTheTop()
	{
		GameObject ball = BareBall();
		Crane crane = Switch<Crane>();
		crane.cranePlatform = Make("CranePlatform");
		Engine.Step();
		Collide(crane.gameObject, ball);
		Assert.Equal("pulleyClip", Sound);
		Assert.Equal("crane2", Sprite(crane));
		// Five held steps lift the platform 0.05; the exit stops it and silences the pulley.
		Engine.Step(5);
		Collide(crane.gameObject, ball, "OnCollisionExit2D");
		Assert.Equal("crane", Sprite(crane));
		Assert.Null(Sound);
		Engine.Step(5);
		Near(0.05f, crane.cranePlatform.transform.position.y);
		Collide(crane.gameObject, ball);
		Engine.Step(20);
		// Twenty more held steps end at 0.19 rather than 0.25, which shows where the lift stops.
		Near(0.19f, crane.cranePlatform.transform.position.y);
		Assert.Null(Sound);
	}

	[Fact]
	public void TheDoorOpensWhileTheSwitchesRead031()
	{
		GameObject ball = BareBall();
		DoorLockSwitch[] switches = { Switch<DoorLockSwitch>("Switch1"), Switch<DoorLockSwitch>("Switch2"), Switch<DoorLockSwitch>("Switch3") };
		SlidingDoor door = Add<SlidingDoor>("Door", -5.08f);
		// Three hits set the middle switch to checkplat4, and one hit on the third switch gives
		// the code the door opens for.
		for (int hits = 0; hits < 3; hits++) Collide(switches[1].gameObject, ball);
		Assert.Equal("checkplat4", Sprite(switches[1]));
		Collide(switches[2].gameObject, ball);
		Engine.Step(27);
		// In 27 steps the door slides 0.6, from -5.08 to -4.48.
		Near(-4.48f, door.transform.localPosition.x);
		Assert.Equal("starCollectClip", GameObject.Find("SoundEffectsStar").GetComponent<AudioSource>().clip.name);
		// Five hits bring the first switch back round to checkplat1, so the code still matches and
		// the door stays open; one more hit breaks the match and the door closes.
		for (int hits = 0; hits < 5; hits++) Collide(switches[0].gameObject, ball);
		Assert.Equal("checkplat1", Sprite(switches[0]));
		Engine.Step(27);
		Near(-4.48f, door.transform.localPosition.x);
		Collide(switches[0].gameObject, ball);
		Engine.Step(27);
		Near(-5.08f, door.transform.localPosition.x);
	}

	[Fact]
	public void TheWaterSwitchFillsToItsTargetWhilePressed()
	{
		GameObject ball = BareBall();
		WaterSwitch water = Add<WaterSwitch>("WaterSwitch");
		water.faucet = Add<ParticleSystem>("Faucet").gameObject;
		water.water = Make("Water");
		water.targetScale = 1.1f;
		Engine.Step();
		Collide(water.gameObject, ball);
		Assert.True(water.faucet.GetComponent<ParticleSystem>().isPlaying);
		Assert.Equal("waterFaucetClip", Sound);
		Engine.Step(10);
		// The water rises about 0.005 a step, from 1 to 1.05 in 10 steps.
		Near(1.05f, water.water.transform.localScale.y);
		Collide(water.gameObject, ball, "OnCollisionExit2D");
		Assert.False(water.faucet.GetComponent<ParticleSystem>().isPlaying);
		Assert.Null(Sound);
		Engine.Step(10);
		Near(1.05f, water.water.transform.localScale.y);
		Collide(water.gameObject, ball);
		Engine.Step(20);
		// Twenty further held steps reach the 1.1 target, and the faucet stops there even with the
		// ball still pressing.
		Near(1.1f, water.water.transform.localScale.y);
		Assert.False(water.faucet.GetComponent<ParticleSystem>().isPlaying);
	}

	[Fact]
	public void ThreeTanksFillMoveAndDrainThroughTheWheelThatDrivesTheDoor()
	{
		GameObject ball = BareBall();
		GameObject water1 = Make("Water1"), water2 = Make("Water2");
		// The tanks start at 0.3 and 1.44.
		water1.transform.localScale = new Vector3(1, 0.3f, 1);
		water2.transform.localScale = new Vector3(1, 1.44f, 1);
		WaterWheel wheel = Add<WaterWheel>("WaterWheel");
		wheel.gameObject.AddComponent<Rigidbody2D>();
		wheel.door = Add<HingeJoint2D>("Door").gameObject;
		var switches = new WaterSwitchMultiple[3];
		for (int i = 0; i < 3; i++)
		{
			switches[i] = Add<WaterSwitchMultiple>("WaterSwitch" + (i + 1));
			switches[i].faucet1 = Add<ParticleSystem>("Faucet1").gameObject;
			switches[i].faucet3 = Add<ParticleSystem>("Faucet3").gameObject;
			switches[i].water1 = water1;
			switches[i].water2 = water2;
			switches[i].waterWheel = wheel.gameObject;
			switches[i].targetScale1 = 0.5f;
			switches[i].targetScale2 = 1.7f;
		}
		Engine.Step();
		Collide(switches[0].gameObject, ball);
		Engine.Step(45);
		// The first switch fills tank one from 0.3 to 0.5 in 45 steps.
		Near(0.5f, water1.transform.localScale.y);
		Collide(switches[1].gameObject, ball);
		Engine.Step(45);
		Near(0.3f, water1.transform.localScale.y);
		// The second switch moves 0.2 from tank one into tank two, giving 0.3 and 1.64, so
		// targetScale2 of 1.7 is not reached.
		Near(1.64f, water2.transform.localScale.y);
		Collide(switches[2].gameObject, ball);
		// The third switch drains tank two through the wheel, setting its spin to -40 at once; the
		// next step gives the door's motor a speed of 8.
		Assert.Equal(-40, wheel.GetComponent<Rigidbody2D>().angularVelocity);
		Engine.Step();
		Assert.Equal(8, wheel.door.GetComponent<HingeJoint2D>().motor.motorSpeed);
		Engine.Step(45);
		Near(1.44f, water2.transform.localScale.y);
		// Once tank two is back at 1.44, the wheel stops and no sound is left playing.
		Assert.Equal(0, wheel.GetComponent<Rigidbody2D>().angularVelocity);
		Assert.Null(Sound);
	}

	[Fact]
	public void TheGateRisesWithClockwiseSpinUntilItsTop()
	{
		BareBall();
		GateWheel wheel = Add<GateWheel>("GateWheel");
		Rigidbody2D spin = wheel.gameObject.AddComponent<Rigidbody2D>();
		wheel.gate = Make("Gate", 0, 2.2f);
		Rigidbody2D gate = wheel.gate.AddComponent<Rigidbody2D>();
		// A positive angular velocity leaves the gate still; only a negative one raises it.
		spin.angularVelocity = 150;
		Engine.Step();
		Assert.Equal(0, gate.velocity.y);
		spin.angularVelocity = -150;
		Engine.Step();
		// Negative spin lifts the gate at 0.25 with the pulley sound, and within 20 steps it
		// reaches its top and stops.
		Assert.Equal(0.25f, gate.velocity.y);
		Assert.Equal("pulleyClip", Sound);
		Engine.Step(20);
		Assert.Equal(0, gate.velocity.y);
		Assert.Null(Sound);
	}
}
