/*
 * Pulses the star pickup forever, scaling it to 0.3 and back every half second.
 */
using UnityEngine;

using DG.Tweening;

public class Star : MonoBehaviour {
	// Use this for initialization
	void Start () {
		transform.DOScale(new Vector3(0.3f,0.3f,1),0.5f)
		.SetLoops(-1,LoopType.Yoyo)
		.SetEase(Ease.Linear);
	}
}
