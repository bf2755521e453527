/*
 * Shows saved player stats and connects the player to Facebook for login, profile data, sharing
 * and invites. Awake fills the six info texts from PlayerPrefs. It then initialises the SDK, or
 * logs an app activation if the SDK is already initialised. Login waits 0.5 s before lLogin asks
 * for read permissions. On success, AuthCallback requests the name and gender and starts loading
 * the profile picture. Share and Invite first set mission and daily flags in PlayerPrefs, and
 * Invite falls back to Login when no user is logged in.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using Facebook.Unity;
using UnityEngine.UI;

public class FBSocial : MonoBehaviour
{
	public RawImage pP;
	public Text uN, g;
	/// <summary>
	/// Needs at least six entries, filled in Awake as level, experience, hearts, coins, stars and
	/// moons.
	/// </summary>
	public Text[] info;
	void Awake()
	{
		info [0].text = "Level " + PlayerPrefs.GetInt ("level", 0);
		info [1].text = "EXP  " + PlayerPrefs.GetInt ("exp", 0);
		info [2].text = string.Empty + PlayerPrefs.GetInt ("heart", 5);
		info [3].text = string.Empty + PlayerPrefs.GetInt ("coin", 0);
		info [4].text = string.Empty + PlayerPrefs.GetInt ("star", 0);
		info [5].text = string.Empty + PlayerPrefs.GetInt ("moon", 0);
		if (!FB.IsInitialized)
			FB.Init (InitCallback, OnHideUnity);
		else
			FB.ActivateApp ();
	}

	private void InitCallback()
	{
		if (FB.IsInitialized) {
			// Signal an app activation App Event
			FB.ActivateApp ();
		} else {
			Debug.Log ("Failed to Initialize the Facebook SDK");
		}
	}

	private void OnHideUnity(bool isGameShown)
	{
		// Setting timeScale to 0 stops scaled time while the SDK's interface covers the game.
		if (!isGameShown) {
			// Pause the game - we will need to hide
			Time.timeScale = 0;
		} else {
			// Resume the game - we're getting focus again
			Time.timeScale = 1;
		}
	}

	public void Login()
	{
		Invoke ("lLogin", 0.5f);
	}
								
	public void lLogin()
	{
		var perms = new List<string>(){"public_profile", "email", "user_friends"};
		FB.LogInWithReadPermissions(perms, AuthCallback);
	}
	void AuthCallback(ILoginResult result) {
		if (FB.IsLoggedIn) {
			FB.API ("/me?fields=name", HttpMethod.GET, delegate (IGraphResult graphResult) {
				if (graphResult.ResultDictionary != null) {
					// Only the first key of the result is read, and its value is written to uN.
					// The gender request below writes to g the same way.
					foreach (string key in graphResult.ResultDictionary.Keys) {
						uN.text = graphResult.ResultDictionary [key].ToString();
						break;
					}
				}
			});
			FB.API ("/me?fields=gender", HttpMethod.GET, delegate (IGraphResult graphResult) {
				if (graphResult.ResultDictionary != null) {
					foreach (string key in graphResult.ResultDictionary.Keys) {
						g.text = graphResult.ResultDictionary [key].ToString();
						break;
					}
				}
			});
			StartCoroutine (LoadPicture ());
		} else {
			Debug.Log("User cancelled login");
		}
	}
	IEnumerator LoadPicture()
	{
		WWW request = new WWW("https://graph.facebook.com/" + AccessToken.CurrentAccessToken.UserId + "/picture?type=large&access_token=" + AccessToken.CurrentAccessToken.TokenString);
		Texture2D picture = new Texture2D (100, 100, TextureFormat.DXT1, false);
		// Waits until the download finishes before copying the image into picture.
		yield return request;
		request.LoadImageIntoTexture (picture);
		pP.texture = picture;
		// Shows the middle 66% of the width, from 0.17 to 0.83, at full height.
		pP.uvRect = new Rect (0.17f, 0, 0.66f, 1f);
	}

	public void Share()
	{
		PlayerPrefs.SetInt ("mission1Claimable", 1);
		PlayerPrefs.SetInt ("daily0Met", 1);
		StartCoroutine (iShare ());
	}
	public IEnumerator iShare()
	{
		yield return new WaitForEndOfFrame ();
		FB.ShareLink(
			new System.Uri("https://developers.facebook.com/"),
			"Can you beat me?!",
			"I'm on level " + PlayerPrefs.GetInt ("level", 0) + "; I have " + PlayerPrefs.GetInt("heart", 5) + " Hearts, " + PlayerPrefs.GetInt("coin", 0) + " Coins, " + PlayerPrefs.GetInt("star", 0) + " Stars, " + PlayerPrefs.GetInt("moon", 0) + " Moons.",
			callback: ShareCallback
		);
	}

	void ShareCallback (IShareResult result) {
		// A cancelled share takes this path too.
		if (result.Cancelled || !String.IsNullOrEmpty(result.Error))
		{
			Debug.LogWarning("ShareLink Error: "+result.Error);
		}
	}

	public void Invite()
	{
		PlayerPrefs.SetInt ("mission2Claimable", 1);
		PlayerPrefs.SetInt ("daily1Met", 1);
		// If we're logged in then we can send a request
		if (FB.IsLoggedIn)
		{
			FB.AppRequest (
				"Come play this great game!",
				null,
				null,
				null,
				null,
				null,
				null,
				delegate (IAppRequestResult result){
					Debug.Log(result.RawResult);
				} 
			);
		}
		else
		{
			Login ();
		}

	}
}
