/*
 * Raises cranePlatform while a "RedBall" is in contact and plays a pulley sound. The climb stops
 * at y 0.19 or when the ball leaves.
 */
using UnityEngine;

public class Crane : MonoBehaviour 
{
	public GameObject cranePlatform;

	bool isOn;
    Vector2 pos;

	void Start ()	{
		isOn = false;
        pos = cranePlatform.transform.position;
	}
	
	void FixedUpdate() {
		if(isOn)	{
			if (cranePlatform.transform.position.y >= 0.19f) {
				pos.y = 0.19f;
                isOn = false;
                GameObject.Find("SoundEffects").GetComponent<SoundEffects>().StopSound();
			}
			else	{
				// Adds 0.01 per physics step. pos is cached in Start, so each step writes that x
				// and the accumulated y over the platform's position.
				pos.y += 0.01f;
			}
            cranePlatform.transform.position = pos;
		}
	}

	void OnCollisionEnter2D(Collision2D coll)	{
		if (coll.gameObject.tag == "RedBall") {
			GameObject.Find("SoundEffects").GetComponent<SoundEffects>().PlayPulley();
			isOn = true;
			GetComponent<tk2dSprite>().SetSprite("crane2");
		}
	}

	void OnCollisionExit2D(Collision2D coll)	{
		if (coll.gameObject.tag == "RedBall") {
			if(isOn)	{
                isOn = false;
				GetComponent<tk2dSprite>().SetSprite("crane");
				GameObject.Find("SoundEffects").GetComponent<SoundEffects>().StopSound();
			}
		}
	}

}
