/*
 * Sets inBubbles on a "RedBall"-tagged collider's RedBallController while it overlaps this
 * trigger, and clears it when the ball leaves.
 */
using UnityEngine;

public class Bubbles : MonoBehaviour 
{
	void Start () 	{
	
	}

    void OnTriggerEnter2D(Collider2D other)    {
        if(other.tag == "RedBall") {
            other.gameObject.GetComponent<RedBallController>().inBubbles = true;
		}
	}

    /// <summary>
    /// Sets the flag again on every step while the ball stays inside.
    /// </summary>
    void OnTriggerStay2D(Collider2D other)    {
        if(other.tag == "RedBall") {
            other.gameObject.GetComponent<RedBallController>().inBubbles = true;
        }
    }

    void OnTriggerExit2D(Collider2D other)    {
        if(other.tag == "RedBall") {
            other.gameObject.GetComponent<RedBallController>().inBubbles = false;
		}
	}

}
