using UnityEngine;
using System.Text.RegularExpressions;
using DG.Tweening;

public class Checkpoint : MonoBehaviour 
{
	void Start ()	{
	
	}

	void OnTriggerEnter2D(Collider2D other)	{
		if(other.tag == "RedBall")	{
			// Collider is disabled so each checkpoint triggers only once.
			GetComponent<Collider2D>().enabled = false;
			transform.GetChild(0).DOLocalMoveY(0.15f, 0.75f);
            // Checkpoint1 raises no sound.
            if(this.gameObject.name != "Checkpoint1")   {
                GameObject.Find("SoundEffects").GetComponent<SoundEffects>().PlayCheckpoint();
            }
            // Get the number from the checkpoint name, chop off leading zeros, and compare with the current value of highestCheckpointReached.  
            // If it's higher, then set it.
            string thisNumberStr = Regex.Match(this.gameObject.name, @"\d+").Value; // get the number from the name
            int thisNum = int.Parse(thisNumberStr);  // convert to int
			// Only raises the record, so reaching an earlier checkpoint later keeps the higher
			// number.
			if (thisNum > LevelController.highestCheckpointReached)	{
				LevelController.highestCheckpointReached = thisNum;
			}
        }
	}

}
