/*
 * Starts levels with prepared static progress and checks where the ball appears, the HUD text, the
 * button swap, restart and menu, star pickup, checkpoints, the ad scene and the crown. Static
 * fields and PlayerPrefs are set before StartLevel because the level reads them when it starts.
 */
using System.Collections.Generic;
using UnityEngine;
using Xunit;

/// <summary>Jobs 3, 5, 8, 9, 11 and 12: starting a level, its buttons, stars, checkpoints, the ad
/// scene and the crown.</summary>
public class LevelTests : Play
{
	[Fact]
	public void StartPutsTheBallAtTheLastCheckpointAndKeepsCollectedStars()
	{
		LevelController.highestCheckpointReached = 2;
		LevelController.starsDestroyed = new List<string> { "Star1" };
		LevelController.score = 300;
		PlayerPrefs.SetInt("swapped", 1);
		GameObject ball = StartLevel();
		// Checkpoint 2 puts the ball at (9, 0.5). The single saved star shows as "1/2" and removes
		// Star1 from the scene.
		Assert.Equal("(9.00, 0.50, 0.00)", ball.transform.position.ToString());
		Assert.Equal("1/2", Hud("StarsTextMesh"));
		Assert.Equal("300", Hud("ScoreTextMesh"));
		Assert.Equal("Level 1", Hud("LevelTextMesh"));
		Assert.Null(GameObject.Find("Star1"));
		Assert.Equal(0.5f, GameObject.Find("MusicController").GetComponent<AudioSource>().volume);
		Assert.Equal("swapbutton1", GameObject.Find("SwapBasicButton").transform.Find("ButtonGraphic").GetComponent<tk2dSprite>().spriteName);
		// With "swapped" stored as 1, the level starts with the swapped button set visible and the
		// usual ones hidden.
		Assert.True(LevelControl.leftSwappedButton.activeSelf);
		Assert.False(LevelControl.leftButton.activeSelf);
	}

	[Fact]
	public void SwapRestartAndMenuButtons()
	{
		StartLevel();
		GameObject swap = GameObject.Find("SwapBasicButton");
		LevelControl.gameObject.SendMessage("OnSwap", swap.GetComponent<tk2dUIItem>());
		Assert.Equal(1, PlayerPrefs.GetInt("swapped", 0));
		Assert.Equal("swapbutton1", swap.transform.Find("ButtonGraphic").GetComponent<tk2dSprite>().spriteName);
		Assert.True(LevelControl.jumpSwappedButton.activeSelf);
		Assert.False(LevelControl.jumpButton.activeSelf);
		LevelControl.gameObject.SendMessage("OnSwap", swap.GetComponent<tk2dUIItem>());
		// The default of 1 means the 0 was really stored by the second swap.
		Assert.Equal(0, PlayerPrefs.GetInt("swapped", 1));
		Assert.True(LevelControl.jumpButton.activeSelf);

		GameObject controller = LevelControl.gameObject;
		controller.SendMessage("OnRestart");
		Engine.Step();
		Assert.Equal("Level1", SceneName);
		// Restart reloads the same scene and destroys the old controller, so the menu press goes
		// to the new one.
		Assert.False(controller);
		LevelControl.gameObject.SendMessage("OnMenu");
		Engine.Step();
		Assert.Equal("Main", SceneName);
	}

	[Fact]
	public void AStarCountsOnceThenShrinksAway()
	{
		GameObject ball = StartLevel();
		GameObject star = GameObject.Find("Star1");
		Touch(star, ball);
		// Both a trigger touch and a collision reach the star, yet it must count once: one entry
		// and 100 points.
		Collide(star, ball);
		Assert.Equal(new[] { "Star1" }, LevelController.starsDestroyed);
		Assert.Equal("1/2", Hud("StarsTextMesh"));
		Assert.Equal("100", Hud("ScoreTextMesh"));
		Assert.True(star.GetComponent<AudioSource>().isPlaying);
		Engine.Step(30);
		// After 30 steps the star is partway through shrinking, and 17 steps later it has been
		// destroyed.
		Assert.InRange(star.GetComponent<tk2dSprite>().scale.x, 0.02f, 0.9f);
		Engine.Step(17);
		Assert.False(star);
	}

	[Fact]
	public void CheckpointsKeepTheHighestNumberReached()
	{
		GameObject ball = StartLevel();
		GameObject second = GameObject.Find("Checkpoint2");
		Touch(second, ball);
		Assert.Equal(2, LevelController.highestCheckpointReached);
		Assert.False(second.GetComponent<Collider2D>().enabled);
		Assert.Equal("checkpointClip", Sound);
		Engine.Step(40);
		// The checkpoint's first child has risen to 0.15 after 40 steps.
		Near(0.15f, second.transform.GetChild(0).localPosition.y);
		// Stopping the sound clears what was playing, so a null Sound afterwards shows that the
		// lower checkpoint played nothing and kept 2.
		GameObject.Find("SoundEffects").GetComponent<SoundEffects>().StopSound();
		Touch(GameObject.Find("Checkpoint1"), ball);
		Assert.Equal(2, LevelController.highestCheckpointReached);
		Assert.Null(Sound);
	}

	[Fact]
	public void TheAdSceneLoadsTheNextLevelWhenNoAdIsAvailable()
	{
		// The ad scene reads the static next level, so it is set before the scene loads.
		Flag.nextLevelToLoad = 2;
		Engine.Load("AdLevelWorld1");
		Engine.Step();
		Assert.Equal("Level2", SceneName);
		Engine.Step();
		Assert.Equal("Level 2", Hud("LevelTextMesh"));
		Engine.Load("AdLevelWorld1");
		Flag.nextLevelToLoad = 7;
		GameObject.Find("AdLevel").SendMessage("OnExitClicked");
		Engine.Step();
		Assert.Equal("Level7", SceneName);
	}

	[Fact]
	public void TheCrownRidesTheBall()
	{
		GameObject ball = BareBall(2, 1);
		ball.AddComponent<RedBallController>();
		GameObject crown = Add<Crown>("Crown", 5, 5).gameObject;
		crown.AddComponent<Collider2D>();
		Touch(crown, ball);
		Assert.Same(ball.transform, crown.transform.parent);
		// The crown is parented to the ball at (2, 1) and ends up at world y 0.65, which is 1 plus
		// a local offset of -0.35.
		Assert.Equal("(2.00, 0.65, 0.00)", crown.transform.position.ToString());
		Assert.False(crown.GetComponent<Collider2D>().enabled);
		Assert.True(ball.GetComponent<RedBallController>().hasCrown);
		Assert.Equal("crownClip", Sound);
	}

	[Fact]
	public void FromLevelTwentyOneTheBallStartsWithTheCrown()
	{
		Engine.AddScene("Level21", () => Level.Build(21));
		GameObject ball = StartLevel("Level21");
		Transform crown = GameObject.Find("Crown").transform;
		Assert.Same(ball.transform, crown.parent);
		// The same -0.35 local offset holds when a level from 21 on places the crown on the ball
		// at its start.
		Near(-0.35f, crown.localPosition.y);
		Assert.False(crown.GetComponent<Collider2D>().enabled);
	}
}
