/*
 * Spins the idle ball icon and treats a click on any 2D collider as a start request. In the Main
 * scene it shows the loading panel and loads Balls; in other scenes it asks GameManager to launch
 * the ball.
 */
using UnityEngine;

using DG.Tweening;
using UnityEngine.SceneManagement;
public class Avatar : MonoBehaviour {
	// Use this for initialization
	void Start () {
		// Incremental loops add 180 degrees every 3 seconds, which gives an endless spin.
		transform.DORotate(new Vector3(0,0,180),3,RotateMode.Fast)
		.SetLoops(-1,LoopType.Incremental)
		.SetEase(Ease.Linear);
	}
	
	// Update is called once per frame
	void Update () {
		if(Input.GetMouseButtonDown(0)){
			Vector2 mousePos = 
				Camera.main.ScreenToWorldPoint(Input.mousePosition);
			RaycastHit2D hit = Physics2D.Raycast(mousePos,Vector2.zero);
			if(hit.collider != null){
				if(Application.loadedLevelName == "Main"){
					GUIWinMain.instance.ShowLoading(true);
					SceneManager.LoadScene("Balls");
				}else{
					GameManager.instance.LetStart();
				}

			}
		}
	}
}
