/*
 * A torch the red ball can pick up: on contact it slides to the ball over 0.25 s, then follows it
 * every frame. Touching water puts out its fire particles and stops the looped sound.
 */
using UnityEngine;
using DG.Tweening;

public class Torch : MonoBehaviour {

	[HideInInspector] public bool isLit;
	[HideInInspector] public bool isHeld;

	void Start(){
		isHeld = false;
		isLit = true;
	}

	void LateUpdate(){
		if(isHeld){
			transform.position = GameObject.FindWithTag("RedBall").transform.position;
		}
	}
	
	void OnTriggerEnter2D(Collider2D other){
		if(other.gameObject.tag == "RedBall"){
			if(!isHeld){
				// isHeld turns true only when the tween ends, so following starts after the slide.
				// Contacts before then start another tween and sound.
				transform.DOMove(GameObject.FindWithTag("RedBall").transform.position, 0.25f).OnComplete( () => {
					isHeld = true;
				});
				GameObject.Find("SoundEffectsLooped").GetComponent<SoundEffectsLooped>().PlayTorch();
			}
		}
		else if(other.gameObject.tag == "Water"){
			isLit = false;
			transform.Find("Fire").GetComponent<ParticleSystem>().Stop();
			GameObject.Find("SoundEffectsLooped").GetComponent<SoundEffectsLooped>().StopSound();
		}
	}
}
