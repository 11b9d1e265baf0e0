/*
 * Drives a three-stage water chain, with the stage picked by this object's name on collision.
 * WaterSwitch1 fills water1 from faucet1. WaterSwitch2 moves water from water1 into water2 while
 * water1 stays above 0.3. WaterSwitch3 drains water2 down to 1.44 through faucet3 while spinning
 * the water wheel. The stages affect each other only through the two water objects' scales; Update
 * steps each running stage by 0.005 per frame, and any collision exit stops every stage.
 */
using UnityEngine;

public class WaterSwitchMultiple : MonoBehaviour {
	public GameObject faucet1;
	public GameObject water1;
	public GameObject water2;
	public GameObject faucet3;
	public GameObject waterWheel;

	public float targetScale1;
	public float targetScale2;
	
	bool running1;
	bool running2;
	bool running3;

	bool filled1;
	bool filled2;

	Vector2 scale1;
	Vector2 scale2;

	
	// Use this for initialization
	void Start () {
		running1 = false;
		running2 = false;
		running3 = false;

		filled1 = false;
		filled2 = false;

		scale1 = water1.transform.localScale;
		scale2 = water2.transform.localScale;
	}
	
	// Update is called once per frame
	void Update () {
		if(running1 && !filled1)
		{
			// The transform is read again each frame because the stage-2 branch also lowers
			// water1, and a stale copy would undo that.
			scale1 = water1.transform.localScale;
			if(scale1.y >= targetScale1)
			{
				running1 = false;
				filled1 = true;

				if(faucet1) {
					faucet1.GetComponent<ParticleSystem>().Stop();
					GameObject.Find ("SoundEffects").GetComponent<SoundEffects>().StopSound();
				}
					

			}
			else	
			{
				scale1.y += 0.005f;
				water1.transform.localScale = scale1;
			}
		}
		
		if(running2 && !filled2)
		{
			scale2 = water2.transform.localScale;
			
			if(scale2.y >= targetScale2)
			{
				running2 = false;
				filled2 = true;
			}
			else if (water1.transform.localScale.y > 0.3f) {
				scale2.y += 0.005f;
				water2.transform.localScale = scale2;

				scale1 = water1.transform.localScale;
				scale1.y -= 0.005f;
				water1.transform.localScale = scale1;
			}
		}

		if (running3) {
			scale2 = water2.transform.localScale;

			if(scale2.y < targetScale2) {
				filled2 = false;
			}

			// 1.44 is the drain floor, the same value the WaterSwitch3 branch checks before
			// starting, so reaching it stops faucet3 and the wheel.
			if (scale2.y <= 1.44f) {
				running3 = false;

				if(faucet3) {
					faucet3.GetComponent<ParticleSystem>().Stop();	
					waterWheel.GetComponent<WaterWheel>().ResetVel();
					GameObject.Find ("SoundEffects").GetComponent<SoundEffects>().StopSound();

				}
					

			}
			else
			{		
				scale2.y -= 0.005f;
				water2.transform.localScale = scale2;
			}
		}
		
	}
	


	
	
	void OnCollisionEnter2D(Collision2D coll)
	{
		// The stage depends on this object's name, not on what hit it, so any colliding body
		// triggers it.
		if (this.gameObject.name == "WaterSwitch1")
		{ 
			if(water1.transform.localScale.y < targetScale1) {
				filled1 = false;
			}
			
			if (!filled1)
			{
				if(faucet1) {
					faucet1.GetComponent<ParticleSystem>().Play();
					GameObject.Find ("SoundEffects").GetComponent<SoundEffects>().PlayWaterFaucet();
				}

				running1 = true;
			}
		}
		else if (this.gameObject.name == "WaterSwitch2") {
			if(water2.transform.localScale.y < targetScale2) {
				filled2 = false;
			}

			if(!filled2) {
				// Stage 2 starts only if water1 holds more than 0.3; otherwise this contact is
				// ignored.
				if (water1.transform.localScale.y > 0.3f) {
					running2 = true;
				}
			}



		}
		else if (this.gameObject.name == "WaterSwitch3") {
			if(water2.transform.localScale.y < targetScale2) {
				filled2 = false;
			}

			if(!filled2) {
				if(faucet3) {
					if (water2.transform.localScale.y > 1.44f) {
						faucet3.GetComponent<ParticleSystem>().Play();	
						running3 = true;	
						waterWheel.GetComponent<WaterWheel>().SetVel();
						GameObject.Find ("SoundEffects").GetComponent<SoundEffects>().PlayWaterFaucet();

					}
				}
			}
				
		}
		
	}		
	
	/// <summary>
	/// Every exit stops both faucets and all three stages, whichever switch this is; the checks
	/// skip faucets that are not assigned.
	/// </summary>
	void OnCollisionExit2D(Collision2D coll)
	{
		if(faucet1) {
			faucet1.GetComponent<ParticleSystem>().Stop();
			GameObject.Find ("SoundEffects").GetComponent<SoundEffects>().StopSound();
		}
		if(faucet3) {
			faucet3.GetComponent<ParticleSystem>().Stop();			
			waterWheel.GetComponent<WaterWheel>().ResetVel();
			GameObject.Find ("SoundEffects").GetComponent<SoundEffects>().StopSound();
		}
		
		running1 = false;
		running2 = false;
		running3 = false;
	}
}
