using UnityEngine;

public class Crown : MonoBehaviour 
{
	void Start ()	{
	
	}

	/// <summary>
	/// Disables the crown's collider and parents it to the ball, 0.35 units below the ball's origin
	/// with no local rotation. It then sets hasCrown.
	/// </summary>
	void OnTriggerEnter2D(Collider2D other)	{
		if(other.gameObject.tag == "RedBall")	{
			GameObject.Find("SoundEffects").GetComponent<SoundEffects>().PlayCrown();
			this.gameObject.GetComponent<Collider2D>().enabled = false;
			this.transform.parent = other.gameObject.transform;
			this.transform.localRotation = Quaternion.identity;
			this.transform.localPosition = new Vector2(0, -0.35f);
			other.gameObject.GetComponent<RedBallController>().hasCrown = true;
        }
	}

}
