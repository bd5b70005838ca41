/*
 * Checks FacebookHelper against the Facebook stub from the TestFacebook scene: init, login and its
 * permissions, Graph queries for the name and the picture, screenshot upload, and the invite and
 * share dialogs. The stub answers each dialog and API call on the next frame, so tests that call
 * FacebookHelper directly run Engine.Frame before reading results. Presses are read right away, so
 * each press lets that frame pass. Helper methods are called both with and without a callback, so
 * both paths are covered.
 */
using System;
using Facebook.Unity;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class FacebookTests : Play {
	static void Login() {
		Launch("TestFacebook");
		Press("btFBLogin");
	}

	[Fact]
	public void InitActivatesTheAppAndDialogsPauseTheGame() {
		Launch("TestFacebook");
		Assert.True(FB.IsInitialized);
		Assert.Contains("Init succeed!\nFacebook: app activated", Log);
		// Invoking onClick directly runs no frame, so the open dialog's paused time can be seen
		// before the answer restores it.
		Find<Button>("btFBLogin").onClick.Invoke();
		Assert.Equal(0, Time.timeScale);
		Engine.Frame();
		Assert.Equal(1, Time.timeScale);
	}

	[Fact]
	public void LoginShowsThePermissions() {
		Login();
		Assert.Equal("Facebook is login\nPermission:\npublic_profile\nuser_friends", Text("txtInfo"));
		FacebookHelper.instance.LoginForPublish();
		Engine.Frame();
		Assert.Contains("Login for publish succeed", Log);
		ILoginResult answer = null;
		// A second publish login adds publish_actions to the token, since the stub joins the new
		// permissions with those already granted.
		FacebookHelper.instance.LoginForPublish(r => answer = r);
		Engine.Frame();
		Assert.Contains("publish_actions", answer.AccessToken.Permissions);
	}

	[Fact]
	public void NameGreetsTheUser() {
		Login();
		Press("btGetUserName");
		Assert.Equal("Hi ," + Environment.UserName, Text("txtName"));
	}

	[Fact]
	public void ACallBeforeLoginLogsTheError() {
		Launch("TestFacebook");
		// Before login the stub's Graph call fails, so the error is logged and the name stays
		// empty.
		Press("btGetUserName");
		Assert.Contains("GetUserName Error Response:", Log);
		Assert.Equal("", Text("txtName"));
	}

	[Fact]
	public void PictureShowsInTheAvatar() {
		Login();
		Press("btGetUserAvatar");
		// The button asks for a 100-wide picture, while the helper's default call gives a 128-high
		// texture and logs a 50x50 answer.
		Assert.Equal(100, Find<Image>("imgAvatar").sprite.texture.width);
		IGraphResult picture = null;
		FacebookHelper.instance.GetProfilePic(r => picture = r);
		FacebookHelper.instance.GetProfilePic();
		Engine.Frame();
		Assert.Equal(128, picture.Texture.height);
		Assert.Contains("Success Response:\n{\"picture\":\"50x50\"}", Log);
	}

	[Fact]
	public void UploadLogsInForPublishAndShowsThePanel() {
		Launch("TestFacebook");
		Press("btUploadScreenShot");
		// Without any login, upload logs in first, and the panel shows once the upload's answer
		// arrives.
		Assert.Contains("Login for the first time", Log);
		Wait(1);
		Assert.StartsWith("Upload screenshot to Facebook Succeed!\npublish_actions", Text("txtInfo"));
		Assert.True(Shown("panelUploadScore"));
		Press("btOK");
		Assert.False(Shown("panelUploadScore"));
	}

	[Fact]
	public void UploadWithoutPublishPermissionLogsInFirst() {
		Login();
		Press("btUploadScreenShot");
		Assert.Contains("Login for publish_actions", Log);
		Wait(1);
		Assert.StartsWith("Upload screenshot to Facebook Succeed!", Text("txtInfo"));
		Assert.Contains("publish_actions", Text("txtInfo"));
	}

	[Fact]
	public void InviteAndSharesAreConfirmed() {
		Launch("TestFacebook");
		IAppInviteResult invite = null;
		FacebookHelper.instance.InviteFriends();
		FacebookHelper.instance.InviteFriends(r => invite = r);
		FacebookHelper.instance.ShareWithFriends();
		FacebookHelper.instance.ShareWithUsers();
		Engine.Frame();
		Assert.Null(invite.Error);
		Assert.Contains("InviteFriends Succeed!", Log);
		Assert.Contains("ShareWithFriends Succeed!", Log);
		Assert.Contains("ShareWithUsers Succeed!", Log);
	}

	[Fact]
	public void InviteWithALinkThatIsNotAbsoluteThrowsBeforeAnyDialog() {
		Launch("TestFacebook");
		// The link is parsed as an absolute Uri before any dialog opens, so the exception leaves
		// no dialog line in the log.
		FacebookHelper.instance.androidAppLink = "applinks/android";
		Assert.Throws<UriFormatException>(() => FacebookHelper.instance.InviteFriends());
		Assert.DoesNotContain("Facebook: app invite", Log);
	}
}
