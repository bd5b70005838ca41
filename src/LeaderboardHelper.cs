using UnityEngine;

public class LeaderboardHelper : MonoBehaviour {

	[SerializeField]
	private string leaderboardID;

	public static LeaderboardHelper instance = null;

	void Awake() {
		if (instance == null) {
			instance = this;
			DontDestroyOnLoad (gameObject);
		} else if (instance != this) {
			Destroy (gameObject);
		}
	}

	// Use this for initialization
	void Start () {
		Social.localUser.Authenticate (OnAuthenticated);
	}

	void OnAuthenticated(bool success) {
		Debug.Log ("Authenticate : " + success);
	}

	public void OnAddScoreToLeaderBorad(int score) {
		Social.ReportScore (score, leaderboardID, (bool success) => {
			Debug.Log ("Report score " + score + " : " + success);
		});
	}

	public void OnShowLeaderBoard() {
		if (Social.localUser.authenticated) {
			Social.ShowLeaderboardUI ();
		} else {
			Social.localUser.Authenticate ((bool success) => {
				if (success) {
					Social.ShowLeaderboardUI ();
				}
			});
		}
	}
}
