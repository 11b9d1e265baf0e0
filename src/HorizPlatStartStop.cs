/*
 * Turns a pad into a switch: the linked horizontal platform moves only while the ball or a wood
 * block touches the pad, and the sprite turns green or red to match.
 */
using UnityEngine;

public class HorizPlatStartStop : MonoBehaviour {

	public GameObject plat;

	// Use this for initialization
	void Start () {
		// Holds the platform still until the first contact.
		plat.GetComponent<MovePlatHoriz>().SetMoving(false);
	}
		
	void OnCollisionEnter2D(Collision2D coll)
	{
		if(coll.gameObject.tag=="RedBall" || coll.gameObject.tag=="WoodBlock")
		{
			GetComponent<tk2dSprite>().SetSprite("platcontrolgreen");
			plat.GetComponent<MovePlatHoriz>().SetMoving(true);
			GameObject.Find ("SoundEffects").GetComponent<SoundEffects> ().PlayButton ();
		}
	}

	void OnCollisionExit2D(Collision2D coll)
	{
		if(coll.gameObject.tag =="RedBall" || coll.gameObject.tag == "WoodBlock")
		{
			GetComponent<tk2dSprite>().SetSprite("platcontrolred");
			plat.GetComponent<MovePlatHoriz>().SetMoving(false);
		}		
	}
}
