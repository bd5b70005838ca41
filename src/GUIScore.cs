/*
 * Shows the current score and a current-best label. GameManager and Ball call it through the
 * static instance after the score changes or the round ends.
 */
using UnityEngine;
using UnityEngine.UI;

public class GUIScore : MonoBehaviour {
	[SerializeField]
	Text txtScore;
	[SerializeField]
	Text txtCurrentBest;
	public static GUIScore instance = null;
	void Awake(){
		instance = this;
	}
	// Use this for initialization
	void Start () {
		
	}
	public void UpdateScore(){
		txtScore.text = GameManager.instance.score +"";
	}
	public void ShowTxtCurrentBest(bool show){
		if(show){
			txtCurrentBest.gameObject.SetActive(show);
		}else{
			txtCurrentBest.gameObject.SetActive(show);
		}
	}
}
