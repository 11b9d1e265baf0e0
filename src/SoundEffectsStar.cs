using UnityEngine;

/// <summary>
/// Plays the star-collect clip through this object's AudioSource.
/// </summary>
public class SoundEffectsStar : MonoBehaviour {

	public AudioClip starCollectClip;

	public void PlayStarCollect () {
		GetComponent<AudioSource> ().clip = starCollectClip;
		GetComponent<AudioSource> ().Play ();
	}
}
