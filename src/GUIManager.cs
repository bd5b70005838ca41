/*
 * Holds the game scene's text labels and the game-over panel behind the static instance.
 * GameManager calls it to refresh the highscore and star count and to toggle the tap hint and the
 * panel.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class GUIManager : MonoBehaviour {
	[SerializeField]
	Text txtHighScore;
	[SerializeField]
	Text txtTapTheBall;
	[SerializeField]
	Text txtStar;
	public GUIGameOver guiGameOver;

	public static GUIManager instance = null;
	void Awake(){
		instance = this;
	}
	// Use this for initialization
	void Start () {
		// The game-over panel stays hidden until GameManager.GameOver shows it.
		ShowGUIGameOver(false);
	}
	
	public void UpdateHighscore(){
		txtHighScore.text = "Highscore : " + GameManager.instance.highscore;
	}

	/// <summary>
	/// Reads the persistent star total kept by WinBallsCollection.
	/// </summary>
	public void UpdateTxtStar(){
		txtStar.text = WinBallsCollection.instance.star + "";
	}

	public void btBack_clicked(){
		SceneManager.LoadScene("Balls");
	}

	public void ShowGUIGameOver(bool show){
		if(show){
			guiGameOver.gameObject.SetActive(true);
		}else{
			guiGameOver.gameObject.SetActive(false);
		}
	}

	public void ShowInfo(bool show){
		if(show){
			txtTapTheBall.gameObject.SetActive(show);
		}else{
			txtTapTheBall.gameObject.SetActive(show);
		}
	}
}
