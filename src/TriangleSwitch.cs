/*
 * Switch that, while a Triangle-tagged object touches it, tweens the linked platform to x 1.69
 * over 2 s and swaps the sprite. When the triangle leaves, the platform returns to x 2.68.
 */
using UnityEngine;
using DG.Tweening;

public class TriangleSwitch : MonoBehaviour {
	
	public GameObject trianglePlatform;

	/// <summary>
	/// Keeps a repeated enter or exit from retriggering the tween, sprite swap and sound.
	/// </summary>
	public bool unlocked;

	void Start()
	{
		unlocked = false;
	}

	void OnCollisionEnter2D(Collision2D coll)
	{
		if(coll.gameObject.tag == "Triangle" && !unlocked) {
			unlocked = true;
			trianglePlatform.transform.DOMoveX(1.69f, 2f);
			GetComponent<tk2dSprite>().SetSprite("trianglecheck2");
			GameObject.Find("SoundEffects").GetComponent<SoundEffects>().PlayButton();
		}
	}

	void OnCollisionExit2D(Collision2D coll)
	{
		if(coll.gameObject.tag == "Triangle" && unlocked) {
			unlocked = false;
			trianglePlatform.transform.DOMoveX(2.68f, 2f);
			GetComponent<tk2dSprite>().SetSprite("trianglecheck1");
		}
	}
}
