/*
 * Sets up each level scene and handles ball death. Start counts the stars, removes those listed in
 * the static starsDestroyed, fills the top bar, places the ball at the saved checkpoint and shows
 * one of two button layouts chosen by the swapped preference. Update reacts once to the redBallDie
 * or redBallDieScream flags by reloading the scene. Because the statics survive the reload, the
 * player restarts at the checkpoint with collected stars gone. LateUpdate keeps the camera on the
 * ball until it pops.
 */
using UnityEngine;
using System.Collections.Generic;

public class LevelController : MonoBehaviour {

	/// <summary>
	/// Static, so it survives the reload after a death; Flag resets it to 1 on a win.
	/// </summary>
	public static int highestCheckpointReached;
	public static int score;
	public bool levelCompleted;
	public bool redBallDie;
	public bool redBallDieScream;
	[HideInInspector]
	public int numStarsNeeded;
	public GameObject redBall;
	public GameObject cam;
	public int currentLevelNum;
	public GameObject smokePop;



	private Vector3 camPos;
	private bool died;

	/// <summary>
	/// Names of collected stars; null marks a new level, and Flag sets it back to null before
	/// loading the next one.
	/// </summary>
	public static List<string> starsDestroyed=null;
	

	public GameObject leftButton;
	public GameObject rightButton;
	public GameObject jumpButton;
	public GameObject downButton;

	public GameObject leftSwappedButton;
	public GameObject rightSwappedButton;
	public GameObject jumpSwappedButton;
	public GameObject downSwappedButton;


	// Use this for initialization
	void Start () {

		levelCompleted=false;
		redBallDie=false;
		redBallDieScream=false;
		died=false;

		camPos=new Vector3(0,0,-10);

		// Counted before the collected stars are destroyed, which Destroy defers to the end of the
		// frame, so this is the level's full total.
		numStarsNeeded = GameObject.FindGameObjectsWithTag ("Star").Length;

		if (starsDestroyed==null)
			starsDestroyed = new List<string>();
		else
		{
			foreach(string s in starsDestroyed)
			{
				Destroy (GameObject.Find(s));
			}
		}

		GameObject.Find("TopMenuBar").transform.Find("StarsTextMesh").gameObject.GetComponent<tk2dTextMesh>().text = starsDestroyed.Count.ToString() + "/" + numStarsNeeded.ToString();
		GameObject.Find("TopMenuBar").transform.Find("ScoreTextMesh").gameObject.GetComponent<tk2dTextMesh>().text = score.ToString();
		GameObject.Find("TopMenuBar").transform.Find("LevelTextMesh").gameObject.GetComponent<tk2dTextMesh>().text = "Level " + currentLevelNum;



		// For example, highestCheckpointReached 2 finds Checkpoint2 and puts the ball 0.5 above
		// it; with no such object, the ball keeps its scene position.
		GameObject checkP = GameObject.Find ("Checkpoint"+highestCheckpointReached);
		
		if (checkP!=null)
		{
			redBall.transform.position=new Vector2(checkP.transform.position.x, checkP.transform.position.y+0.5f);
		}


		if (GameObject.Find ("MusicController"))
			GameObject.Find ("MusicController").GetComponent<MusicController>().GetComponent<AudioSource>().volume = 0.5f;

		// A swapped value of 0, the default, keeps the basic buttons and hides the swapped set; 1
		// does the reverse.
		if (PlayerPrefs.GetInt("swapped", 0)==0)
		{
			GameObject.Find("SwapBasicButton").transform.Find ("ButtonGraphic").GetComponent<tk2dSprite>().SetSprite ("swapbutton2");
			leftSwappedButton.SetActive(false);
			rightSwappedButton.SetActive(false);
			jumpSwappedButton.SetActive(false);
			downSwappedButton.SetActive(false);
		}
		else
		{
			GameObject.Find("SwapBasicButton").transform.Find ("ButtonGraphic").GetComponent<tk2dSprite>().SetSprite ("swapbutton1");
			leftButton.SetActive(false);
			rightButton.SetActive(false);
			jumpButton.SetActive(false);
			downButton.SetActive(false);
		}
	}


	void Update()
	{
		// died latches so the death plays once while the flag stays set until the reload. A pop
		// destroys the ball and reloads after 1.5 seconds; a scream only changes the sprite and
		// waits 2.5.
		if (redBallDie && !died)
		{
			GameObject.Find ("SoundEffects").GetComponent<SoundEffects> ().PlayBallPop ();

			GameObject obj = (GameObject)Instantiate(smokePop);
			obj.transform.position=GameObject.FindWithTag ("RedBall").transform.position;

			Destroy (GameObject.FindWithTag ("RedBall"));


			Invoke("ReloadLevel", 1.5f);
			died=true;
		}
		else if (redBallDieScream  && !died)
		{
			GameObject.Find ("SoundEffects").GetComponent<SoundEffects> ().PlayScream ();
			GameObject.FindWithTag ("RedBall").GetComponent<tk2dSprite>().SetSprite ("playerballscream");
			Invoke("ReloadLevel", 2.5f);
			died=true;
		}
	}

	void LateUpdate()
	{
		// Stops following once redBallDie is set, since a popped ball is destroyed; z stays at
		// -10.
		if (!redBallDie)
		{
			camPos.x=redBall.transform.position.x;
			camPos.y=redBall.transform.position.y;

			cam.transform.position=camPos;
		}
	}

	void ReloadLevel()
	{
		UnityEngine.SceneManagement.SceneManager.LoadScene(UnityEngine.SceneManagement.SceneManager.GetActiveScene().name);
	}

	void OnRestart()
	{
		UnityEngine.SceneManagement.SceneManager.LoadScene(UnityEngine.SceneManagement.SceneManager.GetActiveScene().name);
	}

	void OnMenu()
	{
		UnityEngine.SceneManagement.SceneManager.LoadScene("Main");
	}

	/// <summary>
	/// Flips the stored swapped value, swaps the active button set and the sprite, and saves at
	/// once so the choice carries into later levels.
	/// </summary>
	void OnSwap(tk2dUIItem b)
	{
		if (PlayerPrefs.GetInt("swapped", 0)==1)
		{
			PlayerPrefs.SetInt("swapped", 0);
			b.transform.Find ("ButtonGraphic").GetComponent<tk2dSprite>().SetSprite ("swapbutton2");
			leftSwappedButton.SetActive(false);
			rightSwappedButton.SetActive(false);
			jumpSwappedButton.SetActive(false);
			downSwappedButton.SetActive(false);
			leftButton.SetActive(true);
			rightButton.SetActive(true);
			jumpButton.SetActive(true);
			downButton.SetActive(true);
		}
		else
		{
			PlayerPrefs.SetInt("swapped", 1);
			b.transform.Find ("ButtonGraphic").GetComponent<tk2dSprite>().SetSprite ("swapbutton1");
			leftSwappedButton.SetActive(true);
			rightSwappedButton.SetActive(true);
			jumpSwappedButton.SetActive(true);
			downSwappedButton.SetActive(true);
			leftButton.SetActive(false);
			rightButton.SetActive(false);
			jumpButton.SetActive(false);
			downButton.SetActive(false);
		}
		
		PlayerPrefs.Save ();
		
	}
}
