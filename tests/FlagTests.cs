/*
 * Finishes levels at the flag and checks what follows: the missing-stars bubble, saved progress,
 * the ad scene and the next scene. The Android theory runs Kiip and its download against a local
 * TCP server reached through HttpClient's default proxy, and reads the game's log from a
 * redirected console. Each change to global state is undone in a finally block so that later tests
 * see the usual console and proxy.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Net.Http;
using System.Net.Sockets;
using System.Reflection;
using System.Threading;
using System.Threading.Tasks;
using UnityEngine;
using Xunit;

/// <summary>Job 10: finishing a level at the flag.</summary>
public class FlagTests : Play
{
	static GameObject StartWithAllStars(string scene = "Level1")
	{
		// The list is set before StartLevel, so the level starts with both stars already counted
		// as collected.
		LevelController.starsDestroyed = new List<string> { "Star1", "Star2" };
		return StartLevel(scene);
	}

	[Fact]
	public void TooFewStarsShowsTheMissingCountThenFades()
	{
		GameObject ball = StartLevel();
		// One of two stars taken leaves one missing, which the bubble must show as "1".
		LevelController.starsDestroyed.Add("Star1");
		Touch(GameObject.Find("Flag"), ball);
		Assert.Equal("starsNeededClip", Sound);
		((Action<string>)typeof(Kiip).GetField("sessionFailedToStartEvent", BindingFlags.NonPublic | BindingFlags.Static).GetValue(null))("no network");
		// The line before raises Kiip's private sessionFailedToStartEvent by reflection with a
		// reason string. Then 51 steps let the bubble appear above the flag.
		Engine.Step(51);
		GameObject bubble = GameObject.Find("StarsNeededBubble(Clone)");
		Assert.Equal("(19.20, 0.80, 0.00)", bubble.transform.position.ToString());
		Assert.Equal("1", bubble.transform.Find("NeededTextMesh").GetComponent<tk2dTextMesh>().text);
		Assert.Equal(1, bubble.GetComponent<tk2dSprite>().color.a);
		// After 250 more steps the bubble has been destroyed, and the level was neither completed
		// nor left.
		Engine.Step(250);
		Assert.False(bubble);
		Assert.Equal("Level1", SceneName);
		Assert.False(LevelControl.levelCompleted);
	}

	[Fact]
	public void AllStarsSavesProgressThenGoesThroughTheAdSceneToTheNextLevel()
	{
		// Setting the score before the start lets the saved score and level score be checked as
		// 200.
		LevelController.score = 200;
		GameObject ball = StartWithAllStars();
		GameObject flag = GameObject.Find("Flag");
		Touch(flag, ball);
		Assert.True(LevelControl.levelCompleted);
		Assert.False(flag.GetComponent<Collider2D>().enabled);
		Assert.Equal("levelDoneClip", Sound);
		Assert.Equal(1, LevelController.highestCheckpointReached);
		Assert.Equal(1, PlayerPrefs.GetInt("leveldone1", 0));
		Assert.Equal(200, PlayerPrefs.GetInt("score", 0));
		Assert.Equal(200, PlayerPrefs.GetInt("levelscore1", 0));
		Assert.Equal(1, PlayerPrefs.GetInt("numlevelsdone", 0));
		// The scene changes on step 100 exactly: still Level1 after 99, the ad scene on the 100th.
		// The next step moves on to Level2, and by then the star list has been cleared.
		Engine.Step(99);
		Assert.Equal("Level1", SceneName);
		Engine.Step();
		Assert.Equal("AdLevelWorld1", SceneName);
		Assert.Null(LevelController.starsDestroyed);
		Engine.Step();
		Assert.Equal("Level2", SceneName);
	}

	[Fact]
	public void LevelTwentyFiveGoesStraightToTheMenuOffAndroid()
	{
		// Adds a Level25 scene built by Level.Build(25) to the harness, so that the last level can
		// be loaded.
		Engine.AddScene("Level25", () => Level.Build(25));
		GameObject ball = StartWithAllStars("Level25");
		Touch(GameObject.Find("Flag"), ball);
		Engine.Step();
		Assert.Equal("Main", SceneName);
	}

	[Theory]
	[InlineData("100", 1, "level1")]
	[InlineData("100", 25, "winning")]
	[InlineData("not a number", 1, null)]
	public void OnAndroidTheKiipMomentLeadsOnUnlessTheDownloadedShareIsNoNumber(string download, int levelNum, string moment)
	{
		var moments = new List<string>();
		// Keeps only the last word of each failure reason, taken as the moment name; no failure
		// leaves the list empty.
		Action<string> failed = reason => moments.Add(reason.Substring(reason.LastIndexOf(' ') + 1));
		Kiip.onSaveMomentFailedEvent += failed;
		TextWriter output = Console.Out;
		IWebProxy proxy = HttpClient.DefaultProxy;
		// Port 0 lets the system choose a free port; the proxy address is then built from the port
		// actually bound.
		var server = new TcpListener(IPAddress.Loopback, 0);
		server.Start();
		Task.Run(() => Answer(server, download));
		HttpClient.DefaultProxy = new WebProxy("http://127.0.0.1:" + ((IPEndPoint)server.LocalEndpoint).Port);
		var log = new StringWriter();
		Console.SetOut(log);
		try
		{
			// Levels 1 to 24 are marked done only in the level 25 case and cleared otherwise.
			for (int i = 1; i < 25; i++) PlayerPrefs.SetInt("leveldone" + i, levelNum == 25 ? 1 : 0);
			Engine.AddScene("Level25", () => Level.Build(25));
			GameObject ball = StartWithAllStars("Level" + levelNum);
			// Steps and sleeps 10 ms up to 500 times, about five seconds, until the downloaded
			// value has been logged.
			for (int i = 0; i < 500 && !log.ToString().Contains("KP ="); i++)
			{
				Engine.Step();
				Thread.Sleep(10);
			}
			Assert.True(log.ToString().Contains("KP =" + download), log.ToString());
			Application.platform = RuntimePlatform.Android;
			Touch(GameObject.Find("Flag"), ball);
			// A downloaded value that is no number must lead to no moment at all.
			Assert.Equal(moment == null ? new string[0] : new[] { moment }, moments);
			Engine.Step(100);
			Assert.Equal(levelNum == 25 ? "Main" : "AdLevelWorld1", SceneName);
		}
		finally
		{
			Kiip.onSaveMomentFailedEvent -= failed;
			Console.SetOut(output);
			HttpClient.DefaultProxy = proxy;
			server.Stop();
		}
	}

	/// <summary>Answers each proxied GET with the body given until the server stops.</summary>
	static void Answer(TcpListener server, string body)
	{
		try
		{
			while (true)
				using (TcpClient client = server.AcceptTcpClient())
				using (NetworkStream stream = client.GetStream())
				{
					var reader = new StreamReader(stream);
					while (reader.ReadLine() != "") { }
					byte[] answer = System.Text.Encoding.ASCII.GetBytes("HTTP/1.1 200 OK\r\nContent-Length: " + body.Length + "\r\nConnection: close\r\n\r\n" + body);
					stream.Write(answer, 0, answer.Length);
				}
		}
		catch (SocketException) { }
	}
}
