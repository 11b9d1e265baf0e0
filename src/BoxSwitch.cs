/*
 * Slides boxPlatform between two x positions depending on whether a "WoodBlock"-tagged body
 * touches this switch, swapping the sprite and playing a button sound on unlock. The unlocked flag
 * stops repeated contacts from restarting the tween.
 */
using UnityEngine;
using DG.Tweening; // DOTween

public class BoxSwitch : MonoBehaviour
{
    public GameObject boxPlatform;
    public bool unlocked;

    void Start()	{
        unlocked = false;
    }

    void OnCollisionEnter2D(Collision2D coll)	{
        if (coll.gameObject.tag == "WoodBlock")	{
            if (!unlocked)	{
                unlocked = true;
                // Tweens to the absolute world x 3.3 over 2 seconds, and leaving tweens back to
                // 2.68.
                boxPlatform.transform.DOMoveX(3.3f, 2f);
                GetComponent<tk2dSprite>().SetSprite("boxcheck2");
                GameObject.Find("SoundEffects").GetComponent<SoundEffects>().PlayButton();
            }
        }
    }

    void OnCollisionExit2D(Collision2D coll)	{
        if (coll.gameObject.tag == "WoodBlock"){
            if (unlocked)	{
                unlocked = false;
                boxPlatform.transform.DOMoveX(2.68f, 2f);
                GetComponent<tk2dSprite>().SetSprite("boxcheck1");
            }
        }
    }
}
