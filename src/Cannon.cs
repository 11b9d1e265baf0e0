/*
 * When a "RedBall" touches the cannon while the "Torch" object is both held and lit, the cannon
 * fires a ball at once and then every 2 seconds until the ball leaves. okToFire stops further
 * contacts from stacking a second InvokeRepeating.
 */
using UnityEngine;

public class Cannon : MonoBehaviour {

    public GameObject cannonBall;
	Vector2 ballStart;
    bool okToFire;

    void Start()    {
        okToFire = true;
    }

    void OnCollisionEnter2D(Collision2D coll)    {
        if (coll.gameObject.tag == "RedBall") {
            if (GameObject.Find("Torch").GetComponent<Torch>().isHeld) {
                if (GameObject.Find("Torch").GetComponent<Torch>().isLit) {
                    if (okToFire) {
                        okToFire = false;
                        InvokeRepeating("FireCannon", 0f, 2f);
                    }
                }
            }
        }
    }

    void FireCannon()    {
		GameObject.Find("SoundEffects").GetComponent<SoundEffects>().PlayCannon();
        ballStart = transform.Find("BallStart").position;
        GameObject tempBall = (GameObject)Instantiate(cannonBall, ballStart, Quaternion.identity);
        // Gives the unit direction of the cannon's z rotation, so 90 degrees gives (0, 1),
        // straight up. It is then scaled by a random speed from 8 to 10.
        Vector2 fireForce = new Vector2(Mathf.Cos(transform.eulerAngles.z * Mathf.Deg2Rad), Mathf.Sin(transform.eulerAngles.z * Mathf.Deg2Rad));
        float fireSpeed = Random.Range(8f, 10f);
        fireForce *= fireSpeed;
        tempBall.GetComponent<Rigidbody2D>().velocity = fireForce;
    }

    /// <summary>
    /// The repeat stops whenever the ball leaves, even after the torch has gone out.
    /// </summary>
    void OnCollisionExit2D(Collision2D coll)    {
        if (coll.gameObject.tag == "RedBall") {
            okToFire = true;
            CancelInvoke("FireCannon");
        }
    }

}
