/*
 * On scene start, shows a rewarded ad if one is ready and otherwise loads the next level at once;
 * either way the level name is "Level" plus Flag.nextLevelToLoad.
 */
using UnityEngine;

public class ShowAdWorld1 : MonoBehaviour {

	static Heyzap.HZIncentivizedAd.AdDisplayListener bd;

	void Start () {
		// Completion loads the next level; ad audio events mute the music, then restore it to 0.5
		// volume.
		Heyzap.HZIncentivizedAd.AdDisplayListener listener = delegate(string adState, string adTag) {

			if (adState.Equals("incentivized_result_complete")){
				Application.LoadLevel ("Level" + Flag.nextLevelToLoad);
			}

			if (adState.Equals("audio_starting")){
				GameObject.Find("MusicController").GetComponent<MusicController>().GetComponent<AudioSource>().volume = 0;
			}

			if (adState.Equals("audio_finished")){
				GameObject.Find("MusicController").GetComponent<MusicController>().GetComponent<AudioSource>().volume = 0.5f;
			}

		};
		Heyzap.HZInterstitialAd.Fetch();
		Heyzap.HZIncentivizedAd.SetDisplayListener(listener);

		if (Heyzap.HZIncentivizedAd.IsAvailable()) {
			Heyzap.HZIncentivizedAd.Show();

		} else {
		Application.LoadLevel ("Level" + Flag.nextLevelToLoad);
		}

	}

	void OnExitClicked(){
		Application.LoadLevel ("Level" + Flag.nextLevelToLoad);
	}


}
