/*
 * Plays the torch clip on this object's AudioSource, or stops whatever that source is playing.
 */
using UnityEngine;

public class SoundEffectsLooped : MonoBehaviour {

	public AudioClip torchClip;

	void Start () {
		
	}

	public void PlayTorch () {
		GetComponent<AudioSource> ().clip = torchClip;
		GetComponent<AudioSource> ().Play ();
	}

	public void StopSound() {
		GetComponent<AudioSource> ().Stop ();
	}
}
