/*
 * Drives the game-over panel, whose play button spins. Each button forwards to a singleton:
 * restart, rate, like, more games, leaderboard or a screenshot share. The uploading flag blocks a
 * second share while one is in flight.
 */
using UnityEngine;
using UnityEngine.UI;

using Facebook.Unity;
using DG.Tweening;

public class GUIGameOver : MonoBehaviour {

	[SerializeField]
	Button btPlay;

	// Use this for initialization
	void Start () {
		btPlay.transform.DORotate(new Vector3(0,0,180),3,RotateMode.Fast)
		.SetLoops(-1,LoopType.Incremental)
		.SetEase(Ease.Linear);
	}
	
	bool uploading;
	public void btPlaye_clicked(){
		GameManager.instance.Restart();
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
	/// <summary>
	/// The flag is set before the upload call and cleared on every callback path, including a null
	/// result, so a later tap can share again.
	/// </summary>
	public void btShare_clicked(){
		if(uploading){
			return;
		}
		FacebookDelegate<IGraphResult> callback = delegate(IGraphResult result) {
			if(result == null){
				Debug.Log("Upload screenshot to Facebook failed");
				Debug.Log(result);
				uploading = false;
				return;
			}
	
			// Error, cancel and success differ only in what gets logged.
			if(!string.IsNullOrEmpty(result.Error)){
				Debug.Log("Upload screenshot to Facebook failed");
				Debug.Log(result.Error);
			}else if(result.Cancelled){
				Debug.Log("Upload screenshot to Facebook was Cancelled");
			}else{
				Debug.Log("Upload screenshot to Facebook Succeed!");
			}
			uploading = false;
		};
		uploading = true;
		FacebookHelper.instance.UploadScreenShot(callback,"Messenger Soccer HighScore !");
	}
	
	void ShowWaiting(){
		Debug.Log("waiting ...");
	}
	public void btLeaderboard_clicked(){
		LeaderboardHelper.instance.OnShowLeaderBoard();
	}

	public void btReward_clicked(){

	}
}
