// Stands in for the Facebook SDK for Unity (Facebook.Unity). A plain stand-in, not the product:
// every dialog is answered on the next frame by a user who accepts, and the Graph API knows a few queries.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;
using UnityEngine;

namespace Facebook.Unity {
	public delegate void InitDelegate();
	public delegate void HideUnityDelegate(bool isUnityShown);
	public delegate void FacebookDelegate<T>(T result) where T : IResult;

	public enum HttpMethod { GET, POST, DELETE }

	public interface IResult {
		string Error { get; }
		bool Cancelled { get; }
		string RawResult { get; }
		IDictionary<string, object> ResultDictionary { get; }
	}

	public interface ILoginResult : IResult {
		AccessToken AccessToken { get; }
	}

	public interface IGraphResult : IResult {
		Texture2D Texture { get; }
	}

	public interface IShareResult : IResult { }
	public interface IAppRequestResult : IResult { }
	public interface IAppInviteResult : IResult { }

	internal class Result : ILoginResult, IGraphResult, IShareResult, IAppRequestResult, IAppInviteResult {
		public string Error { get; set; }
		public bool Cancelled { get; }
		public string RawResult { get; set; }
		public IDictionary<string, object> ResultDictionary { get; } = new Dictionary<string, object>();
		public AccessToken AccessToken { get; set; }
		public Texture2D Texture { get; set; }
	}

	public class AccessToken {
		public static AccessToken CurrentAccessToken;
		public IEnumerable<string> Permissions { get; set; }
	}

	public static class FB {
		static HideUnityDelegate hide;
		static int photos;

		public static bool IsInitialized { get; private set; }

		public static bool IsLoggedIn => AccessToken.CurrentAccessToken != null;

		public static void Init(InitDelegate onInitComplete = null, HideUnityDelegate onHideUnity = null) {
			if (IsInitialized) {
				Debug.LogWarning("FB.Init() has already been called.  You only need to call this once and only once.");
				return;
			}
			IsInitialized = true;
			hide = onHideUnity;
			onInitComplete?.Invoke();
		}

		/// <summary>
		/// The SDK sends an app activation event to Facebook; this stub only writes a log line.
		/// </summary>
		public static void ActivateApp() {
			Debug.Log("Facebook: app activated");
		}

		public static void LogInWithReadPermissions(IEnumerable<string> permissions, FacebookDelegate<ILoginResult> callback) {
			Dialog("login asking for " + string.Join(", ", permissions), callback, () => {
				AccessToken t = AccessToken.CurrentAccessToken;
				string[] p = (t == null ? new string[0] : t.Permissions).Union(permissions).ToArray();
				AccessToken.CurrentAccessToken = new AccessToken { Permissions = p };
				return new Result { AccessToken = AccessToken.CurrentAccessToken, RawResult = "{\"granted_permissions\":\"" + string.Join(",", p) + "\"}" };
			});
		}

		/// <summary>
		/// The SDK asks the user for publish permissions in its own login dialog, but this stub
		/// grants them through the same path as a read login.
		/// </summary>
		public static void LogInWithPublishPermissions(IEnumerable<string> permissions, FacebookDelegate<ILoginResult> callback) {
			LogInWithReadPermissions(permissions, callback);
		}

		/// <summary>
		/// The SDK sends each request to the Graph API; this stub answers from fixed data and
		/// reports every other query as unsupported.
		/// </summary>
		public static void API(string query, HttpMethod method, FacebookDelegate<IGraphResult> callback = null, WWWForm formData = null) {
			Debug.Log("Facebook API: " + method + " " + query);
			int P(string name) {
				Match m = Regex.Match(query, "[?&]" + name + "=(\\d+)");
				return m.Success ? int.Parse(m.Groups[1].Value) : 50;
			}
			Result r = new Result();
			if (!IsLoggedIn) {
				r.Error = "An active access token must be used to query information about the current user.";
			} else if (query == "/me?fields=first_name") {
				r.ResultDictionary["first_name"] = Environment.UserName;
				r.RawResult = "{\"first_name\":\"" + Environment.UserName + "\"}";
			} else if (query.StartsWith("/me/picture")) {
				r.Texture = new Texture2D(P("width"), P("height"));
				r.RawResult = "{\"picture\":\"" + r.Texture.width + "x" + r.Texture.height + "\"}";
			} else if (method == HttpMethod.POST && query == "me/photos" && formData != null && formData.data.ContainsKey("image")) {
				if (!AccessToken.CurrentAccessToken.Permissions.Contains("publish_actions")) {
					r.Error = "(#200) Requires extended permission: publish_actions";
				} else {
					r.ResultDictionary["id"] = (++photos).ToString();
					r.RawResult = "{\"id\":\"" + photos + "\"}";
				}
			} else {
				r.Error = "Unsupported request: " + method + " " + query;
			}
			Engine.Later(() => callback?.Invoke(r));
		}

		public static void FeedShare(string toId, Uri link, string linkName, string linkCaption, string linkDescription, Uri picture, string mediaSource, FacebookDelegate<IShareResult> callback) {
			Dialog("feed share of " + link + " \"" + linkName + "\"", callback);
		}

		public static void AppRequest(string message, IEnumerable<string> to, IEnumerable<object> filters, IEnumerable<string> excludeIds, int? maxRecipients, string data, string title, FacebookDelegate<IAppRequestResult> callback) {
			Dialog("app request \"" + message + "\"", callback);
		}

		public static class Mobile {
			public static void AppInvite(Uri appLinkUrl, Uri previewImageUrl = null, FacebookDelegate<IAppInviteResult> callback = null) {
				Dialog("app invite to " + appLinkUrl, callback);
			}
		}

		// The SDK's view covers the game, then the user's answer comes back on the next frame.
		static void Dialog<T>(string what, FacebookDelegate<T> callback, Func<Result> answer = null) where T : IResult {
			Debug.Log("Facebook: " + what);
			hide?.Invoke(false);
			Engine.Later(() => {
				hide?.Invoke(true);
				Result r = answer != null ? answer() : new Result { RawResult = "{\"success\":true}" };
				// This stub never sets Cancelled, so no answer counts as cancelled, though an SDK
				// user can cancel a dialog.
				callback?.Invoke((T)(object)r);
			});
		}
	}
}
