/*
 * Swaps FlagFake and Checkpoint1 between x 0.18 and -2.26 as the ball crosses this object's x
 * position, with a one-second elastic tween and a sound.
 */
using UnityEngine;
using DG.Tweening;

public class Switcheroo : MonoBehaviour {

	private bool switched;

	void Start () {
		switched = false;
	}

	void Update () {
		// switched records which side the ball is on, so the swap fires once per crossing; a ball
		// starting on the right swaps on the first frame.
		if (GameObject.FindWithTag ("RedBall").transform.position.x <= transform.position.x) {
			if (switched == true) {
				switched = false;
				GameObject.Find ("FlagFake").transform.DOMoveX (0.18f, 1f).SetEase (Ease.OutElastic);
				GameObject.Find ("Checkpoint1").transform.DOMoveX(-2.26f, 1f).SetEase(Ease.OutElastic);
				GameObject.Find ("SoundEffects").GetComponent<SoundEffects> ().PlaySwapFlags ();
			}
		} else if (GameObject.FindWithTag ("RedBall").transform.position.x > transform.position.x) {
			if (switched == false) {
				switched = true;
				GameObject.Find("FlagFake").transform.DOMoveX (-2.26f, 1f).SetEase (Ease.OutElastic);
				GameObject.Find ("Checkpoint1").transform.DOMoveX(0.18f, 1f).SetEase(Ease.OutElastic);
				GameObject.Find ("SoundEffects").GetComponent<SoundEffects> ().PlaySwapFlags ();
			}
		}
	}
}
