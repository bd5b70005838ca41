using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using GoogleMobileAds.Api;


using UnityEngine.Advertisements;


using ChartboostSDK;

using ShowResult = UnityEngine.Advertisements.ShowResult;
using Random = UnityEngine.Random;

public class Ads : MonoBehaviour {
	#region Admin_Config
	[SerializeField]
	private string UnityID_Android;
	[SerializeField]
	private string UnityID_IOS;
	[SerializeField]
	private string AdmobID_Android;
	[SerializeField]
	private string AdmobID_IOS;
	[SerializeField]
	private string vungleID;
	[SerializeField]
	private bool enableTestMode = false;
	#endregion

	#region Admob
	private InterstitialAd interstitial;
	private InterstitialAd[] interstitials = new InterstitialAd[2];
	private int admobIntersCount = 0;

	#endregion

	#region AdsManager
	private bool firstTime = true;
    public enum AdsType { 
        Unity,
        Admob,
        Chartboost,
        Vungle,
		Other
    };
    private AdsType adsType;

    [SerializeField]
    private int adsEvery;
    private int adsCount;
    [SerializeField]
    private int adsCrossPromotionEvery;
    private int adsCPCount;
    
    [SerializeField]
    private int adsDelay;

	private int countTryCrossPromotion = 0;

	#endregion


	public static Ads instance = null;

	void Awake() {
		if (instance == null) {
			instance = this;
			DontDestroyOnLoad (gameObject);

			Inits ();
		} else if (instance != this) {
			Destroy (gameObject);
		}
	}

	void Start() {
		adsCount = 0;
		adsCPCount = 0;
		countTryCrossPromotion = 0;
    }

	public void Inits() {
		InitUnityAds ();
		InitAdmobAds ();
		InitChartBoostAds ();
	}

    void InitUnityAds() {
        string gameId = null;

#if UNITY_ANDROID
		gameId = UnityID_Android;
#elif UNITY_IOS
        gameId = UnityID_IOS;
#endif

	
		if (string.IsNullOrEmpty(gameId))
		{
			Debug.LogError("Failed to initialize Unity Ads. Game ID is null or empty.");
			return;
		}

		// If the platform is not supported, log a warning.
		if (!Advertisement.isSupported)
		{
			Debug.LogWarning("Unable to initialize Unity Ads. Platform not supported.");
			return;
		}

		// If the platform is supported, but Unity Ads is already initialized, log a message and return from the method.
		if (Advertisement.isInitialized)
		{
			Debug.Log("Unity Ads is already initialized.");
			return;
		}

		// If we've reached this point, the platform is supported.
		// We also know that Unity Ads is not yet initialized.
		// Log that we're about to initialize Unity Ads.
		Debug.Log(string.Format("Initialize Unity Ads using Game ID {0} with Test Mode {1}.", gameId,
			enableTestMode ? "enabled" : "disabled"));

		// Initialize Unity Ads with a game ID, and the test mode the user requested.
		Advertisement.Initialize(gameId, enableTestMode);
    }



	void InitAdmobAds() {
		Debug.Log("Init Admob ...");
#if UNITY_ANDROID
		string appId = AdmobID_Android;
#elif UNITY_IOS
        string appId = AdmobID_IOS;
#else
        string appId = AdmobID_Android;
#endif
		
		admobIntersCount = -1;
		RequestAdmobInterstitial();
	}

    void InitChartBoostAds() {
        Debug.Log("Init Chartboost ...");
        Chartboost.setAutoCacheAds(true);
        Chartboost.cacheInterstitial(CBLocation.Default);
    }

    void InitVungleAds() {
        
    }

    
   void RequestAdmobInterstitial() {
		Debug.Log ("Request Admob");

#if UNITY_ANDROID
		string adUnitId = AdmobID_Android;
#elif UNITY_IOS
        string adUnitId = AdmobID_IOS;
#else
        string adUnitId = AdmobID_Android;
#endif
		if (admobIntersCount > 0) {
			admobIntersCount = -1;
		}

		admobIntersCount++;

		if (interstitials [admobIntersCount] != null)
			interstitials [admobIntersCount].Destroy ();
		
		interstitials[admobIntersCount] = new InterstitialAd(adUnitId);

		// Create an empty ad request.
		AdRequest request = new AdRequest.Builder().Build();

		// Load the interstitial with the request.
		interstitials[admobIntersCount].LoadAd(request);

		interstitial = interstitials [admobIntersCount];

		Debug.Log ("AdmobIntersCount : " + admobIntersCount);
    }

	void RequestChartBoostIntertitial() {
		Debug.Log ("Request ChartBoost");
		if(!Chartboost.hasInterstitial(CBLocation.Default))
			Chartboost.cacheInterstitial (CBLocation.Default);
	}

    public void RequestAds(AdsType type = AdsType.Unity)
    {
		Debug.Log ("Request ads ...");
		Debug.Log (this.adsType);
        adsType = type;
        if (adsType == AdsType.Admob)
            RequestAdmobInterstitial();
		else if (adsType == AdsType.Chartboost)
			RequestChartBoostIntertitial ();
	}

	#region ShowAds

	void ShowAdMob() {
		Debug.Log("Show Admob");
		if (interstitial != null && interstitial.IsLoaded())
		{
			Debug.Log("Showing ...AdMob");
			interstitial.Show();
		}

		RequestAdmobInterstitial();
	}

    void ShowUnityAds() {
		Debug.Log("Show Unity Ads");

		if (Advertisement.IsReady())
		{
			Debug.Log("Showing ...Unity Ads");
			Advertisement.Show ("video");
		}
		else {
			ShowAdMob ();
		}
    }

	void ShowChartBoostAds() { 
		Debug.Log ("Show ChartBoost Ads");
		if (Chartboost.hasInterstitial (CBLocation.Default)) {
			Chartboost.showInterstitial (CBLocation.Default);
		} else {
			ShowUnityAds ();
		}
	}

    void ShowVungleAds() {
        Debug.Log("Show Vungle Ads");
    }

    public void ShowAds(AdsType type = AdsType.Unity) {
        adsType = type;
        switch (adsType)
        {
            case AdsType.Unity:
                ShowUnityAds();
                break;
            case AdsType.Admob:
                ShowAdMob();
                break;
            case AdsType.Chartboost:
                ShowChartBoostAds();
                break;
            case AdsType.Vungle:
                ShowAdMob();
                break;
			case AdsType.Other:
				break;
            default:
                break;
        }
    }

	#endregion

	public void RequestRadomAds() {
        int adsNum = Random.Range(1, 6);

        switch (adsNum)
        {
                
            case 1:
                adsType = AdsType.Admob;
                break;
            case 2:
                adsType = AdsType.Unity;
                break;
            case 3:
                adsType = AdsType.Admob;
                break;
            case 4:
                adsType = AdsType.Unity;
                break;
            case 5:
                adsType = AdsType.Admob;
                break;   
            default:
                break;
        }

        Debug.Log("Ads num : " + adsNum);
        Debug.Log(adsType);
    }

    public void ShowRandomAds() {
        switch (adsType)
        {
            case AdsType.Unity:
                ShowUnityAds();
                break;
            case AdsType.Admob:
                ShowAdMob();
                break;
            case AdsType.Chartboost:
                ShowChartBoostAds();
                break;
            case AdsType.Vungle:
                ShowAdMob();
                break;
			case AdsType.Other:
				break;
            default:
                break;
        }
    }


    public void CacheMoreApps() {
        Chartboost.cacheMoreApps(CBLocation.Default);
    }

    public void ShowMoreApps() {
        Chartboost.showMoreApps(CBLocation.Default);
    }

	/*
		Check ads for display
		ads every adsEvery(Setup in inspector)  
		example: adsEvery = 5, show adv after 5 levels is complete
	*/
	public void CheckForAds() {

		if (adsDelay > 0) {
			Debug.Log ("Ads delay : " + adsDelay);
			adsDelay--;
			return;
		}
		Debug.Log ("adsCount : " + adsCount);
		if (adsEvery == 1) {
			Invoke ("DelayShow",1f);
			RequestRadomAds ();
		} else {
			adsCount++;

			if (adsCount == adsEvery - 1) {
				RequestRadomAds ();
				Debug.Log("Check for ads -Request ads ...");
			} else if (adsCount == adsEvery) {
				Invoke ("DelayShow", 1f);
				Debug.Log("Check for ads -Show ads ...");
				adsCount = 0;
			}
		}
    }

	void DelayShow() {
		ShowRandomAds ();
	}




	/*
	 * 
	 *    Rewarded Ads
		Function:
		ShowRewardedAd: callback will be called right after the ad has been shown
	              showRewardCallback = YourMethod(ShowResult result) {...};
	 * 
	 * 
	 * */
	public void ShowRewardedAd(System.Action<ShowResult> showRewardCallback = null)
	{
		if (!Advertisement.IsReady("rewardedVideo"))
		{ 
			Debug.Log(string.Format("Ads not ready for zone '{0}'", "rewardedVideo"));
			return;
		}

		if (showRewardCallback == null) {
			var options = new ShowOptions { resultCallback = HandleShowResult };

			Advertisement.Show ("rewardedVideo", options);
		} else {
			var options = new ShowOptions {resultCallback = showRewardCallback };

			Advertisement.Show ("rewardedVideo", options);
		}


	}

	void HandleShowResult(ShowResult result)
	{
		switch (result)
		{
		case ShowResult.Finished:
			Debug.Log("The ad was successfully shown.");
			break;
		case ShowResult.Skipped:
			Debug.Log("The ad was skipped before reaching the end.");
			break;
		case ShowResult.Failed:
			Debug.LogError("The ad failed to be shown.");
			break;
		}
	}

	public void ShowCrossPromotionAds() {
		Chartboost.showInterstitial (CBLocation.Default);
	}

	public void CacheCrossPromotionAds() {
		Chartboost.cacheInterstitial (CBLocation.Default);
	}

	public void CheckForCrossPromotionAds() {
		Debug.Log ("Check For Cross Promotion ...");

		if (firstTime) {
			if (Chartboost.hasInterstitial (CBLocation.Default)) {
				ShowCrossPromotionAds ();
				Debug.Log ("Show Cross Promotion Ads");
				adsCPCount = 0;
			} else {
				CacheCrossPromotionAds ();
				adsCPCount = 0;
				StartCoroutine (_DelayShowCrossPromotionAds ());
				Debug.Log ("Cache Cross promotion Ads");
			}

			firstTime = false;
			return;
		}

		adsCPCount++;

		if (adsCrossPromotionEvery == adsCPCount) {
			if (Chartboost.hasInterstitial (CBLocation.Default)) {
				ShowCrossPromotionAds ();
				Debug.Log ("Show Cross Promotion Ads");
				adsCPCount = 0;
			} else {
				CacheCrossPromotionAds ();
				adsCPCount = 0;
				StartCoroutine (_DelayShowCrossPromotionAds ());
				Debug.Log ("Cache Cross promotion Ads");
			}
		}
	}

	IEnumerator _DelayShowCrossPromotionAds() {
		countTryCrossPromotion = 0;
		while (!Chartboost.hasInterstitial (CBLocation.Default)) {

			countTryCrossPromotion++;

			if (countTryCrossPromotion < 30) {
				yield return new WaitForSeconds (1f);
			} else {
				break;
			}
		}

		if (Chartboost.hasInterstitial (CBLocation.Default)) {
			ShowCrossPromotionAds ();
		}
	}
}
