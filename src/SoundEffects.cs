/*
 * Gives other objects one method per sound effect. Each method puts its clip on this object's
 * single AudioSource and starts it, so a new sound always cuts off the one playing. StopSound
 * silences whatever is on the source.
 */
using UnityEngine;

/// <summary>
/// Plays one clip at a time through this object's AudioSource; each sound puts its own clip on it.
/// </summary>
public class SoundEffects : MonoBehaviour {

	public AudioClip buttonClip;
	public AudioClip cannonClip;
	public AudioClip checkpointClip;
	public AudioClip pulleyClip;
	public AudioClip crownClip;
	public AudioClip blockAppearClip;
	public AudioClip starsNeededClip;
	public AudioClip levelDoneClip;
	public AudioClip blockDisappearClip;
	public AudioClip ballPopClip;
	public AudioClip screamClip;
	public AudioClip jumpClip;
	public AudioClip swapFlagsClip;
	public AudioClip waterClip;
	public AudioClip waterFaucetClip;

	public void PlayButton () { Play (buttonClip); }
	public void PlayCannon () { Play (cannonClip); }
	public void PlayCheckpoint () { Play (checkpointClip); }
	public void PlayPulley () { Play (pulleyClip); }
	public void PlayCrown () { Play (crownClip); }
	public void PlayBlockAppear () { Play (blockAppearClip); }
	public void PlayStarsNeeded () { Play (starsNeededClip); }
	public void PlayLevelDone () { Play (levelDoneClip); }
	public void PlayBlockDisappear () { Play (blockDisappearClip); }
	public void PlayBallPop () { Play (ballPopClip); }
	public void PlayScream () { Play (screamClip); }
	public void PlayJump () { Play (jumpClip); }
	public void PlaySwapFlags () { Play (swapFlagsClip); }
	public void PlayWater () { Play (waterClip); }
	public void PlayWaterFaucet () { Play (waterFaucetClip); }

	void Play (AudioClip clip) {
		// The clip is swapped before Play, so the source restarts with the new sound rather than
		// finishing the old one. The component is looked up on every call, so the object must
		// carry an AudioSource.
		GetComponent<AudioSource> ().clip = clip;
		GetComponent<AudioSource> ().Play ();
	}

	/// <summary>
	/// Only stops the source; the last clip stays assigned, and the next Play call replaces it
	/// anyway.
	/// </summary>
	public void StopSound() {
		GetComponent<AudioSource> ().Stop ();
	}
}
