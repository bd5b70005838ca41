/*
 * Runs the reward window that opens when the player lacks stars. The watch button asks Ads for a
 * rewarded ad, and HandleShowResult shows the outcome in a message box. Only a finished ad adds 50
 * persistent stars, refreshes the collection's star label and plays the reward sound.
 */
using UnityEngine.Advertisements;
using UnityEngine;
using UnityEngine.UI;

public class WinReward : MonoBehaviour
{
	[SerializeField]
	GameObject watch;
	[SerializeField]
	GameObject messageBox;
	[SerializeField]
	Text txtInfo;
	[SerializeField]
	GameObject star;
	[SerializeField]
	AudioSource player;
	public static WinReward instance = null;
	void Awake(){
		instance = this;
	}
	
	// Use this for initialization
	void Start ()
	{
		watch.SetActive(true);
		messageBox.SetActive(false);
	}
	
	public void ShowWatch(bool show){
		if(show){
			watch.SetActive(true);
		}else{
			watch.SetActive(false);
		}
	}

	public enum MessageType{Congrats,Failed};

	/// <summary>
	/// The star icon shows only for Congrats, and hiding ignores info and type.
	/// </summary>
	public void ShowMessageBox(bool show,string info = "",MessageType type = MessageType.Congrats){
		if(show){
			messageBox.SetActive(true);
			txtInfo.text = info;
			if(type == MessageType.Congrats){
				star.SetActive(true);
			}else{
				star.SetActive(false);
			}
		}else{
			messageBox.SetActive(false);
		}
	}

	public void btWatch_clicked(){
		Ads.instance.ShowRewardedAd(HandleShowResult);
	}

	void HandleShowResult (ShowResult result) {
		// Skipped or failed ads give nothing and show a failure message without the star icon.
		switch (result) {
		case ShowResult.Finished:
			Debug.Log("The ad was successfully shown.");
				ShowMessageBox(true,"Congrats !\nYou get 50     ",MessageType.Congrats);
				WinBallsCollection.instance.AddStar(50);
				WinBallsCollection.instance.UpdateTxtStar();
				PlayAudioReward();
		break;
		case ShowResult.Skipped:
			Debug.Log("The ad was skipped before reaching the end.");
				ShowMessageBox(true,"Sorry.\nThe ad was skipped \nbefore reaching the end.",MessageType.Failed);
		break;
		case ShowResult.Failed:
			Debug.LogError("The ad failed to be shown.");
				ShowMessageBox(true,"Sorry.\nThe ad failed to be shown.",MessageType.Failed);
		break;
		}
	}

	public void PlayAudioReward(){
		player.Play();
	}

	/// <summary>
	/// Closes the whole window, not just the message box.
	/// </summary>
	public void btClose_clicked(){
		gameObject.SetActive(false);
	}
}
