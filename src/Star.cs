/*
 * Collects a star when an object tagged RedBall touches it by collision or trigger: its name joins
 * the shared starsDestroyed list, score rises by 100, the HUD shows collected over needed, then
 * the sprite shrinks and the object is destroyed.
 */
using UnityEngine;
using DG.Tweening;

public class Star : MonoBehaviour {

	private bool tweening;

	void Start () {
		tweening = false;
	}

	void OnCollisionEnter2D(Collision2D coll) {
		// tweening blocks a second count while the shrink is pending; for example, the third star
		// with five needed shows "3/5".
		if (coll.gameObject.tag == "RedBall") {
			if (tweening == false) {

				LevelController.starsDestroyed.Add (name);
				GetComponent<AudioSource> ().Play ();
				Invoke ("DelayedDestroy", 0.1f);

				tweening = true;

				LevelController.score += 100;
				GameObject.Find ("TopMenuBar").transform.Find ("StarsTextMesh").gameObject.GetComponent<tk2dTextMesh> ().text = LevelController.starsDestroyed.Count.ToString () + "/" + GameObject.Find ("LevelController").GetComponent<LevelController> ().numStarsNeeded.ToString ();
				GameObject.Find ("TopMenuBar").transform.Find ("ScoreTextMesh").gameObject.GetComponent<tk2dTextMesh> ().text = LevelController.score.ToString ();

			}
		}
	}

	void OnTriggerEnter2D(Collider2D other){
		if (other.tag == "RedBall") {
			if (tweening == false) {

				LevelController.starsDestroyed.Add (name);
				GetComponent<AudioSource> ().Play ();
				Invoke ("DelayedDestroy", 0.1f);

				tweening = true;

				LevelController.score += 100;
				GameObject.Find ("TopMenuBar").transform.Find ("StarsTextMesh").gameObject.GetComponent<tk2dTextMesh> ().text = LevelController.starsDestroyed.Count.ToString () + "/" + GameObject.Find ("LevelController").GetComponent<LevelController> ().numStarsNeeded.ToString ();
				GameObject.Find ("TopMenuBar").transform.Find ("ScoreTextMesh").gameObject.GetComponent<tk2dTextMesh> ().text = LevelController.score.ToString ();

			}		
		}
	}

	void DelayedDestroy(){
		// Shrinks the sprite scale to 0.01 over 0.75 s, starting 0.1 s after pickup, then destroys
		// the object.
		DOTween.To (() => GetComponent<tk2dSprite> ().scale, 
			x => GetComponent<tk2dSprite> ().scale = x, new Vector3(0.01f, 0.01f, 1f), 0.75f).OnComplete (
			delegate() {

				Destroy (gameObject);
			}
		);
	}
}
