// The start: plays Level1 of the small level in Level.cs on the stand-in engine, doing the
// engine's part (held keys, gravity and the ground, contacts), and prints each step.
using System;
using UnityEngine;

static class Program
{
	const float Gravity = 9.81f;
	/// <summary>
	/// Matches the ball's start height in Level.Build and serves as the ground's top.
	/// </summary>
	const float BallRestY = 0.23f;

	static void Main()
	{
		Level.Register();
		Engine.Load("Level1");
		Input.keys.Add(KeyCode.RightArrow);
		bool died = false;
		string last = "";
		// Time.time is frame × 0.02, so this allows at most 3000 frames.
		while (Time.time < 60)
		{
			GameObject ball = GameObject.FindWithTag("RedBall");
			if (ball == null) died = true;
			else
			{
				float x = ball.transform.position.x;
				// The up key is held only in narrow x windows; the second one counts only after
				// the ball has once gone missing.
				bool jump = (x > 1.5f && x < 1.7f) || (died && x > 10.4f && x < 10.6f);
				if (jump) Input.keys.Add(KeyCode.UpArrow); else Input.keys.Remove(KeyCode.UpArrow);
				ball.GetComponent<Rigidbody2D>().velocity.y -= Gravity * Time.fixedDeltaTime;
			}
			Engine.Step();
			ball = GameObject.FindWithTag("RedBall");
			if (ball != null)
			{
				Vector3 pos = ball.transform.position;
				Rigidbody2D body = ball.GetComponent<Rigidbody2D>();
				// The ball is pinned to the ground only while falling or still, so a jump's upward
				// velocity survives.
				if (pos.y < BallRestY && body.velocity.y <= 0)
				{
					ball.transform.position = new Vector2(pos.x, BallRestY);
					body.velocity.y = 0;
				}
				Level.Contacts(ball);
			}
			string status = Status();
			// A line is printed only when the status text changes, not every frame.
			if (status != last) Console.WriteLine("{0,5:F2}s {1}  ball {2} vel {3}", Time.time, status, ball == null ? "gone" : ball.transform.position.ToString(), ball == null ? "-" : ball.GetComponent<Rigidbody2D>().velocity.ToString());
			last = status;
			if (status.Contains("Level 2")) return;
		}
		Console.WriteLine("the run did not reach Level 2");
		Environment.Exit(1);
	}

	/// <summary>The active scene, the HUD's three texts and the clip SoundEffects plays.</summary>
	static string Status()
	{
		string hud = "";
		GameObject bar = GameObject.Find("TopMenuBar");
		if (bar != null)
			foreach (string text in Level.HudTexts)
				hud += bar.transform.Find(text).GetComponent<tk2dTextMesh>().text.PadRight(8);
		GameObject sounds = GameObject.Find("SoundEffects");
		AudioSource source = sounds == null ? null : sounds.GetComponent<AudioSource>();
		// A clip name appears only while SoundEffects' source is playing.
		string clip = source != null && source.isPlaying ? source.clip.name : "-";
		return string.Format("{0,-14}{1,-24}sound {2,-16}", UnityEngine.SceneManagement.SceneManager.GetActiveScene().name, hud, clip);
	}
}
