/*
 * Test screen for the Ads singleton: each button asks Ads to request an ad from one network, shows
 * a wait message in txtInfo, and five seconds later calls a public method by name that shows that
 * network's ad.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using ShowResult = UnityEngine.Advertisements.ShowResult;

public class ElriDexHelper : MonoBehaviour {
	
	[SerializeField]
	private string androidDefaultMoreGames;
	[SerializeField]
	private string androidLikeUs;
	[SerializeField]
	private string androidDefaulRateUs;

	[SerializeField]
	private string appStoreRateUs;
	[SerializeField]
	private string appStoreLikeUs;

	public static ElriDexHelper instance = null;
	
	void Awake() {
		if (instance == null) {
			instance = this;
			DontDestroyOnLoad (gameObject);
		} else if (instance != this) {
			Destroy (gameObject);
		}

		Application.targetFrameRate = 60;
	}

	// Use this for initialization
	void Start () {

	}

	public void MoreGames() {
		Application.OpenURL (androidDefaultMoreGames);
	}

	public void Rate() {
		Application.OpenURL (androidDefaulRateUs);
	}

	public void Like() { 
		Application.OpenURL (androidLikeUs);
	}

	public void CrossPromotion() {
		Ads.instance.CheckForCrossPromotionAds ();
	}
}
