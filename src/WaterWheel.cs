/*
 * Drives the door's hinge motor from the wheel's spin; SetVel spins the wheel and ResetVel stops
 * it.
 */
using UnityEngine;

public class WaterWheel : MonoBehaviour {
	public GameObject door;

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
		
		// For example, an angularVelocity of -40 after SetVel gives a motor speed of 8.
		float speed = -GetComponent<Rigidbody2D>().angularVelocity / 5.0f;

		JointMotor2D motor = door.GetComponent<HingeJoint2D>().motor;
		
		motor.motorSpeed = speed;
		
		// JointMotor2D is a struct, so the modified copy must be assigned back.
		door.GetComponent<HingeJoint2D>().motor = motor;


	}

	public void SetVel() {
		GetComponent<Rigidbody2D>().angularVelocity = -40.0f;
	}

	public void ResetVel() {
		GetComponent<Rigidbody2D>().angularVelocity = 0.0f;
	}
}
