using UnityEngine;

using DG.Tweening;
public class Winner : MonoBehaviour {
	// Use this for initialization
	void Start () {
		transform.DOScale(new Vector3(0.7f,0.7f,1),0.8f)
		.SetLoops(-1,LoopType.Yoyo)
		;
	}
	
}
