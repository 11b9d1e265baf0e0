/*
 * Each frame, turns the wheel's clockwise spin into upward gate speed until the gate reaches y
 * 2.28, starting the pulley sound once per rise and stopping it at the top.
 */
using UnityEngine;

public class GateWheel : MonoBehaviour {

	public GameObject gate;
	private bool soundPlaying;
	
	// Use this for initialization
	void Start () {
		soundPlaying=false;
	}
	
	// Update is called once per frame
	void Update () {
		// Clockwise spin is negative; 0 to 300 maps to 0 to 0.5, clamped, so -150 gives 0.25 and
		// counterclockwise spin gives 0.
		float plungeVelY = Mathf.Lerp(0f, 0.5f, Mathf.InverseLerp (0f, 300f, -GetComponent<Rigidbody2D>().angularVelocity));

		if (gate.transform.position.y<2.28f)
		{
			gate.GetComponent<Rigidbody2D>().velocity=new Vector2(0, plungeVelY);
			if (!soundPlaying && plungeVelY>0.01f)
			{
				GameObject.Find ("SoundEffects").GetComponent<SoundEffects> ().PlayPulley ();
				soundPlaying=true;
			}			
		}
		else
		{
			gate.GetComponent<Rigidbody2D>().velocity=Vector2.zero;
			if (soundPlaying)
			{
				GameObject.Find ("SoundEffects").GetComponent<SoundEffects> ().StopSound();
				soundPlaying=false;
			}
		}
	}
}
