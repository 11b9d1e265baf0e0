/*
 * Spins the object about its local up axis at spinSpeed degrees per second. SpinLeft, SpinRight
 * and StopSpinning set that speed to 4, -4 or 0.
 */
using UnityEngine;

[AddComponentMenu("2D Toolkit/Demo/tk2dDemoButtonController")]
public class tk2dDemoButtonController : MonoBehaviour {
	private float spinSpeed = 0.0f;
	
	void Update()
  {
    transform.Rotate(Vector3.up, spinSpeed * Time.deltaTime);
  }
	
	void SpinLeft()
  {
    spinSpeed = 4.0f;
  }
	
	void SpinRight()
  {
    spinSpeed = -4.0f;
  }
	
	void StopSpinning()
  {
    spinSpeed = 0f;
  }
}
