/*
 * Water area that keeps the red ball's inWater flag set while they overlap and clears it on exit.
 * A splash plays on an enter or exit only if splashOk is set and the ball was not already marked
 * in water.
 */
using UnityEngine;

public class Water : MonoBehaviour {

	/// <summary>
	/// Cleared on every enter or exit and restored by a ResetSplashOk call one second later, which
	/// throttles splash sounds.
	/// </summary>
	bool splashOk;

	void Start(){
		splashOk = true;
	}
	
    void OnTriggerEnter2D(Collider2D other)
    {
		if(other.tag == "RedBall"){
			if(splashOk && !other.gameObject.GetComponent<RedBallController>().inWater){
				GameObject.Find("SoundEffects").GetComponent<SoundEffects>().PlayWater();
			}
        	other.gameObject.GetComponent<RedBallController>().inWater = true;
			splashOk = false;
			Invoke("ResetSplashOk", 1f);
		}
    }

	/// <summary>
	/// Sets inWater again on every physics step of overlap, restoring it if something else cleared
	/// it meanwhile.
	/// </summary>
	void OnTriggerStay2D(Collider2D other){
		if(other.tag == "RedBall"){
			other.gameObject.GetComponent<RedBallController>().inWater = true;
		}
	}

	void OnTriggerExit2D(Collider2D other)
    {
		if(other.tag == "RedBall"){
			if(splashOk && !other.gameObject.GetComponent<RedBallController>().inWater){
				GameObject.Find("SoundEffects").GetComponent<SoundEffects>().PlayWater();
			}
        	other.gameObject.GetComponent<RedBallController>().inWater = false;
			splashOk = false;
			Invoke("ResetSplashOk", 1f);
		}
    }

	void ResetSplashOk(){
		splashOk = true;
	}
}
