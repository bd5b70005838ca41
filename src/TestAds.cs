using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

using ShowResult = UnityEngine.Advertisements.ShowResult;

public class TestAds : MonoBehaviour {

	[SerializeField]
	private Text txtInfo;

	// Use this for initialization
	void Start () {
        // Ads.Awake already ran Inits for the first instance, so this repeats it: Unity Ads
        // returns early once initialized, while AdMob and Chartboost start fresh requests.
        Ads.instance.Inits();
    }
	public void bt_ShowAds_clicked() {
        Ads.instance.RequestRadomAds();
		SetInfo ("Wait for 5s");
		// Invoke finds the method by its name string, so renaming ShowAds breaks this without a
		// compile error.
		Invoke ("ShowAds",5f);
    }

	public void ShowAds(){
		Ads.instance.ShowRandomAds();
	}

    public void bt_ShowAdmob_clicked() {
        Ads.instance.RequestAds(Ads.AdsType.Admob);
		SetInfo ("Wait for 5s");
		Invoke ("ShowAdmob",5f);
	}

    public void bt_UnityAds_clicked() {
        Ads.instance.RequestAds(Ads.AdsType.Unity);
		SetInfo ("Wait for 5s");
		Invoke ("ShowUnityAds",5f);
    }

    public void bt_ChartBoostAds_clicked() {
        Ads.instance.RequestAds(Ads.AdsType.Chartboost);
		SetInfo ("Wait for 5s");
		Invoke ("ShowChartBoost", 5f);
    }

    public void bt_ShowVungleAds_clicked() {
        // RequestAds issues no request for Vungle, and ShowAds sends Vungle to the AdMob
        // interstitial.
        Ads.instance.RequestAds(Ads.AdsType.Vungle);
		SetInfo ("Wait for 5s");
		Invoke ("ShowVungle",5f);
    }

	public void ShowAdmob() {
		Ads.instance.ShowAds (Ads.AdsType.Admob);
	}

	public void ShowUnityAds() { 
		Ads.instance.ShowAds (Ads.AdsType.Unity);
	}

    public void ShowChartBoost() {
        Ads.instance.ShowAds(Ads.AdsType.Chartboost);
    }

    public void ShowVungle() {
        Ads.instance.ShowAds(Ads.AdsType.Vungle);
    }

    public void bt_TestChartBoost_clicked() {
        SceneManager.LoadScene("ChartboostExample");
    }

    public void bt_MoreApps_clicked() {
        Ads.instance.CacheMoreApps();
		SetInfo ("Wait for 5s");
        Invoke("ShowMoreApps", 5f);
    }

	public void btGetReward_clicked() {
		// The ad shows only when Unity Ads reports the rewardedVideo placement ready; otherwise
		// HandleShowResult is never called and txtInfo keeps its old text.
		Ads.instance.ShowRewardedAd (HandleShowResult);
	}

    public void ShowMoreApps() {
        Ads.instance.ShowMoreApps();
    }

	void HandleShowResult(ShowResult result)
	{
		switch (result)
		{
		case ShowResult.Finished:
			Debug.Log("The ad was successfully shown.");
			SetInfo ("The ad was successfully shown."+result);
			break;
		case ShowResult.Skipped:
			Debug.Log("The ad was skipped before reaching the end.");
			SetInfo ("The ad was skipped before reaching the end."+result);
			break;
		case ShowResult.Failed:
			Debug.LogError("The ad failed to be shown.");
			SetInfo ("The ad failed to be shown."+result);
			break;
		}
	}

	void SetInfo(string info) {
		txtInfo.text = info;
	}
}
