/*
 * Handles taps on the sprite buttons of the in-game pause, options, shop and game-over overlay:
 * pressing shrinks a button, and releasing restores it and runs the action chosen by _buttonType.
 * Panels are shown and hidden by setting the y scale of named scene objects to 1 or 0 rather than
 * by activating them. Pause saves Time.timeScale into the static timeScale and sets it to zero,
 * and Resume puts it back, so Resume relies on an earlier Pause. Share and Free post to the
 * Facebook feed, first running Init, then Login, then Feed when not logged in. A successful Free
 * post changes PacmanScript's static state to continue play.
 */
using UnityEngine;
using Facebook.MiniJSON;
using Facebook;

public class PlayerUIScript : MonoBehaviour
{
	/// <summary>
	/// Game speed saved by Pause and restored by Resume; it is static so the resume button's
	/// instance can read what the pause button's instance stored.
	/// </summary>
	public static float timeScale;
	/// <summary>
	/// Set per button object; selects which branch of OnMouseUp runs on release.
	/// </summary>
	public ButtonType _buttonType;

	public enum ButtonType
	{
		btnPause,
		btnPlayAgain,
		btnHome,
		btnShare,
		btnBuy,
		btnResume,
		btnOption,
		btnBack,
		btnEffect,
		btnMusic,
		btnBackBuy,
		btnFree,
		btn1Do,
		btn2Do,
		btn3Do
	}

	// Use this for initialization
	void Start()
	{
	}

	/// <summary>
	/// Press feedback: the two-argument Vector3 constructor gives 0.8 on x and y and 0 on z.
	/// </summary>
	void OnMouseDown(){
		this.gameObject.transform.localScale = new Vector3(0.8f, 0.8f);
	}

	/// <summary>
	/// Each check below is a separate if, but a button has one _buttonType, so only one branch runs
	/// per release.
	/// </summary>
	void OnMouseUp(){
		this.gameObject.transform.localScale = new Vector3(1f, 1f);

		// A press while already paused is ignored; otherwise the saved speed would become 0 and
		// Resume would leave the game frozen.
		if (_buttonType == ButtonType.btnPause && Time.timeScale != 0) {
			PacmanScript.bannerView.Show();
			
			// Pause layout: the overlay root, sao, txt, resume, home, option, Buy and Free are
			// shown; the game-over image, play, settings, share, back and purchase buttons are
			// flattened to zero height.
			GameObject.Find("GameOver").transform.localScale = new Vector3(1f, 1f, 1f);
			GameObject.Find("gameover").transform.localScale = new Vector3(1f, 0f, 1f);
			GameObject.Find("sao").transform.localScale = new Vector3(1f, 1f, 1f);
			GameObject.Find("txt").transform.localScale = new Vector3(1f, 1f, 1f);
			GameObject.Find("ImgBuy").transform.localScale = new Vector3(0.7f, 0f, 1f);
			GameObject.Find("resume").transform.localScale = new Vector3(1f, 1f, 1f);
			GameObject.Find("play").transform.localScale = new Vector3(1f, 0f, 1f);
			GameObject.Find("music").transform.localScale = new Vector3(1f, 0f, 1f);
			GameObject.Find("home").transform.localScale = new Vector3(1f, 1f, 1f);
			GameObject.Find("effect").transform.localScale = new Vector3(1f, 0f, 1f);
			GameObject.Find("share").transform.localScale = new Vector3(1f, 0f, 1f);
			GameObject.Find("option").transform.localScale = new Vector3(1f, 1f, 1f);
			GameObject.Find("back").transform.localScale = new Vector3(1f, 0f, 1f);
			GameObject.Find("1do").transform.localScale = new Vector3(1f, 0f, 1f);
			GameObject.Find("2do").transform.localScale = new Vector3(1f, 0f, 1f);
			GameObject.Find("3do").transform.localScale = new Vector3(1f, 0f, 1f);
			GameObject.Find("Buy").transform.localScale = new Vector3(1f, 1f, 1f);
			GameObject.Find("BackBuy").transform.localScale = new Vector3(1f, 0f, 1f);
			GameObject.Find("Free").transform.localScale = new Vector3(1f, 1f, 1f);

			// Saved before zeroing; for example, at speed 1.5 timeScale becomes 1.5 and Resume
			// restores 1.5.
			timeScale = Time.timeScale;
			Time.timeScale = 0f;
			// Also sets PacmanScript.playerMove to 0, which Resume sets back to 0.1.
			PacmanScript.playerMove = 0f;
		}

		if (_buttonType == ButtonType.btnResume) {
			PacmanScript.bannerView.Hide();

			// Only the overlay root is flattened; child scales are left for the next panel change
			// to set.
			GameObject.Find("GameOver").transform.localScale = new Vector3(1f, 0f, 1f);
			Time.timeScale = timeScale;
			PacmanScript.playerMove = 0.1f;
		}

		if (_buttonType == ButtonType.btnPlayAgain) {
			// Static fields outlive LoadLevel, so the banner is destroyed by id and its reference
			// cleared before the scene reloads.
			SA_Singleton<AndroidAdMobController>.instance.DestroyBanner(PacmanScript.bannerView.id);
			PacmanScript.bannerView = null;
			Application.LoadLevel(Application.loadedLevelName);
		}

		if (_buttonType == ButtonType.btnHome) {
			SA_Singleton<AndroidAdMobController>.instance.DestroyBanner(PacmanScript.bannerView.id);
			PacmanScript.bannerView = null;
			Application.LoadLevel("GameMenu");
		}

		if (_buttonType == ButtonType.btnShare) {
			// When not logged in, the chain is OnInitCompleteShare, then LoginShare, then Feed,
			// then ShareCallback; otherwise Feed is called directly with the link stored under
			// "link" in PlayerPrefs.
			if (!FB.IsLoggedIn) {
				FB.Init(OnInitCompleteShare, OnHideUnity, null);
			} else {
				FB.Feed(string.Empty, PlayerPrefs.GetString("link"), "Pac Monster", string.Empty, string.Empty, string.Empty, string.Empty, string.Empty, string.Empty, string.Empty, null, ShareCallback);
			}

			PacmanScript.bannerView.Hide();
		}

		// Option swaps resume, home and option for music, effect and back; Back below reverses
		// exactly these six.
		if (_buttonType == ButtonType.btnOption) {
			GameObject.Find("resume").transform.localScale = new Vector3(1f, 0f, 1f);
			GameObject.Find("music").transform.localScale = new Vector3(1f, 1f, 1f);
			GameObject.Find("home").transform.localScale = new Vector3(1f, 0f, 1f);
			GameObject.Find("effect").transform.localScale = new Vector3(1f, 1f, 1f);
			GameObject.Find("option").transform.localScale = new Vector3(1f, 0f, 1f);
			GameObject.Find("back").transform.localScale = new Vector3(1f, 1f, 1f);
		}

		if (_buttonType == ButtonType.btnBack) {
			GameObject.Find("resume").transform.localScale = new Vector3(1f, 1f, 1f);
			GameObject.Find("music").transform.localScale = new Vector3(1f, 0f, 1f);
			GameObject.Find("home").transform.localScale = new Vector3(1f, 1f, 1f);
			GameObject.Find("effect").transform.localScale = new Vector3(1f, 0f, 1f);
			GameObject.Find("option").transform.localScale = new Vector3(1f, 1f, 1f);
			GameObject.Find("back").transform.localScale = new Vector3(1f, 0f, 1f);
		}

		if (_buttonType == ButtonType.btnEffect) {
			// The flag is stored as 0 or 1; any value other than 1, including a missing key read
			// as 0, switches it on, so the first press shows the tick.
			if (PlayerPrefs.GetInt("effect") == 1) {
				PlayerPrefs.SetInt("effect", 0);
				GameObject.Find("effectTick").GetComponent<SpriteRenderer>().enabled = false;
			} else {
				PlayerPrefs.SetInt("effect", 1);
				GameObject.Find("effectTick").GetComponent<SpriteRenderer>().enabled = true;
			}
		}

		if (_buttonType == ButtonType.btnMusic) {
			if (PlayerPrefs.GetInt("music") == 1) {
				PlayerPrefs.SetInt("music", 0);
				GameObject.Find("musicTick").GetComponent<SpriteRenderer>().enabled = false;
			} else {
				PlayerPrefs.SetInt("music", 1);
				GameObject.Find("musicTick").GetComponent<SpriteRenderer>().enabled = true;
			}
		}

		// Shop layout: ImgBuy at 0.7, the three purchase buttons and BackBuy are shown, and
		// everything else, including sao and txt, is hidden.
		if (_buttonType == ButtonType.btnBuy) {
			PacmanScript.bannerView.Hide();

			GameObject.Find("GameOver").transform.localScale = new Vector3(1f, 1f, 1f);
			GameObject.Find("gameover").transform.localScale = new Vector3(1f, 0f, 1f);
			GameObject.Find("sao").transform.localScale = new Vector3(1f, 0f, 1f);
			GameObject.Find("txt").transform.localScale = new Vector3(1f, 0f, 1f);
			GameObject.Find("ImgBuy").transform.localScale = new Vector3(0.7f, 0.7f, 1f);
			GameObject.Find("resume").transform.localScale = new Vector3(1f, 0f, 1f);
			GameObject.Find("play").transform.localScale = new Vector3(1f, 0f, 1f);
			GameObject.Find("music").transform.localScale = new Vector3(1f, 0f, 1f);
			GameObject.Find("home").transform.localScale = new Vector3(1f, 0f, 1f);
			GameObject.Find("effect").transform.localScale = new Vector3(1f, 0f, 1f);
			GameObject.Find("share").transform.localScale = new Vector3(1f, 0f, 1f);
			GameObject.Find("option").transform.localScale = new Vector3(1f, 0f, 1f);
			GameObject.Find("back").transform.localScale = new Vector3(1f, 0f, 1f);
			GameObject.Find("1do").transform.localScale = new Vector3(1f, 1f, 1f);
			GameObject.Find("2do").transform.localScale = new Vector3(1f, 1f, 1f);
			GameObject.Find("3do").transform.localScale = new Vector3(1f, 1f, 1f);
			GameObject.Find("Buy").transform.localScale = new Vector3(1f, 0f, 1f);
			GameObject.Find("BackBuy").transform.localScale = new Vector3(1f, 1f, 1f);
		}

		// Returns to the pause layout but picks play or resume from PacmanScript flags, and also
		// shows share. When isPlayerDie is true, neither resume nor play is touched and each keeps
		// its previous scale.
		if (_buttonType == ButtonType.btnBackBuy) {
			GameObject.Find("GameOver").transform.localScale = new Vector3(1f, 1f, 1f);
			GameObject.Find("gameover").transform.localScale = new Vector3(1f, 0f, 1f);
			GameObject.Find("sao").transform.localScale = new Vector3(1f, 1f, 1f);
			GameObject.Find("txt").transform.localScale = new Vector3(1f, 1f, 1f);
			GameObject.Find("ImgBuy").transform.localScale = new Vector3(0.7f, 0f, 1f);
			if (!PacmanScript.isPlayerDie && PacmanScript.isOutBullet) {
				GameObject.Find("resume").transform.localScale = new Vector3(1f, 0f, 1f);
				GameObject.Find("play").transform.localScale = new Vector3(1f, 1f, 1f);
			}
			if (!PacmanScript.isPlayerDie && !PacmanScript.isOutBullet) {
				GameObject.Find("resume").transform.localScale = new Vector3(1f, 1f, 1f);
				GameObject.Find("play").transform.localScale = new Vector3(1f, 0f, 1f);
			}
			GameObject.Find("music").transform.localScale = new Vector3(1f, 0f, 1f);
			GameObject.Find("home").transform.localScale = new Vector3(1f, 1f, 1f);
			GameObject.Find("effect").transform.localScale = new Vector3(1f, 0f, 1f);
			GameObject.Find("share").transform.localScale = new Vector3(1f, 1f, 1f);
			GameObject.Find("option").transform.localScale = new Vector3(1f, 0f, 1f);
			GameObject.Find("back").transform.localScale = new Vector3(1f, 0f, 1f);
			GameObject.Find("1do").transform.localScale = new Vector3(1f, 0f, 1f);
			GameObject.Find("2do").transform.localScale = new Vector3(1f, 0f, 1f);
			GameObject.Find("3do").transform.localScale = new Vector3(1f, 0f, 1f);
			GameObject.Find("Buy").transform.localScale = new Vector3(1f, 1f, 1f);
			GameObject.Find("BackBuy").transform.localScale = new Vector3(1f, 0f, 1f);
		}

		if (_buttonType == ButtonType.btn1Do) {
			// The product id string is passed as it stands; the purchase result is handled outside
			// this class.
			SA_Singleton<AndroidInAppPurchaseManager>.instance.purchase("099");
		}

		if (_buttonType == ButtonType.btn2Do) {
			SA_Singleton<AndroidInAppPurchaseManager>.instance.purchase("199");
		}

		if (_buttonType == ButtonType.btn3Do) {
			SA_Singleton<AndroidInAppPurchaseManager>.instance.purchase("299");
		}

		if (_buttonType == ButtonType.btnFree) {
			// Only the exact string "T" allows the reward; any other returned text is shown to the
			// player after "You need wait". The time is stored before the post, so an attempt
			// counts even if the post later fails.
			string TIME = CodeScript.TimeReturn();
			if (TIME == "T") {
				PlayerPrefs.SetString("time", System.DateTime.Now.ToString());
				if (!FB.IsLoggedIn) {
					FB.Init(OnInitCompleteFree, OnHideUnity, null);
				} else {
					FB.Feed(string.Empty, PlayerPrefs.GetString("link"), "Pac Monster", string.Empty, string.Empty, string.Empty, string.Empty, string.Empty, string.Empty, string.Empty, null, FreeCallback);
				}
			} else {
				AndroidMessage.Create("Fails !", "You need wait " + TIME);
			}
			PacmanScript.bannerView.Hide();
		}
	}

	/// <summary>
	/// The permission list requested at login includes publish_actions.
	/// </summary>
	private void OnInitCompleteShare()
	{
		FB.Login("public_profile,email,user_friends,publish_actions", LoginShare);
	}

	/// <summary>
	/// Posts the feed without inspecting the login result.
	/// </summary>
	private void LoginShare(FBResult result)
	{
		FB.Feed(string.Empty, PlayerPrefs.GetString("link"), "Pac Monster", string.Empty, string.Empty, string.Empty, string.Empty, string.Empty, string.Empty, string.Empty, null, ShareCallback);
	}

	/// <summary>
	/// Only a result with no error shows a message; errors produce no feedback.
	/// </summary>
	private void ShareCallback(FBResult result)
	{
		if (result.Error == null) {
			AndroidMessage.Create("Share", "Success !");
		}
	}

	private void OnInitCompleteFree()
	{
		FB.Login("public_profile,email,user_friends,publish_actions", LoginFree);
	}

	private void LoginFree(FBResult result)
	{
		FB.Feed(string.Empty, PlayerPrefs.GetString("link"), "Pac Monster", string.Empty, string.Empty, string.Empty, string.Empty, string.Empty, string.Empty, string.Empty, null, FreeCallback);
	}

	/// <summary>
	/// On success: adds 10 to sodan, clears the stop and out-of-bullet flags, restores movement,
	/// sets speed to 1.5 rather than the saved timeScale, and hides the overlay.
	/// </summary>
	private void FreeCallback(FBResult result)
	{
		if (result.Error == null) {
			PacmanScript.isStopMove = false;
			PacmanScript.isOutBullet = false;
			PacmanScript.sodan += 10;
			PacmanScript.playerMove = 0.1f;
			PacmanScript.isShowOutBullet = false;
			Time.timeScale = 1.5f;

			GameObject.Find("GameOver").transform.localScale = new Vector3(1f, 0f, 1f);
		}
	}

	/// <summary>
	/// Required by the FB.Init signature; takes no action.
	/// </summary>
	private void OnHideUnity(bool isGameShown)
	{
	}
}
