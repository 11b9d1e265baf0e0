using UnityEngine;

public class DoorLockSwitch : MonoBehaviour
{
	public int currentSwitch;
    string[] switches = {"checkplat1", "checkplat2", "checkplat3", "checkplat4", "checkplat5"};

	void Start ()	{
	
	}

	void OnCollisionEnter2D(Collision2D coll)	{
		if (coll.gameObject.tag == "RedBall")	{
			// Steps to the next of the five sprite names on each red-ball hit, so 4 wraps to 0.
			currentSwitch = ((currentSwitch + 1) % switches.Length);
			GetComponent<tk2dSprite>().SetSprite(switches[currentSwitch]);
		}
	}
}
