/*
 * Each spawned ball destroys itself after 4 seconds, or at once together with any "Brick" it hits.
 */
using UnityEngine;

public class CannonBall : MonoBehaviour 
{
	void Start ()	{
        Invoke("Remove", 4);
	}

	void Remove ()	{
        Destroy(this.gameObject);
	}

    void OnCollisionEnter2D(Collision2D coll)	{
        if (coll.gameObject.tag == "Brick") {
			Destroy(coll.gameObject);
            Destroy(this.gameObject);
        }
    }
}
