/*
 * Ends a level when the ball touches the flag, and decides which scene comes next. On contact,
 * EndLevel either shows a bubble with the number of stars still missing, or records the win in
 * PlayerPrefs. After a win, it rolls against a percentage fetched in Start to choose between a
 * Kiip reward moment (Android only) and a delayed NextLevel. The Kiip callbacks subscribed in
 * Start schedule NextLevel or NextLevelNoAd once a moment finishes or fails, mute the music while
 * Kiip content is on screen, and record whether a modal or video appeared. winFlag, set by the
 * win, blocks further EndLevel calls and gates the session-failure path.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using DG.Tweening;

public class Flag : MonoBehaviour {


	/// <summary>
	/// Set by NextLevel and NextLevelNoAd to the current level number plus one; being static, it
	/// outlives the scene load it triggers.
	/// </summary>
	public static int nextLevelToLoad;
	public GameObject starsNeededBubble;
	/// <summary>
	/// Set once the level is won; it stops both collision handlers from calling EndLevel again and
	/// lets a failed Kiip session still move on.
	/// </summary>
	private bool winFlag;
	/// <summary>
	/// Cleared while a stars-needed bubble is on screen, so only one bubble exists at a time; the
	/// fade-out's completion sets it back.
	/// </summary>
	private bool okToShowNeeded;
	/// <summary>
	/// Set when a Kiip modal or video is shown; onSaveMomentFinishedEvent then takes NextLevelNoAd
	/// instead of NextLevel.
	/// </summary>
	private bool kiipVideoShown;

	private WWW wwwLink;
	string urlKPerc = "http://configs.example/android/rb2/kperc.html";
	/// <summary>
	/// Percentage of win rolls sent to Kiip, kept as text; fetched text replaces it only when
	/// non-empty, and EndLevel falls back to NextLevel if it does not parse as an integer.
	/// </summary>
	private string kPerc = "50";

	// Use this for initialization
	void Start () {
		winFlag=false;
		okToShowNeeded=true;
		kiipVideoShown=false;

		// load HZIncentivizedAd for Kiip
		Heyzap.HZIncentivizedAd.Fetch();
		
		
		// The Kiip events are reached through the type, so these subscriptions outlive this object
		// unless removed; OnDestroy removes each of the fourteen added here.
		Kiip.sessionFailedToStartEvent += sessionFailedToStartEvent;
		Kiip.sessionStartedEvent += sessionStartedEvent;
		Kiip.onSaveMomentFinishedEvent += onSaveMomentFinishedEvent;
		Kiip.onSaveMomentFailedEvent += onSaveMomentFailedEvent ;
		
		Kiip.onContentEvent += onContentEvent;
		Kiip.onShowNotificationEvent += onShowNotificationEvent;
		Kiip.onClickNotificationEvent += onClickNotificationEvent;
		Kiip.onDismissNotificationEvent += onDismissNotificationEvent;
		Kiip.onShowModalEvent += onShowModalEvent;
		Kiip.onDismissModalEvent += onDismissModalEvent;
		Kiip.onShowPoptartEvent += onShowPoptartEvent;
		Kiip.onDismissPoptartEvent += onDismissPoptartEvent;
		Kiip.onVideoShowEvent += onVideoShowEvent;
		Kiip.onVideoDismissEvent += onVideoDismissEvent;
		
		StartCoroutine("GetKPerc");
		
	}

	/// <summary>
	/// Fetches the percentage once per scene; yielding the request suspends the coroutine until the
	/// download completes. A win before the download ends uses whatever kPerc holds at that moment.
	/// </summary>
	IEnumerator GetKPerc()
	{
		wwwLink = new WWW(urlKPerc);
		
		yield return wwwLink;              // this waits until download is done..
		if (wwwLink!=null && wwwLink.text!=null && wwwLink.text!=string.Empty)
		{
			kPerc = wwwLink.text;

		}
		Debug.Log("KP =" +  kPerc);
	}

	
	void OnDestroy() {
		
		Kiip.sessionFailedToStartEvent -= sessionFailedToStartEvent;
		Kiip.sessionStartedEvent -= sessionStartedEvent;
		Kiip.onSaveMomentFailedEvent -= onSaveMomentFailedEvent ;
		Kiip.onSaveMomentFinishedEvent -= onSaveMomentFinishedEvent;
		Kiip.onContentEvent -= onContentEvent;
		Kiip.onShowNotificationEvent -= onShowNotificationEvent;
		Kiip.onClickNotificationEvent -= onClickNotificationEvent;
		Kiip.onDismissNotificationEvent -= onDismissNotificationEvent;
		Kiip.onShowModalEvent -= onShowModalEvent;
		Kiip.onDismissModalEvent -= onDismissModalEvent;
		Kiip.onShowPoptartEvent -= onShowPoptartEvent;
		Kiip.onDismissPoptartEvent -= onDismissPoptartEvent;
		Kiip.onVideoShowEvent -= onVideoShowEvent;
		Kiip.onVideoDismissEvent -= onVideoDismissEvent;
	}
	
	void sessionFailedToStartEvent(string param)
	{
		Debug.Log("sessionFailedToStartEvent: " + param);
		
		// Each Kiip outcome (failed session, failed moment, finished moment) must schedule a scene
		// change, otherwise the player stays stuck on a completed level; a session that fails
		// while the level is still being played changes nothing.
		if (winFlag)
			Invoke("NextLevel", 2f);
		
	}
	
	void sessionStartedEvent() {
		Debug.Log("sessionStartedEvent");
	}
	
	/// <summary>
	/// A finished moment changes the scene after 2 seconds, skipping the ad scene when a modal or
	/// video has already played.
	/// </summary>
	void onSaveMomentFinishedEvent() {
		Debug.Log("onSaveMomentFinishedEvent");
		
		if (kiipVideoShown)
		{
			Invoke("NextLevelNoAd", 2f);
		}
		else
		{
			Invoke("NextLevel", 2f);
		}
		
	}
	
	void onSaveMomentFailedEvent(string param)
	{
		Debug.Log("onSaveMomentFailedEvent: " + param);
		
		Invoke("NextLevel", 2f);
		
	}
	
	void onContentEvent(Kiip.Content content) {
		Debug.Log("onContentEvent: " + content);
		}
		
		void onShowNotificationEvent() {
			Debug.Log("onShowNotificationEvent");
		}
		void onClickNotificationEvent() {
			Debug.Log("onClickNotificationEvent");
		}
		void onDismissNotificationEvent() {
			Debug.Log("onDismissNotificationEvent");
		}
		/// <summary>
		/// Show handlers drop the music volume to 0 and dismiss handlers restore 0.5, the level
		/// LevelController.Start sets; the MusicController object is looked up on every call.
		/// </summary>
		void onShowModalEvent() {
			GameObject.Find ("MusicController").GetComponent<MusicController>().GetComponent<AudioSource>().volume = 0;

			kiipVideoShown = true;

			Debug.Log("onShowModalEvent");
		}
		void onDismissModalEvent() {
			GameObject.Find ("MusicController").GetComponent<MusicController>().GetComponent<AudioSource>().volume = 0.5f;

			Debug.Log("onDismissModalEvent");
		}
		void onShowPoptartEvent() {
			GameObject.Find ("MusicController").GetComponent<MusicController>().GetComponent<AudioSource>().volume = 0;

			Debug.Log("onShowPoptartEvent");
		}
		void onDismissPoptartEvent() {
			GameObject.Find ("MusicController").GetComponent<MusicController>().GetComponent<AudioSource>().volume = 0.5f;
			Debug.Log("onDismissPoptartEvent");
		}
		void onVideoShowEvent() {
			GameObject.Find ("MusicController").GetComponent<MusicController>().GetComponent<AudioSource>().volume = 0;

			kiipVideoShown = true;

			Debug.Log("onVideoShowEvent");
		}
		void onVideoDismissEvent() {
			GameObject.Find ("MusicController").GetComponent<MusicController>().GetComponent<AudioSource>().volume = 0.5f;

			Debug.Log("onVideoDismissEvent");
		}
	
	
	//ONLY RUNS ONE TIME - NOT FOR WIN
	void OnTriggerEnter2D (Collider2D other) {
		if (other.tag == "RedBall" && !winFlag) {
			EndLevel();		
		}
	}	
	
	void OnCollisionEnter2D(Collision2D coll)
	{
		if (coll.gameObject.tag == "RedBall" && !winFlag) {
			EndLevel();		
		}
	}	

	/// <summary>
	/// Runs on each ball contact until the win. With fewer stars collected than the level holds, it
	/// shows the shortfall: for example, 5 needed and 3 collected shows 2. Otherwise it records the
	/// win and picks the next step.
	/// </summary>
	void EndLevel()
	{
		if (LevelController.starsDestroyed.Count < GameObject.Find ("LevelController").GetComponent<LevelController>().numStarsNeeded){
			if (okToShowNeeded)
			{
				okToShowNeeded=false;
				GameObject.Find ("SoundEffects").GetComponent<SoundEffects> ().PlayStarsNeeded ();
				GameObject starsNeededBubbleInst = (GameObject)Instantiate(starsNeededBubble);	
				starsNeededBubbleInst.transform.position=new Vector2(transform.position.x+0.2f,transform.position.y+0.8f);
				// Fades the bubble sprite and both text meshes from alpha 0 to 1 over 1 second;
				// the second tween fades them out after a 5-second delay, then frees the flag for
				// another bubble and destroys this one.
				DOTween.To(x => {starsNeededBubbleInst.GetComponent<tk2dSprite>().color = new Color(1,1,1,x);  starsNeededBubbleInst.transform.Find("TextMesh").gameObject.GetComponent<tk2dTextMesh>().color = new Color(0,0,0,x); starsNeededBubbleInst.transform.Find("NeededTextMesh").gameObject.GetComponent<tk2dTextMesh>().color = new Color(0,0,0,x);}, 0, 1, 1);

				starsNeededBubbleInst.transform.Find("NeededTextMesh").gameObject.GetComponent<tk2dTextMesh>().text = (GameObject.Find ("LevelController").GetComponent<LevelController>().numStarsNeeded - LevelController.starsDestroyed.Count).ToString();
				DOTween.To(x => {starsNeededBubbleInst.GetComponent<tk2dSprite>().color = new Color(1,1,1,x);  starsNeededBubbleInst.transform.Find("TextMesh").gameObject.GetComponent<tk2dTextMesh>().color = new Color(0,0,0,x); starsNeededBubbleInst.transform.Find("NeededTextMesh").gameObject.GetComponent<tk2dTextMesh>().color = new Color(0,0,0,x);}, 1, 0, 1).SetDelay (5).OnComplete(() => {okToShowNeeded=true; Destroy (starsNeededBubbleInst);});
			}
		}
		else
		{
			// Moves the flag's first child to local y 0.3 over 1 second.
			transform.GetChild (0).DOLocalMoveY(0.3f, 1f, false);
			GameObject.Find ("SoundEffects").GetComponent<SoundEffects> ().PlayLevelDone ();
			winFlag=true;
			// Disabling the collider, together with winFlag, keeps further contacts from running
			// the win twice.
			gameObject.GetComponent<Collider2D>().enabled=false;
			GameObject.Find ("LevelController").GetComponent<LevelController>().levelCompleted=true;
			LevelController.highestCheckpointReached=1;
			// Per-level keys are the prefix plus the level number, for example leveldone7 and
			// levelscore7; NumLevelsDone reads the leveldone keys back after this save.
			PlayerPrefs.SetInt("leveldone"+GameObject.Find ("LevelController").GetComponent<LevelController>().currentLevelNum, 1);
			PlayerPrefs.SetInt("score", LevelController.score);
			PlayerPrefs.SetInt("levelscore"+GameObject.Find ("LevelController").GetComponent<LevelController>().currentLevelNum, LevelController.score);
			PlayerPrefs.Save();

			// calculate num of levels done		
			int newNumLevelsDone=NumLevelsDone();
			
			// Integer Random.Range excludes its upper bound, so the roll runs 1 to 99; with kPerc
			// 50, rolls 1 to 50 go to Kiip on Android.
			int baseProb=Random.Range (1, 100);
			
			int kPercInt;
			if(int.TryParse(kPerc, out kPercInt))
			{
				if (GameObject.Find ("LevelController").GetComponent<LevelController>().currentLevelNum==25)
				{	
					// if Android then use kiip, on kPerc percent of the rolls
					if (Application.platform==RuntimePlatform.Android && baseProb<=kPercInt)
					{
						// The winning moment is saved only when all 25 levels are done; finishing
						// level 25 with earlier levels still open saves level25 instead.
						if (newNumLevelsDone==25)
						{
							Kiip.saveMoment("winning");
						}
						else
						{
							Kiip.saveMoment("level"+GameObject.Find ("LevelController").GetComponent<LevelController>().currentLevelNum);
						}
					}
					else
					{
						// Off Android, or when the roll misses, finishing level 25 goes straight
						// back to the menu with no delay.
						UnityEngine.SceneManagement.SceneManager.LoadScene("Main");
					}
				}
				else
				{
					// A Kiip moment leaves the scene change to its finished or failed callback.
					if (Application.platform==RuntimePlatform.Android && baseProb<=kPercInt)
					{
						Kiip.saveMoment("level"+GameObject.Find ("LevelController").GetComponent<LevelController>().currentLevelNum);
					}
					else
					{
						Invoke("NextLevel", 2f);
					}
				}
			}
			else
			{
				// A percentage that is not an integer skips Kiip entirely.
				Invoke("NextLevel", 2f);
			}
		}
	}

	// count the completed levels
	int NumLevelsDone()
	{
		// Counts levels 1 to 25 whose leveldone key is 1 (unfinished levels default to 0), stores
		// the count under numlevelsdone and returns it.
		int numLevelsDone=0;
		for (int i=1;i<=25;i++)
		{
			if (PlayerPrefs.GetInt("leveldone"+i, 0)==1)
				numLevelsDone=numLevelsDone+1;
		}
		
		PlayerPrefs.SetInt("numlevelsdone", numLevelsDone);		
		PlayerPrefs.Save ();
		
		Debug.Log ("numdone =" + numLevelsDone);
		return numLevelsDone;
	}
	
	
	/// <summary>
	/// Clearing the static checkpoint and star list makes LevelController.Start in the next scene
	/// begin fresh instead of removing stars by name.
	/// </summary>
	void NextLevel()
	{
		LevelController.highestCheckpointReached=1;
		LevelController.starsDestroyed=null;
		nextLevelToLoad=GameObject.Find ("LevelController").GetComponent<LevelController>().currentLevelNum+1;

		// load ad after...
		int[] levelAdsNeeded={100, 100, 100, 100, 100,100, 100, 100, 100,100,
							 100,100, 100, 100, 100,100, 100, 100, 100,100,
							 100, 100, 100, 100, 100};
		
		// Entries are ad chances in percent, indexed by the completed level. adDisplayFlag runs 0
		// to 99, so each entry of 100 always passes: completing levels 1 to 24 loads the ad scene,
		// while level 25 falls outside the array and reaches Main.
		int levelComplete=nextLevelToLoad-1;
		
		int adDisplayFlag;
		adDisplayFlag=Random.Range (0, 100);
		

		
		if (levelComplete<levelAdsNeeded.Length && adDisplayFlag<levelAdsNeeded[levelComplete]) 
		{
			
			UnityEngine.SceneManagement.SceneManager.LoadScene("AdLevelWorld1");

			
		}
		else
		{
			// Reached only when the ad check fails; a value of 26 or more means the last level is
			// done.
			if (nextLevelToLoad<26)
				UnityEngine.SceneManagement.SceneManager.LoadScene ("Level"+nextLevelToLoad);
			else
				UnityEngine.SceneManagement.SceneManager.LoadScene ("Main");
			
		}
		

	}

	/// <summary>
	/// Makes the same resets as NextLevel, but loads the next level directly, going to Main after
	/// level 25.
	/// </summary>
	void NextLevelNoAd()
	{
		LevelController.highestCheckpointReached=1;
		LevelController.starsDestroyed=null;
		if (GameObject.Find ("LevelController").GetComponent<LevelController>().currentLevelNum==25)
			UnityEngine.SceneManagement.SceneManager.LoadScene("Main");		
		else
		{
			nextLevelToLoad=GameObject.Find ("LevelController").GetComponent<LevelController>().currentLevelNum+1;
			UnityEngine.SceneManagement.SceneManager.LoadScene ("Level"+nextLevelToLoad);
		}
		
	}
}
