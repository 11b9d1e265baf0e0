/*
 * Slides circlePlatform to x 3.3 and swaps the sprite while a "Circle" body touches this switch.
 * When the body leaves, the platform slides back to 2.68, with the unlocked flag guarding both
 * moves.
 */
using UnityEngine;
using DG.Tweening;

public class CircleSwitch : MonoBehaviour 
{
	public GameObject circlePlatform;
	public bool unlocked;

	void Start ()	{
		unlocked = false;
	}

	void OnCollisionEnter2D(Collision2D coll)	{
		if (coll.gameObject.tag == "Circle")	{
			if(!unlocked)	{
				unlocked = true;
				circlePlatform.transform.DOMoveX(3.3f, 2f);
				GetComponent<tk2dSprite>().SetSprite("ballcheck2");
				GameObject.Find("SoundEffects").GetComponent<SoundEffects>().PlayButton();
			}
		}
	}

	/// <summary>
	/// Stay also accepts "RedBall", so a red ball resting on the switch unlocks it on the next
	/// physics step, even though Enter ignores it.
	/// </summary>
	void OnCollisionStay2D(Collision2D coll)	{
		if ((coll.gameObject.tag == "Circle") || (coll.gameObject.tag == "RedBall"))	{
			if(!unlocked)	{
				unlocked = true;
				circlePlatform.transform.DOMoveX(3.3f, 2f);
				GetComponent<tk2dSprite>().SetSprite("ballcheck2");
				GameObject.Find("SoundEffects").GetComponent<SoundEffects>().PlayButton();
			}
		}
	}

	void OnCollisionExit2D(Collision2D coll)	{
		if ((coll.gameObject.tag == "Circle") || (coll.gameObject.tag == "RedBall"))	{
			if(unlocked)	{
				unlocked = false;
				circlePlatform.transform.DOMoveX(2.68f, 2f);
				GetComponent<tk2dSprite>().SetSprite("ballcheck1");
			}
		}
	}

}
