/*
 * Wraps the Facebook Unity SDK in one long-lived component that other scripts reach through the
 * static instance. Awake starts the SDK once. Each public call then forwards to an FB method. It
 * passes either the caller's callback or, when none is given, a built-in callback that only writes
 * the outcome to the Unity log. Uploading a screenshot is the one path with several steps:
 * UploadScreenShot checks the login and the publish_actions permission, logs in for publishing
 * when needed, and then runs TakeScreenshot, which captures the screen and posts it with the
 * caption stored in _screenshotMsg.
 */
using Facebook.Unity;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

public class FacebookHelper : MonoBehaviour {

    /// <summary>
    /// Caption for the next screenshot upload, set by UploadScreenShot or the ScreenshotMsg setter.
    /// TakeScreenshot reads it only when it builds the form, so changing it while an upload waits
    /// on login changes that upload's text.
    /// </summary>
    private string _screenshotMsg;

    /// <summary>
    /// Passed to new Uri in InviteFriends and ShareWithFriends, so it must hold an absolute URI
    /// before either runs or the Uri constructor throws.
    /// </summary>
    public string androidAppLink;

    public string iOsAppLink;

    /// <summary>
    /// Image link given to the invite and feed dialogs; like androidAppLink, it must parse as an
    /// absolute URI.
    /// </summary>
    public string appLinkAvatar;

    /// <summary>
    /// Set by the first Awake; other scripts such as TestFacebook call through it, so it is null
    /// until that Awake has run.
    /// </summary>
    public static FacebookHelper instance = null;

    public delegate void FacebookHelperUploadDelegate(bool succeed);
    /// <summary>
    /// Awake subscribes an empty handler, so the event has at least one listener once Awake has
    /// run.
    /// </summary>
    public event FacebookHelperUploadDelegate ScreenShotUploadEvent;

    /// <summary>
    /// Write-only, but UploadScreenShot overwrites the caption with its msg argument on every call,
    /// so a value set here lasts only until the next upload starts.
    /// </summary>
    public string ScreenshotMsg {
        set { _screenshotMsg = value; }
    }

    /// <summary>
    /// The first instance becomes the shared one and survives scene loads. Later copies are
    /// destroyed and go no further.
    /// </summary>
    void Awake() {
        if (instance == null) {
            instance = this;
            DontDestroyOnLoad(gameObject);
        }
        else if (instance != this) {
            Destroy(gameObject);
            return;
        }

        // Reached only by the surviving instance, since duplicates return above. InitCallback
        // activates the app once the SDK is ready, and OnHideUnity pauses the game while Facebook
        // UI covers it.
        Init(InitCallback, OnHideUnity);

        ScreenShotUploadEvent += FacebookHelper_ScreenShotUploadEvent;
    }

    private void FacebookHelper_ScreenShotUploadEvent(bool succeed) {
  
    }

    /// <summary>
    /// Both delegates may be null; they are handed to FB.Init unchanged.
    /// </summary>
    public void Init(InitDelegate initDel = null, HideUnityDelegate hideUnityDel = null) {
        FB.Init(initDel, hideUnityDel);
    }

    /// <summary>
    /// Requests read permissions only; with no callback, LoginCallback logs the outcome and the
    /// granted permissions.
    /// </summary>
    public void Login(FacebookDelegate<ILoginResult> loginCallback = null) {
        var permissions = new List<string>() {
            "public_profile",
            "user_friends"
        };
        if (loginCallback == null) {
            FB.LogInWithReadPermissions(permissions, LoginCallback);
        } else {
            FB.LogInWithReadPermissions(permissions, loginCallback);
        }
    }

    /// <summary>
    /// The default callback logs the same success line whatever the result holds, including an
    /// error or a cancel.
    /// </summary>
    public void LoginForPublish(FacebookDelegate<ILoginResult> loginCallback = null) {
        if (loginCallback == null) {
            FacebookDelegate<ILoginResult> _loginCallback = (ILoginResult result) => {
                Debug.Log("Login for publish succeed");
            };
            FB.LogInWithPublishPermissions(new List<string>() { "publish_actions" }, _loginCallback);
        } else {
            FB.LogInWithPublishPermissions(new List<string>() { "publish_actions" }, loginCallback);
        }
    }

    /// <summary>
    /// Asks the Graph API for the first_name field only, which is the key that the default callback
    /// and TestFacebook read from a successful result.
    /// </summary>
    public void GetUserName(FacebookDelegate<IGraphResult> callback = null) {
        
        Debug.Log(FB.IsLoggedIn);

        if (callback == null) {
            FacebookDelegate<IGraphResult> _callback = (IGraphResult result) => {
                if (result == null) {
                    Debug.Log("GetUserName Null Response");
                    return;
                }

                // Some platforms return the empty string instead of null.
                if (!string.IsNullOrEmpty(result.Error)) {
                    Debug.Log("GetUserName Error Response:\n" + result.Error);
                }
                else if (result.Cancelled) {
                    Debug.Log("GetUserName Cancelled Response:\n" + result.RawResult);
                }
                else if (!string.IsNullOrEmpty(result.RawResult)) {
                    Debug.Log("GetUserName succeed : Hi ," + result.ResultDictionary["first_name"]);
                }
                else {
                    Debug.Log("GetUserName Empty Response\n");
                }
            };
            FB.API("/me?fields=first_name", HttpMethod.GET, _callback);
        } else {
            FB.API("/me?fields=first_name", HttpMethod.GET, callback);
        }
    }

    /// <summary>
    /// Requests a 100 by 100 square picture; TestFacebook cuts its sprite from a 100 by 100
    /// rectangle of the returned texture, so the two sizes must change together.
    /// </summary>
    public void GetUserAvatar(FacebookDelegate<IGraphResult> callback = null) {

        if (callback == null) {
            FacebookDelegate<IGraphResult> _callback = (IGraphResult result) => {
                if (result == null) {
                    Debug.Log("GetUserAvatar Null Response");
                    return;
                }

                // Some platforms return the empty string instead of null.
                if (!string.IsNullOrEmpty(result.Error)) {
                    Debug.Log("GetUserAvatar Error Response:\n" + result.Error);
                }
                else if (result.Cancelled) {
                    Debug.Log("GetUserAvatar Cancelled Response:\n" + result.RawResult);
                }
                else if (!string.IsNullOrEmpty(result.RawResult)) {
                    
                    Debug.Log("GetUserAvatar succeed : Hi ,");
                }
                else {
                    Debug.Log("GetUserAvatar Empty Response\n");
                }
            };
            FB.API("/me/picture?type=square&height=100&width=100", HttpMethod.GET, _callback);
        } else {
            FB.API("/me/picture?type=square&height=100&width=100", HttpMethod.GET, callback);
        }
    }

    /// <summary>
    /// Logs in with publish_actions and starts TakeScreenshot with screenshotCallback only when the
    /// login gives a non-empty raw result with no error and no cancel; an empty raw result ends
    /// here with nothing logged. A non-null loginCallback replaces this chain, so no screenshot
    /// would follow. UploadScreenShot always passes null.
    /// </summary>
    private void LoginForUploadScore(FacebookDelegate<ILoginResult> loginCallback = null, FacebookDelegate<IGraphResult> screenshotCallback = null) {
        if (loginCallback == null) {
            FacebookDelegate<ILoginResult> _loginCallback = (ILoginResult result) => {
                if (result == null) {
                    Debug.Log("LoginForUploadScore Null Response");
                    
                    return;
                }

                // Some platforms return the empty string instead of null.
                if (!string.IsNullOrEmpty(result.Error)) {
                    Debug.Log("LoginForUploadScore Error Response:\n" + result.Error);
            
                }
                else if (result.Cancelled) {
                    Debug.Log("LoginForUploadScore Cancelled Response:\n" + result.RawResult);  
                }
                else if (!string.IsNullOrEmpty(result.RawResult)) {
                    Debug.Log("LoginForUploadScore succeed");
                    StartCoroutine(TakeScreenshot(screenshotCallback));
                }
               
            };
            FB.LogInWithPublishPermissions(new List<string>() { "publish_actions" }, _loginCallback);
        } else {
            FB.LogInWithPublishPermissions(new List<string>() { "publish_actions" }, loginCallback);
        }
    }

    /// <summary>
    /// Logged in with publish_actions goes straight to the capture. Logged in without that
    /// permission, or not logged in at all, goes through LoginForUploadScore first. On a failed or
    /// cancelled login the flow stops with a log line and callback is never invoked.
    /// </summary>
    public void UploadScreenShot(FacebookDelegate<IGraphResult> callback = null, string msg = "Highscore") {
        _screenshotMsg = msg;
        if (FB.IsLoggedIn) {
            

            // The token is checked for null before its permission list is read.
            if (AccessToken.CurrentAccessToken != null && AccessToken.CurrentAccessToken.Permissions.Contains("publish_actions")) {
                StartCoroutine(TakeScreenshot(callback));
            }
            else {
                Debug.Log("Login for publish_actions");
                LoginForUploadScore(null, callback);
            }
        }
        else {
            Debug.Log("Login for the first time");
            LoginForUploadScore(null, callback);
        }
    }

    /// <summary>
    /// With no callback this asks for the default picture; with a callback it asks for a 128 by 128
    /// square, so the two paths return different sizes.
    /// </summary>
    public void GetProfilePic(FacebookDelegate<IGraphResult> callbackFunc = null) {

        if (callbackFunc == null) {
            FacebookDelegate<IGraphResult> _callback = (IGraphResult result) => {
                if (result == null) {
                    Debug.Log("Null Response");
                    return;
                }

                // Some platforms return the empty string instead of null.
                if (!string.IsNullOrEmpty(result.Error)) {
                    Debug.Log("Error Response:\n" + result.Error);
                }
                else if (result.Cancelled) {
                    Debug.Log("Cancelled Response:\n" + result.RawResult);
                }
                else if (!string.IsNullOrEmpty(result.RawResult)) {
                    Debug.Log("Success Response:\n" + result.RawResult);                  
                }
                else {
                    Debug.Log("Empty Response\n");
                }
            };

            FB.API("/me/picture", HttpMethod.GET, _callback);
        } else {
            FB.API("/me/picture?type=square&height=128&width=128", HttpMethod.GET, callbackFunc);
        }
        
        
    }

    /// <summary>
    /// Invoked by FB.Init when it finishes; ActivateApp runs only if the SDK reports itself
    /// initialised.
    /// </summary>
    void InitCallback() {
        if (FB.IsInitialized) {
            Debug.Log("Init succeed!");
            FB.ActivateApp();
        }
        else  {
            Debug.Log( "Failed to Initialize the Facebook SDK");
        }
    }

    /// <summary>
    /// A timeScale of 0 stops time-scaled updates while Facebook's UI is shown. Resuming sets it to
    /// 1, so any other time scale the game had set is lost.
    /// </summary>
    private void OnHideUnity(bool isGameShown) {
        if (!isGameShown) {
            // Pause the game - we will need to hide
            Time.timeScale = 0;
        }
        else {
            // Resume the game - we're getting focus again
            Time.timeScale = 1;
        }
    }

    /// <summary>
    /// Default callback for Login. The checks run in the order null, error, cancelled, raw result,
    /// so only a result that passes the first three is treated as a login.
    /// </summary>
    void LoginCallback(ILoginResult result) {
  
        if (result == null) {
            Debug.Log("Null Response");
            return;
        }

        // Some platforms return the empty string instead of null.
        if (!string.IsNullOrEmpty(result.Error)) {
            Debug.Log("Error Response:\n" + result.Error);
        }
        else if (result.Cancelled) {
            Debug.Log("Cancelled Response:\n" + result.RawResult);

       
        }
        else if (!string.IsNullOrEmpty(result.RawResult)) {

            if (FB.IsLoggedIn) {
                Debug.Log("Facebook is login");

            }
            else {
                Debug.Log("Facebook is not login");
            }

            // Print current access token's granted permissions

            Debug.Log("Permission:\n");
            foreach (string perm in result.AccessToken.Permissions) {
                Debug.Log(perm + "\n");
            }
        }
        else {
            Debug.Log("Empty Response\n");
        }
    }

    /// <summary>
    /// Waits half a second and then until the end of the frame, because ReadPixels has to run after
    /// rendering finishes to copy the completed screen.
    /// </summary>
    IEnumerator TakeScreenshot(FacebookDelegate<IGraphResult> callback = null) {

        yield return new WaitForSeconds(0.5f);
        yield return new WaitForEndOfFrame();
        // Create a texture the size of the screen, RGB24 format
        int width = Screen.width;
        int height = Screen.height;
        // RGB24 has no alpha, so the PNG is opaque. The size comes from Screen at capture time;
        // for example, 1920 by 1080 gives 1920*1080*3 = 6,220,800 bytes of pixels before encoding.
        Texture2D tex = new Texture2D(width, height, TextureFormat.RGB24, false);

        // Read screen contents into the texture
        tex.ReadPixels(new Rect(0, 0, width, height), 0, 0);
        tex.Apply();

        byte[] screenshot = tex.EncodeToPNG();
        // Textures are not garbage collected, so without Destroy each upload would leave a
        // screen-sized texture behind; the PNG bytes are already copied out.
        Destroy(tex);
        var wwwForm = new WWWForm();
        // The form carries the PNG under "image" and the stored caption under "message", and is
        // sent as the body of the POST below.
        wwwForm.AddBinaryData("image", screenshot, "InteractiveConsole.png");
        wwwForm.AddField("message", _screenshotMsg);

        if (callback == null) {
            // Unlike the other default callbacks, this one has no raw-result check, so an empty
            // raw result is logged as success.
            FacebookDelegate<IGraphResult> _callback = (IGraphResult result) => {
                if (result == null) {
                    
                    Debug.Log("Upload screenshot to Facebook failed");

                    return;
                }

                // Some platforms return the empty string instead of null.
                if (!string.IsNullOrEmpty(result.Error)) {
                  
                    Debug.Log("Upload screenshot to Facebook failed");
                }
                else if (result.Cancelled) {
                
                    Debug.Log("Upload screenshot to Facebook was Cancelled");
                }               
                else {
                 
                    Debug.Log("Upload screenshot to Facebook Succeed!");

                  
                }
                
            };

            FB.API("me/photos", HttpMethod.POST, _callback, wwwForm);
        }
        else {
            FB.API("me/photos", HttpMethod.POST, callback, wwwForm);
        }
    }

    /// <summary>
    /// Opens the mobile app invite dialog with androidAppLink as the app link; both links are
    /// parsed into Uri objects on each call.
    /// </summary>
    public void InviteFriends(FacebookDelegate<IAppInviteResult> callback = null) {
        if (callback == null) {
            FacebookDelegate<IAppInviteResult> _callback = (IAppInviteResult result) => {

                if (result == null) {
                   
                    Debug.Log("InviteFriends failed");

                    return;
                }

                if (!string.IsNullOrEmpty(result.Error)) {
                
                    Debug.Log("InviteFriends failed");
                }
                else if (result.Cancelled) {
                
                    Debug.Log("InviteFriends Cancelled");
                }
             
                else {
                    
                    Debug.Log("InviteFriends Succeed!");
                }
              
            };
            FB.Mobile.AppInvite(new Uri(androidAppLink), new Uri(appLinkAvatar), _callback);
        } else {
            FB.Mobile.AppInvite(new Uri(androidAppLink), new Uri(appLinkAvatar), callback);
        }
    }

    /// <summary>
    /// Shares a feed post with a fixed title, caption and description; empty strings go in the
    /// first and seventh arguments.
    /// </summary>
    public void ShareWithFriends(FacebookDelegate<IShareResult> callback = null) {
        if (callback == null) {
            FacebookDelegate<IShareResult> _callback = (IShareResult result) => {
                if (result == null) {
                    Debug.Log("ShareWithFriends failed");
                    return;
                }

                if (!string.IsNullOrEmpty(result.Error)) {
                    Debug.Log("ShareWithFriends failed");
                }
                else if (result.Cancelled) {
                    Debug.Log("ShareWithFriends Cancelled");
                }
                else {
                    Debug.Log("ShareWithFriends Succeed!");
                }
            };

            FB.FeedShare(string.Empty, new Uri(androidAppLink), "This is the title",
            "This is the caption", "Check out this game", new Uri(appLinkAvatar), string.Empty, _callback);
        } else {
            FB.FeedShare(string.Empty, new Uri(androidAppLink), "This is the title",
           "This is the caption", "Check out this game", new Uri(appLinkAvatar), string.Empty, callback);
        }
        
    }

    /// <summary>
    /// Sends an app request with a fixed message, and the "app_users" filter limits the picker to
    /// people who already use the app; the null arguments leave the remaining options unset.
    /// </summary>
    public void ShareWithUsers(FacebookDelegate<IAppRequestResult> callback = null) {
        if (callback == null) {
            FacebookDelegate<IAppRequestResult> _callback = (IAppRequestResult result) => {
                if (result == null) {
                    Debug.Log("ShareWithUsers failed");
                    return;
                }

                if (!string.IsNullOrEmpty(result.Error)) {
                 
                    Debug.Log("ShareWithUsers failed");
                }
                else if (result.Cancelled) {
                   
                    Debug.Log("ShareWithUsers Cancelled");
                }
                else {
                  
                    Debug.Log("ShareWithUsers Succeed!");
                }
            };

            FB.AppRequest("Come play this great game!", null, new List<object>() { "app_users" }, null, null, null, null, _callback);
        } else {
            FB.AppRequest("Come play this great game!", null, new List<object>() { "app_users" }, null, null, null, null, callback);
        }
        
    }
}
