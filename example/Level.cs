// The engine's part for one small level (not the game's own scenes, which are the engine's files):
// builds the scenes the game loads with the scripts wired as they look each other up, and reports
// the ball's contacts as the physics engine would.
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public static class Level
{
	/// <summary>Objects that the ball can touch; each is told once per overlap.</summary>
	static readonly List<GameObject> contactables = new List<GameObject>();
	static readonly HashSet<GameObject> touching = new HashSet<GameObject>();

	/// <summary>The HUD's text meshes under TopMenuBar, as LevelController and Star look them up.</summary>
	public static readonly string[] HudTexts = { "StarsTextMesh", "ScoreTextMesh", "LevelTextMesh" };

	public static void Register()
	{
		Engine.AddScene("Level1", () => Build(1));
		Engine.AddScene("Level2", () => Build(2));
		Engine.AddScene("AdLevelWorld1", () => Make("AdLevel").AddComponent<ShowAdWorld1>());
	}

	public static GameObject Make(string name, float x = 0, float y = 0, string tag = "Untagged", Transform parent = null)
	{
		var go = new GameObject(name) { tag = tag };
		go.transform.position = new Vector2(x, y);
		if (parent != null) go.transform.parent = parent;
		return go;
	}

	/// <summary>A child named name with the component T.</summary>
	public static T Child<T>(this GameObject parent, string name) where T : Component, new()
	{
		return Make(name, parent.transform.position.x, parent.transform.position.y, "Untagged", parent.transform).AddComponent<T>();
	}

	public static void Build(int levelNum)
	{
		contactables.Clear();
		touching.Clear();
		GameObject cam = Make("Main Camera");
		cam.AddComponent<Camera>();
		GameObject buttonCam = Make("tk2dCameraButtons");
		buttonCam.AddComponent<Camera>();
		buttonCam.AddComponent<tk2dCamera>();
		Sounds();
		Make("MusicController").AddComponent<MusicController>().gameObject.AddComponent<AudioSource>();
		GameObject bar = Make("TopMenuBar");
		foreach (string text in HudTexts)
			bar.Child<tk2dTextMesh>(text);
		Make("SwapBasicButton").AddComponent<tk2dUIItem>().gameObject.Child<tk2dSprite>("ButtonGraphic");

		GameObject ball = Make("RedBall", 0, 0.23f, "RedBall");
		ball.AddComponent<RedBallController>();
		ball.AddComponent<Rigidbody2D>();
		ball.AddComponent<Collider2D>();
		ball.AddComponent<tk2dSprite>();
		if (levelNum > 20) Make("Crown").AddComponent<Crown>().gameObject.AddComponent<Collider2D>();
		Make("Ground", 14, -0.5f).AddComponent<BoxCollider2D>().size = new Vector2(32, 1);
		Contactable("Checkpoint1", 0, 0).AddComponent<Checkpoint>().gameObject.Child<tk2dSprite>("CheckpointFlag");
		Contactable("Checkpoint2", 9, 0).AddComponent<Checkpoint>().gameObject.Child<tk2dSprite>("CheckpointFlag");
		Star("Star1", 4, 1.9f);
		Star("Star2", 15, 1.8f);
		Contactable("Spikes", 12, 0, "Spikes");
		Flag flag = Contactable("Flag", 19, 0).AddComponent<Flag>();
		flag.gameObject.Child<tk2dSprite>("FlagCloth");
		flag.starsNeededBubble = Engine.Prefab("StarsNeededBubble");
		flag.starsNeededBubble.AddComponent<tk2dSprite>();
		flag.starsNeededBubble.Child<tk2dTextMesh>("TextMesh");
		flag.starsNeededBubble.Child<tk2dTextMesh>("NeededTextMesh");

		LevelController level = Make("LevelController").AddComponent<LevelController>();
		level.redBall = ball;
		level.cam = cam;
		level.currentLevelNum = levelNum;
		level.smokePop = Engine.Prefab("SmokePop");
		level.smokePop.AddComponent<ParticleSystem>();
		level.leftButton = Button<LeftTouchButton>("LeftTouchButton", -4);
		level.rightButton = Button<RightTouchButton>("RightTouchButton", -2);
		level.downButton = Button<DownTouchButton>("DownTouchButton", 2);
		level.jumpButton = Button<JumpTouchButton>("JumpTouchButton", 4);
		level.leftSwappedButton = Button<LeftTouchButton>("LeftSwappedTouchButton", 2);
		level.rightSwappedButton = Button<RightTouchButton>("RightSwappedTouchButton", 4);
		level.downSwappedButton = Button<DownTouchButton>("DownSwappedTouchButton", -4);
		level.jumpSwappedButton = Button<JumpTouchButton>("JumpSwappedTouchButton", -2);
	}

	/// <summary>The sound objects, with a clip named after each of their clip fields.</summary>
	public static void Sounds()
	{
		foreach (MonoBehaviour sounds in new MonoBehaviour[] { Make("SoundEffects").AddComponent<SoundEffects>(), Make("SoundEffectsStar").AddComponent<SoundEffectsStar>() })
		{
			sounds.gameObject.AddComponent<AudioSource>();
			foreach (var field in sounds.GetType().GetFields().Where(f => f.FieldType == typeof(AudioClip)))
				field.SetValue(sounds, new AudioClip(field.Name));
		}
	}

	static GameObject Contactable(string name, float x, float y, string tag = "Untagged")
	{
		GameObject go = Make(name, x, y, tag);
		go.AddComponent<Collider2D>();
		contactables.Add(go);
		return go;
	}

	static void Star(string name, float x, float y)
	{
		GameObject star = Contactable(name, x, y, "Star");
		star.AddComponent<Star>();
		star.AddComponent<tk2dSprite>();
		star.AddComponent<AudioSource>();
	}

	/// <summary>An on-screen button at the bottom of the button camera's view.</summary>
	static GameObject Button<T>(string name, float x) where T : MonoBehaviour, new()
	{
		GameObject button = Make(name, x, -3);
		button.AddComponent<T>();
		button.AddComponent<tk2dSprite>();
		button.AddComponent<BoxCollider>().size = new Vector3(1.5f, 1.5f, 1);
		button.Child<tk2dSprite>("ButtonGraphic");
		return button;
	}

	/// <summary>Tells each contactable object the ball has just come within half a unit of: one
	/// with a script gets the ball's trigger, one without is a hazard the ball collides with.</summary>
	public static void Contacts(GameObject ball)
	{
		foreach (GameObject other in contactables.Where(o => o && o.GetComponent<Collider2D>().enabled))
		{
			Vector3 d = other.transform.position - ball.transform.position;
			bool near = d.x < 0.5f && d.x > -0.5f && d.y < 0.5f && d.y > -0.5f;
			if (!near) touching.Remove(other);
			else if (touching.Add(other))
			{
				if (other.GetComponent<MonoBehaviour>() != null) other.SendMessage("OnTriggerEnter2D", ball.GetComponent<Collider2D>());
				else ball.SendMessage("OnCollisionEnter2D", new Collision2D(other));
			}
		}
	}
}
