using UnityEngine;

public class FadePlat : MonoBehaviour 
{
	public float startAlpha;
    Color fade;
    float zeroHoldTime;
	float startFadeInc;
	public float fadeInc = 0.01f; // amount to change per tick

	void Start ()	{
		fade = new Color(1, 1, 1, startAlpha); // start transparent or opaque
		// Seconds held fully clear before fading back in; the opaque end reverses immediately with
		// no hold.
		zeroHoldTime = 1;	// How long to wait at solid/clear before changing fade direction
		startFadeInc = fadeInc;
    }

	void FixedUpdate()	{
		GetComponent<tk2dSprite>().color = fade;
		fade.a += fadeInc;
		if (fade.a > 1f)	{	// if it is opaque
			fade.a = 1;		// don't let it go past 1
			// Reverses at the top; on the way down fadeInc is negative.
			fadeInc *= -1;	// reverse the direction of travel
		}
		else if (fade.a < 0f)	{
			fade.a = 0f;
			// Zeroing fadeInc stops the fade so the Invoke runs once, and ZeroHoldTimeUp then
			// restores the positive step.
			fadeInc = 0f;
			Invoke("ZeroHoldTimeUp", zeroHoldTime);	// waits at the zero/invisible state for a bit
		}

		// At zero during the hold, fadeInc is 0 and falls to the else branch, keeping the collider
		// off.
		if (fadeInc > 0)	{	// if we are going more opaque
			// Collider stays off until alpha passes 0.1 either way, so the ball falls through a
			// faint platform.
			if (fade.a > 0.1f)	{	// if it is visible enough to stand on
				if (!GetComponent<Collider2D>().enabled)	{
					GetComponent<Collider2D>().enabled = true;  // turn collision detection  back on
				}
			}
		}
		else	{	// if we are fading OUT
			if (fade.a < 0.1f)	{	// if it's not visible enough to stand on
				if (GetComponent<Collider2D>().enabled)	{
					GetComponent<Collider2D>().enabled = false; // turn the collision detector off
				}
			}
		}
	}

	void ZeroHoldTimeUp()	{
		fadeInc = startFadeInc; // start doing normal fade
	}

}
