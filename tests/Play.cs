/*
 * Base for every scene test: its constructor clears the engine, resets the static game state and
 * registers the level scenes, so no test sees what an earlier one left behind. The helpers build
 * named, tagged objects at a position, send contact messages straight to a receiver, and read the
 * sound, HUD and scene state for assertions.
 */
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>Each test starts from an empty engine, fresh game statics and the example's scenes.</summary>
public abstract class Play
{
	/// <summary>
	/// xUnit builds a new instance for each test, so this constructor runs before every test.
	/// </summary>
	protected Play()
	{
		Engine.Reset();
		LevelController.highestCheckpointReached = 0;
		LevelController.score = 0;
		LevelController.starsDestroyed = null;
		Flag.nextLevelToLoad = 0;
		Level.Register();
	}

	/// <summary>Loads the example's Level1 and runs its Start.</summary>
	protected static GameObject StartLevel(string scene = "Level1")
	{
		Engine.Load(scene);
		Engine.Step();
		// Ball relies on the scene having an object tagged RedBall.
		return Ball;
	}

	protected static GameObject Ball { get { return GameObject.FindWithTag("RedBall"); } }
	protected static RedBallController BallControl { get { return Ball.GetComponent<RedBallController>(); } }
	protected static LevelController LevelControl { get { return GameObject.Find("LevelController").GetComponent<LevelController>(); } }
	protected static string SceneName { get { return UnityEngine.SceneManagement.SceneManager.GetActiveScene().name; } }

	/// <summary>The clip SoundEffects is playing, or null.</summary>
	protected static string Sound
	{
		// Both a stopped and a never-started source read as null.
		get
		{
			AudioSource source = GameObject.Find("SoundEffects").GetComponent<AudioSource>();
			return source.isPlaying ? source.clip.name : null;
		}
	}

	/// <summary>
	/// Reads the tk2dTextMesh text of the named child of TopMenuBar.
	/// </summary>
	protected static string Hud(string text) { return GameObject.Find("TopMenuBar").transform.Find(text).GetComponent<tk2dTextMesh>().text; }

	protected static GameObject Make(string name, float x = 0, float y = 0, string tag = "Untagged") { return Level.Make(name, x, y, tag); }

	/// <summary>A scene of one ball with the sound objects, for the scripts that need no level.</summary>
	protected static GameObject BareBall(float x = 0, float y = 0)
	{
		Level.Sounds();
		GameObject ball = Make("RedBall", x, y, "RedBall");
		ball.AddComponent<Collider2D>();
		ball.AddComponent<Rigidbody2D>();
		return ball;
	}

	/// <summary>
	/// Calls the receiver's handler directly with a Collision2D built from other, with no physics
	/// involved.
	/// </summary>
	protected static void Collide(GameObject receiver, GameObject other, string message = "OnCollisionEnter2D") { receiver.SendMessage(message, new Collision2D(other)); }

	/// <summary>
	/// Passes other's Collider2D, so other needs one for the handler to receive a collider.
	/// </summary>
	protected static void Touch(GameObject receiver, GameObject other, string message = "OnTriggerEnter2D") { receiver.SendMessage(message, other.GetComponent<Collider2D>()); }

	protected static T Add<T>(string name, float x = 0, float y = 0, string tag = "Untagged") where T : Component, new()
	{
		return Make(name, x, y, tag).AddComponent<T>();
	}

	/// <summary>
	/// A margin of 0.011 lets values written to two decimals match the small drift of per-step
	/// movement.
	/// </summary>
	protected static void Near(float expected, float actual) { Assert.InRange(actual, expected - 0.011f, expected + 0.011f); }
}
