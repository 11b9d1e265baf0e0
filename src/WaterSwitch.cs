/*
 * Fills a water object while a RedBall-tagged body touches this one. Contact starts the faucet
 * particles and sound and sets running. Update then raises the water's Y scale each frame until it
 * reaches targetScale, where it stops the faucet and sets filled. Leaving contact stops the
 * filling early.
 */
using UnityEngine;


public class WaterSwitch : MonoBehaviour {
	public GameObject faucet;
	public GameObject water;


	public float targetScale;
	
	bool running;
	bool filled;

	/// <summary>
	/// The scale is cached in Start and written back from this copy, so Update replaces any scale
	/// set elsewhere.
	/// </summary>
	Vector2 scale;
	Vector2 scaleSiphon;
	float startScale;

	// Use this for initialization
	void Start () {
		running = false;
		filled = false;

		scale = water.transform.localScale;
		startScale = water.transform.localScale.y;
	}
	
	// Update is called once per frame
	void Update () {
		if(running && !filled)
		{
			if(scale.y >= targetScale)
			{
				running = false;
				filled = true;
				if(faucet) {
					faucet.GetComponent<ParticleSystem>().Stop();	
					GameObject.Find ("SoundEffects").GetComponent<SoundEffects>().StopSound();
				}
			}
			else
			{		
				// The growth is per frame, so fill speed follows the frame rate; for example,
				// going from 1 to 1.5 takes 100 frames.
				scale.y += 0.005f;
				water.transform.localScale = scale;
			}

		}
	}


	

	void OnCollisionEnter2D(Collision2D coll)
	{
		if (coll.gameObject.tag == "RedBall")
		{ 
			if(water.transform.localScale.y < targetScale) {
				filled = false;
			}
			
			if (!filled)
			{
				if(faucet) {
					faucet.GetComponent<ParticleSystem>().Play();
					GameObject.Find ("SoundEffects").GetComponent<SoundEffects>().PlayWaterFaucet();
				}
				
				running = true;
			}
		}
		
		
	}		
	
	void OnCollisionExit2D(Collision2D coll)
	{
		if (coll.gameObject.tag == "RedBall")
		{
			if(faucet) {
				faucet.GetComponent<ParticleSystem>().Stop();					
				GameObject.Find ("SoundEffects").GetComponent<SoundEffects>().StopSound();
			}
			running = false;
		}
	}
}
