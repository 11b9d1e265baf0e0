using UnityEngine;

public class FadeInPlat : MonoBehaviour 
{
	private Color fade;
	private float fadeInc;
	private bool doFade;

	void Start ()	{
		// Alpha steps 0.01 per physics tick, about 100 ticks to fully appear.
		fade = new Color(1,1,1,0);	// start transparent
		fadeInc = 0.01f; // amount to change per tick
		doFade = false;
	}

	void FixedUpdate()	{
		if (doFade)	{
			GetComponent<tk2dSprite>().color = fade;	// set the color to where we are at in the fade
		    fade.a += fadeInc;		// increment the color's alpha
			// The color is written before each step, so once fade.a passes 1 the fade stops and
			// the sprite's alpha stays just under 1.
			if (fade.a > 1)	{
				fade.a = 1;		// don't let it go past 1
				doFade = false;
			}
		}
	}

	void OnCollisionEnter2D(Collision2D coll)	{
		if (coll.gameObject.tag == "RedBall")	{
            if(!doFade) {
                // Starts only from near-invisible; once shown it never fades again.
                if (GetComponent<tk2dSprite>().color.a < 0.1f)	{
                    doFade = true;
					GameObject.Find("SoundEffects").GetComponent<SoundEffects>().PlayBlockAppear();
                }
            }
        }
	}

}
