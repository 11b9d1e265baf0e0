/*
 * Pulses the scale toward 0.9 and back forever, half a second each way.
 */
using UnityEngine;
using DG.Tweening;

public class TweenButton : MonoBehaviour 
{
	void Start () {
		transform.DOScale(0.9f, 0.5f).SetLoops(-1, LoopType.Yoyo).SetEase(Ease.InOutQuad);
	}
}
