/*
 * Moves the target up and rotates it together, then scales it, while a relative x move spans the
 * whole 2-second sequence, which yoyos 4 times.
 */
using UnityEngine;
using DG.Tweening;

public class Sequences : MonoBehaviour {

    public Transform target;

    void Start() {
        Sequence mySequence = DOTween.Sequence();

		mySequence.Append(target.DOMoveY(2, 1));
		mySequence.Join(target.DORotate(new Vector3(0,135,0), 1));
		mySequence.Append(target.DOScaleY(0.2f, 1));
		mySequence.Insert(0, target.DOMoveX(4, mySequence.Duration()).SetRelative());
		mySequence.SetLoops(4, LoopType.Yoyo);
    }

}
