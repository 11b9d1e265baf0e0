/*
 * Slides the door open when the three switches read 0, 3 and 1, and back when any reading changes.
 */
using UnityEngine;
using DG.Tweening;

public class SlidingDoor : MonoBehaviour {

	private bool unlocked;

	void Start () {
		unlocked = false;
	}

	void Update () {
		// The unlocked flag makes each tween and sound start once per transition instead of every
		// frame; open moves local x to -4.48, closed to -5.08, each over 0.5 s.
		if (GameObject.Find ("Switch1").GetComponent<DoorLockSwitch> ().currentSwitch == 0 && 
			GameObject.Find ("Switch2").GetComponent<DoorLockSwitch> ().currentSwitch == 3 && 
			GameObject.Find ("Switch3").GetComponent<DoorLockSwitch> ().currentSwitch == 1 && unlocked == false) {
			transform.DOLocalMoveX (-448 / 100f, 0.5f);
			GameObject.Find ("SoundEffectsStar").GetComponent<SoundEffectsStar> ().PlayStarCollect ();
			unlocked = true;
		} else if (GameObject.Find ("Switch1").GetComponent<DoorLockSwitch> ().currentSwitch != 0 ||
				   GameObject.Find ("Switch2").GetComponent<DoorLockSwitch> ().currentSwitch != 3 ||
				   GameObject.Find ("Switch3").GetComponent<DoorLockSwitch> ().currentSwitch != 1) {
			if (unlocked == true) {
				transform.DOLocalMoveX (-508 / 100f, 0.5f);
				unlocked = false;
			}
				
		}

		
	}
}
