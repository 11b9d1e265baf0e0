using UnityEngine;
using DG.Tweening;

public class Basics : MonoBehaviour {

    public Transform cubeA;					// A Object to animate using DOTween's shortcuts
    public Transform cubeB;					// A Object to animate using DOTween's primitives

    void Start() {

        // Recycling off, safe mode on, only errors logged.
        DOTween.Init(false, true, LogBehaviour.ErrorsOnly);

        //LOOP SETTINGS EXAMPLE	///////////////////////////////////////////////////////////////
		// Shortcut
        cubeA.DOMove(new Vector3(-2, 2, 0), 1) // Start moving
			.SetRelative()                // by 2 units up and 2 units left from their ORIGINAL START POSITION
			.SetLoops(-1, LoopType.Yoyo); // make the loop INFINITE no delay from 1 end to next

		// Again using the primitives
        DOTween.To(()=> cubeB.position, x => cubeB.position = x, new Vector3(-2, 2, 0), 1) // Start moving
			.SetRelative() // by 2 units up and 2 units left from their ORIGINAL START POSITION
			.SetLoops(-1, LoopType.Yoyo); // make the loop INFINITE no delay from 1 end to next
        /////////////////////////////////////////////////////////////////////////////////////////
    }

}
