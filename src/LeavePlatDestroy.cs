/*
 * Makes a platform vanish after the ball leaves it from above: 0.25 seconds later it shrinks over
 * 0.75 seconds and is destroyed.
 */
using UnityEngine;
using DG.Tweening;

public class LeavePlatDestroy : MonoBehaviour {

	private bool tweening;

	// Use this for initialization
	void Start () {
		tweening=false;
	}


	void OnCollisionExit2D(Collision2D coll)
	{
		if(coll.gameObject.tag=="RedBall" && !tweening)
		{
			// Exits with the ball no higher than 0.3 above the platform are ignored; tweening
			// makes this fire only once.
			if (coll.gameObject.transform.position.y>transform.position.y+0.3f)
			{
				Invoke("DelayedDestroy", 0.25f);
				tweening=true;
				GameObject.Find ("SoundEffects").GetComponent<SoundEffects> ().PlayBlockDisappear ();
			}
		}
	}
	
	void DelayedDestroy()
	{
		DOTween.To(()=> GetComponent<tk2dSprite>().scale, x=> GetComponent<tk2dSprite>().scale = x, new Vector3(.01f,.01f,1), .75f).OnComplete(()=>Destroy(gameObject));
	}
}
