/*
 * Handles a menu button whose role comes from _buttonType. Play loads GamePlay. Leaderboard stores
 * the player's FBId and encoded FBName, then loads GameLeaderboard. Share posts a feed item with
 * the fetched link. When FB.IsLoggedIn is false, FB.Init starts a callback chain (init, login,
 * then request or feed); otherwise the final call is made directly. Start fetches the share link
 * text once and keeps it in Link and PlayerPrefs.
 */
using UnityEngine;
using System.Collections;
using Facebook;
using System.Collections.Generic;
using Facebook.MiniJSON;

public class MenuScript : MonoBehaviour {
	private bool isLoaddedFacebook;
	public enum ButtonType {
		btnPlay,
		btnLeaderboard,
		btnShare
	}
	public ButtonType _buttonType;

	private string LinkName = "Pac Monster";
	private string Link ;
	void Start () {
		StartCoroutine (getlinkApp ());
	}

	IEnumerator getlinkApp(){
		string urlgetlink = "http://links.example/Sharelink/Pacmonster.txt";
		WWW getlinkApp = new WWW (urlgetlink);
		// On error, Link stays null and the stored link keeps its old value.
		yield return getlinkApp;
		if (getlinkApp.error == null) {
			Link = getlinkApp.text;
			PlayerPrefs.SetString("link",Link);
		}
	}
	void Update () {
		// The scene change happens here, on an Update after FBInformation sets the flag, not
		// inside the callback.
		if (isLoaddedFacebook) {
			Application.LoadLevel("GameLeaderboard");
		}
	}
	void OnInitCompleteLeaderboard()
	{
		FB.Login("public_profile,email,user_friends", LoginLeaderboard);
	}

	private void LoginLeaderboard(FBResult result)
	{
		FB.API("me?fields=id,name,picture", HttpMethod.GET, FBInformation);
	}
	
	void FBInformation(FBResult result)
	{
		// Expects a JSON object with id and name keys; the dictionary indexer throws if either is
		// absent.
		var dict = Json.Deserialize(result.Text) as Dictionary<string, object>;
		
		PlayerPrefs.SetString("FBId", dict["id"].ToString());
		PlayerPrefs.SetString("FBName", CodeScript.Encode(dict["name"].ToString()));

		isLoaddedFacebook=true ;
		
	}


	void OnInitCompleteShare()
	{
		FB.Login("public_profile,email,user_friends,publish_actions", LoginShare);
	}
	private void LoginShare(FBResult result)
	{
		FB.Feed(
			linkCaption: string.Empty,
			picture: string.Empty,
			mediaSource: string.Empty,
			linkName: LinkName,
			link: Link,
			toId: string.Empty,
			actionName: string.Empty,
			actionLink: string.Empty,
			reference: string.Empty,
			properties: null,
			callback: ShareCallback
			);
	}
	void ShareCallback (FBResult result)
	{
		if (result.Error == null) {
			AndroidMessage.Create("Share", "Success !");
		}
	}
	void OnHideUnity(bool isGameShown)
	{

	}
	void OnMouseDown(){
		// Pressed scale is 0.6; OnMouseUp restores 0.8.
		gameObject.transform.localScale = new Vector2(0.6f,0.6f);
		if (_buttonType == ButtonType.btnPlay) {
			// Raising the Load canvas to sorting order 4 draws it above lower-ordered canvases
			// while GamePlay loads.
			GameObject.Find("Load").GetComponent<Canvas>().sortingOrder = 4;
			Application.LoadLevel("GamePlay");
		}
		if (_buttonType == ButtonType.btnLeaderboard) {

			if (!FB.IsLoggedIn) {
				FB.Init(OnInitCompleteLeaderboard, OnHideUnity);
			}else {
				// The logged-in path skips init and login and goes straight to FBInformation,
				// requesting only id and name.
				FB.API("me?fields=id,name", HttpMethod.GET, FBInformation);
			}

		}
		if (_buttonType == ButtonType.btnShare) {

			if (!FB.IsLoggedIn) {
				FB.Init(OnInitCompleteShare, OnHideUnity);
			}else {
				FB.Feed(
					linkCaption: string.Empty,
					picture: string.Empty,
					mediaSource: string.Empty,
					linkName: LinkName,
					link: Link,
					toId: string.Empty,
					actionName: string.Empty,
					actionLink: string.Empty,
					reference: string.Empty,
					properties: null,
					callback: ShareCallback
					);
			}

		}
	}
	void OnMouseUp(){
		gameObject.transform.localScale = new Vector2(0.8f,0.8f);
	}
}
