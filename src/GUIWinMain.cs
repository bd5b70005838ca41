/*
 * Runs the main menu. On start it triggers cross-promotion, hides the loading panel and fades out
 * the splash screen, and its buttons forward to helper singletons. Avatar calls ShowLoading before
 * loading Balls.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class GUIWinMain : MonoBehaviour {
	public static GUIWinMain instance = null;
	[SerializeField]
	GameObject loadingWin;
	[SerializeField]
	CanvasGroup splashWin;
	void Awake(){
		instance = this;
	}
	// Use this for initialization
	void Start () {
		ElriDexHelper.instance.CrossPromotion();
		loadingWin.SetActive(false);
		splashWin.gameObject.SetActive(true);
		StartCoroutine(_ShowSplashWin());
	}

	
	public void btRate_clicked(){
		ElriDexHelper.instance.Rate();
	}

	public void btLike_clicked(){
		ElriDexHelper.instance.Like();
	}
	public void btMoreGames_clicked(){
		ElriDexHelper.instance.MoreGames();
	}

	public void btLeaderboard_clicked(){
		LeaderboardHelper.instance.OnShowLeaderBoard();
	}

	
	public void ShowLoading(bool show){
		loadingWin.SetActive(show);
	}
	/// <summary>
	/// Holds the splash for 2 seconds, then sets alpha to the remaining time, so it fades over
	/// about 1 second before the object is disabled.
	/// </summary>
	public IEnumerator _ShowSplashWin(){
		yield return new WaitForSeconds(2);
		float time = 1;
		splashWin.alpha = 1;
		while(time >0){
			time -= Time.deltaTime;
			splashWin.alpha = time;
			yield return null;
		}
		splashWin.gameObject.SetActive(false);
	}
}
