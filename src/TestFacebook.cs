/*
 * Drives FacebookHelper from UI buttons and shows the results in the scene. Each handler builds
 * its own callback and passes it to the matching FacebookHelper.instance method, so the helper's
 * logging defaults are bypassed. Results go to txtName, imgAvatar and txtInfo, where SetInfo
 * replaces the text and AddInfo appends a line. After a successful screenshot upload,
 * panelUploadScore stays visible until the OK button hides it.
 */
using Facebook.Unity;
using UnityEngine;
using UnityEngine.UI;

public class TestFacebook : MonoBehaviour {

	[SerializeField]
	private Image imgAvatar;
	[SerializeField]
	private Text txtName;

	[SerializeField]
	private Text txtInfo;

	[SerializeField]
	private GameObject panelUploadScore;

	private void Start() {
		// Hidden at start so that it appears only after a successful upload.
		panelUploadScore.SetActive(false);
	}

	/// <summary>
	/// Depends on FacebookHelper's Awake having run, since instance is null before then.
	/// </summary>
	public void btFBLogin_clicked() {
		FacebookHelper.instance.Login(LoginCallback);
	}


	/// <summary>
	/// Applies the same checks as the helper's LoginCallback but writes to txtInfo: SetInfo resets
	/// the text, then AddInfo appends "Permission:" and one line for each granted permission.
	/// </summary>
	private void LoginCallback(ILoginResult result) {

		if (result == null) {
			SetInfo("Null Response");
			return;
		}

		
		if (!string.IsNullOrEmpty(result.Error)) {
			SetInfo("Error Response:\n" + result.Error);
		}
		else if (result.Cancelled) {
			SetInfo("Cancelled Response:\n" + result.RawResult);


		}
		else if (!string.IsNullOrEmpty(result.RawResult)) {

			if (FB.IsLoggedIn) {
				SetInfo("Facebook is login");

			}
			else {
				SetInfo("Facebook is not login");
			}

			// Print current access token's granted permissions

			AddInfo( "Permission:");
			if (result.AccessToken != null) {
				foreach (string perm in result.AccessToken.Permissions) {
					AddInfo( perm);
				}
			}
		}
		else {
			SetInfo( "Empty Response\n");
		}
	}

	public void btUserInfo_clicked() {
		
	}

	public void btGetUserName_clicked() {
		FacebookDelegate<IGraphResult> _callback = (IGraphResult result) => {
			if (result == null) {
				Debug.Log("GetUserName Null Response");
				return;
			}

			if (!string.IsNullOrEmpty(result.Error)) {
				Debug.Log("GetUserName Error Response:\n" + result.Error);
			}
			else if (result.Cancelled) {
				Debug.Log("GetUserName Cancelled Response:\n" + result.RawResult);
			}
			else if (!string.IsNullOrEmpty(result.RawResult)) {
				txtName.text = "Hi ," + result.ResultDictionary["first_name"];
			}
			else {
				Debug.Log("GetUserName Empty Response\n");
			}
		};

		FacebookHelper.instance.GetUserName(_callback);
	}

	public void btGetUserAvatar_clicked() {
		FacebookDelegate<IGraphResult> _callback = (IGraphResult result) => {
			if (result == null) {
				Debug.Log("GetUserAvatar Null Response");
				return;
			}

			if (!string.IsNullOrEmpty(result.Error)) {
				Debug.Log("GetUserAvatar Error Response:\n" + result.Error);
			}
			else if (result.Cancelled) {
				Debug.Log("GetUserAvatar Cancelled Response:\n" + result.RawResult);
			}
			else if (!string.IsNullOrEmpty(result.RawResult)) {

				Debug.Log("GetUserAvatar succeed : Hi ,");
				// Sprite.Create needs the rectangle to lie inside the texture, so this depends on
				// the 100 by 100 picture GetUserAvatar asks for; the zero pivot puts the origin at
				// the bottom-left.
				imgAvatar.sprite = Sprite.Create(result.Texture, new Rect(0, 0, 100, 100), new Vector2());
			}
			else {
				Debug.Log("GetUserAvatar Empty Response\n");
			}
		};

		FacebookHelper.instance.GetUserAvatar(_callback);
	}

	public void btUploadScreenShot_clicked() {
		FacebookDelegate<IGraphResult> _callback = (IGraphResult result) => {
			// SetInfo clears txtInfo first, so each callback's output starts from "Callback" and
			// the lines below are appended to it.
			SetInfo("Callback"); if (result == null) {
				Debug.Log("Upload screenshot to Facebook failed");
				SetInfo("Upload screenshot to Facebook failed");
				return;
			}

			if (!string.IsNullOrEmpty(result.Error)) {
				Debug.Log("Upload screenshot to Facebook failed");
				SetInfo("Upload screenshot to Facebook failed");
			}
			else if (result.Cancelled) {
				Debug.Log("Upload screenshot to Facebook was Cancelled");
				SetInfo("Upload screenshot to Facebook was Cancelled");
			}
			else {
				Debug.Log("Upload screenshot to Facebook Succeed!");

				SetInfo("Upload screenshot to Facebook Succeed!");

				panelUploadScore.SetActive(true);
			}

			// After any non-null outcome, appends each current permission and then "True" or
			// "False" for the login state.
			if (FB.IsLoggedIn && AccessToken.CurrentAccessToken != null) {
				foreach(string s in AccessToken.CurrentAccessToken.Permissions) {
					AddInfo(s);
				}
			}

			AddInfo(FB.IsLoggedIn.ToString());

		};

		FacebookHelper.instance.UploadScreenShot(_callback);
	}


	public void btOK_clicked() {
		panelUploadScore.SetActive(false);
	}

	private void SetInfo(string info) {
		txtInfo.text = info;
	}

	/// <summary>
	/// Reads and rewrites the whole text each time, so lines build up until the next SetInfo.
	/// </summary>
	private void AddInfo(string info) {
		string strInfo = txtInfo.text;
		strInfo += "\n" + info;
		txtInfo.text = strInfo;
	}
}
