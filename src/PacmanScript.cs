/*
 * Runs one round of the game from the player object. Start resets the shared static counters,
 * scatters scenery, spawns the first enemy and schedules recurring spawns. Each frame, Update
 * moves the player back and forth between x = ±3.2, fires on a touch or on Space, refreshes the
 * HUD and best score, and watches for game over. Shot spends sodan2 first, firing two dan, and
 * otherwise spends sodan, firing one. endShot and endShot2 restore movement afterwards. When
 * isDead or isOutBullet becomes true, Update opens the game-over panel by rescaling named scene
 * objects and sets Time.timeScale to 0.
 */
using UnityEngine;
using System;
using UnityEngine.UI;
public class PacmanScript : MonoBehaviour {
	public GameObject dan, camap, hama, robot, nam, nam1, nhen, playerDie, co, co2, may1, may2, homdan,needBullet,BgWarning;
	public Text txtdan,txtdiem,txtdan2,txtScore,txtBest;
	public GameObject[] stars;
	public GameObject warning,bullet2;
	private Animator animator;
	/// <summary>
	/// Counts calls to createMonsters; every 15th call spawns nhen instead of a random enemy.
	/// </summary>
	private int luotquai;
	/// <summary>
	/// Makes the needBullet popup spawn only once each time the low-sodan warning turns on.
	/// </summary>
	private bool isShowNeedBullet;
	/// <summary>
	/// isShowDeadMenu latches so the isDead branch in Update runs once per round.
	/// </summary>
	private bool isShowDeadMenu,isDie;
	public static bool isNhen,isPlayerDie,isOutBullet,isShowOutBullet;
	/// <summary>
	/// These statics keep their values across scene loads, so Start resets each one for a new
	/// round.
	/// </summary>
	public static int soquaichet,diemPer = 5,dantrung=0;
	public static int sodan = 5;
	public static int sodan2=0;
	public static int diem;
	public static bool isShot,isStopMove = false,isDead = false;
	private string adUnitIdBanner = "ca-app-pub-0000000000000000/0000000000";
	private string adUnitIdFull = "ca-app-pub-0000000000000000/0000000000";
	public static GoogleMobileAdBanner bannerView;
	/// <summary>
	/// playerMove is the current horizontal step; playerMove2 keeps the last nonzero direction
	/// while the player is halted to shoot or by a held touch.
	/// </summary>
	public static float playerMove,playerMove2;
	/// <summary>
	/// Not reset in Start, so it keeps counting across rounds; every third game over shows an
	/// interstitial.
	/// </summary>
	public static int showAdsCount;
	void Awake()
	{
		
		// Awake runs before Start, so InAppScript is initialised before the round setup.
		InAppScript.init();
	}
	void Start () {
		AndroidGoogleAnalytics.instance.SendView("Play Pac Monster");
		RequestBanner();
		RequestInterstitial();
		animator = GetComponent<Animator>();
		// Seeds the encoded best score with "0" on first run, so the Convert.ToInt32 in Update has
		// a value to parse.
		if(PlayerPrefs.GetString("best") == null || PlayerPrefs.GetString("best") == string.Empty)
		{
			PlayerPrefs.SetString("best",CodeScript.Encode("0"));
		}
		// Settings are stored as 1 for on; any other value, including the missing-key default of
		// 0, hides the tick.
		int music = PlayerPrefs.GetInt("music");
		if(music == 1)
		{
			GameObject.Find("musicTick").GetComponent<SpriteRenderer>().enabled = true;
		}
		else
		{
			GameObject.Find("musicTick").GetComponent<SpriteRenderer>().enabled = false;
		}
		int effect= PlayerPrefs.GetInt("effect");
		if(effect == 1)
		{
			GameObject.Find("effectTick").GetComponent<SpriteRenderer>().enabled = true;
		}
		else
		{
			GameObject.Find("effectTick").GetComponent<SpriteRenderer>().enabled = false;
		}
		// Int Range excludes the upper bound, so the first may1 and may2 appear after 10 to 19
		// seconds; after that, each rescheduls itself.
		int maytime1 = UnityEngine.Random.Range(10,20);
		Invoke("createMay1",maytime1);
		int maytime2 = UnityEngine.Random.Range(10,20);
		Invoke("createMay2",maytime2);
		// Scatters three co and two co2 instances at random points within x ±3 and y ±5.
		for(int i=0;i<3;i++)
		{
			float x1 = UnityEngine.Random.Range(-3f,3f);
			float y1 = UnityEngine.Random.Range(-5f,5f);
			Instantiate (co, new Vector3 (x1,y1), Quaternion.identity);
		}
		for(int i=0;i<2;i++)
		{
			float x1 = UnityEngine.Random.Range(-3f,3f);
			float y1 = UnityEngine.Random.Range(-5f,5f);
			Instantiate (co2, new Vector3 (x1,y1), Quaternion.identity);
		}
		// A round starts with 8 sodan, overriding the field initializer of 5.
		sodan = 8;
		sodan2 = 0;
		luotquai = 0;

		soquaichet = 0;
		diem = 0;
		diemPer = 5;
		dantrung = 0;
		playerMove = 0.1f;
		isShot =false;
		isNhen = false;
		isPlayerDie = false;
		isOutBullet= false;
		isShowOutBullet = false;
		isShowDeadMenu = false;
		isStopMove = false;
		isDead = false;
		// The round starts at 1.5x speed; createMonsters raises it by 0.03 per call.
		Time.timeScale = 1.5f;
		// Zero scale hides the game-over panel; Update sets the scale back to 1 to show it.
		GameObject.Find("GameOver").transform.localScale = new Vector3(0f,0f,0f);
		createMonsters();
		// Extra enemies from createMonster2 first appear after 30 s, then every 40 s of scaled
		// time.
		InvokeRepeating("createMonster2",30f,40f);
		// Font sizes follow screen width: a 1080 px wide screen gives txtdan 86 and txtBest 54.
		txtdan.fontSize = (int)(Screen.width*0.08f);
		txtdiem.fontSize = (int)(Screen.width*0.07f);
		txtdan2.fontSize = (int)(Screen.width*0.08f);
		txtScore.fontSize = (int)(Screen.width*0.065f);
		txtBest.fontSize = (int)(Screen.width*0.05f);
	}
	
	// Update is called once per frame
	void Update () {
		// The music volume is the stored int setting itself, so 1 plays at full volume and 0
		// mutes.
		GameObject.Find("Main Camera").GetComponent<AudioSource>().volume = PlayerPrefs.GetInt("music");
		// Reverses direction at the ±3.2 edges and sets both fields, so a halted player resumes in
		// the new direction.
		if(transform.position.x >=3.2f)
		{
			playerMove2 = -0.1f;
			playerMove = -0.1f;
		}
		if(transform.position.x <= -3.2f)
		{
			playerMove2 = 0.1f;
			playerMove = 0.1f;
		}
		// Keeps animation playback in step with the rising timeScale.
		animator.speed = Time.timeScale;
		txtdan.text = "x "+sodan.ToString();
		txtdiem.text = diem.ToString();
		txtScore.text = "SCORE : "+diem.ToString();
		// The best score is decoded and compared every frame and rewritten, encoded, whenever diem
		// exceeds it.
		if(Convert.ToInt32(CodeScript.Decode(PlayerPrefs.GetString("best"))) < diem)
		{
			PlayerPrefs.SetString("best",CodeScript.Encode(diem.ToString()));
		}
		txtBest.text= "BEST : "+CodeScript.Decode(PlayerPrefs.GetString("best"));
		if(!isStopMove)
			gameObject.transform.Translate (new Vector3 (playerMove*Time.deltaTime*50f, 0));
		if(sodan2 > 0)
		{
			txtdan2.text = "x "+sodan2;
			bullet2.SetActive(true);
		}
		else
		{
			bullet2.SetActive(false);
		}
		// The warning shows while sodan is below 4 and no sodan2 is left; the needBullet popup
		// spawns once per entry and is destroyed after 2 s.
		if(sodan < 4 && sodan2 <= 0)
		{
			warning.SetActive(true);
			if(!isShowNeedBullet)
			{
				isShowNeedBullet = true;
				GameObject go = Instantiate(needBullet,new Vector3(0,-3.5f),Quaternion.identity) as GameObject;
				Destroy(go,2f);
			}
		}
		else
		{
			isShowNeedBullet = false;
			warning.SetActive(false);
		}
		// Below 2 sodan, the background warning is shown as well.
		if(sodan < 2 && sodan2 <= 0)
		{
			BgWarning.GetComponent<Image>().enabled = true;
		}
		else
		{
			BgWarning.GetComponent<Image>().enabled = false;
		}
		// Stars light up cumulatively at diem 20, 40, 60 and 80, so the stars array needs at least
		// four entries.
		if(diem >= 20)
		{
			stars[0].GetComponent<SpriteRenderer>().color = new Color(255,255,255,255);
		}
		if(diem >= 40)
		{
			stars[1].GetComponent<SpriteRenderer>().color = new Color(255,255,255,255);
		}
		if(diem >= 60)
		{
			stars[2].GetComponent<SpriteRenderer>().color = new Color(255,255,255,255);
		}
		if(diem >= 80)
		{
			stars[3].GetComponent<SpriteRenderer>().color = new Color(255,255,255,255);
		}
		// Only the first touch is read. A tap fires, holding still halts the player and saves its
		// direction in playerMove2, and lifting the finger restores that direction.
		if(Input.touchCount > 0)
		{
			if(Input.GetTouch(0).phase == TouchPhase.Began)
			{
				if(sodan > 0 && !isShot && !isPlayerDie)
				Shot();
			}
			if(Input.GetTouch(0).phase == TouchPhase.Stationary)
			{
				if(playerMove != 0f)
				{
					playerMove2 = playerMove;
					playerMove = 0f;
				}
			}
			if(Input.GetTouch(0).phase == TouchPhase.Ended)
			{
				if(playerMove2 != 0f)
				{
					playerMove = playerMove2;
				}
			}
		}
		// Space is checked on every frame it is held, but isShot blocks a new shot until it is
		// cleared.
		if(Input.GetKey(KeyCode.Space))
		{
			if(sodan > 0 && !isShot && !isPlayerDie)
			{
				Shot();
			}
		}
		// With sodan spent and no shot in progress, the round ends as out of sodan, regardless of
		// sodan2.
		if(sodan <= 0 && !isShot )
		{
			isStopMove = true;
			isOutBullet = true;
		}
		// Counting on from earlier rounds, a showAdsCount of 3, 6, 9 and so on shows an
		// interstitial and then loads the next one.
		if(isDead && !isShowDeadMenu)
		{
			isShowDeadMenu = true;
			showAdsCount++;
			if(showAdsCount % 3 == 0)
			{
				AndroidAdMobController.instance.ShowInterstitialAd();
				RequestInterstitial();
			}
			bannerView.Show();
			GameObject.Find("GameOver").transform.localScale = new Vector3(1f,1f,1f);
			GameObject.Find("gameover").transform.localScale = new Vector3(1f,1f,1f);
			GameObject.Find("sao").transform.localScale = new Vector3(1f,1f,1f);
			GameObject.Find("txt").transform.localScale = new Vector3(1f,1f,1f);

			// A Y scale of 0 hides an object; of this group, play, home and share are shown and
			// the rest stay hidden.
			GameObject.Find("ImgBuy").transform.localScale = new Vector3(0.7f,0f,1f);
			GameObject.Find("resume").transform.localScale = new Vector3(1f,0f,1f);
			GameObject.Find("play").transform.localScale = new Vector3(1f,1f,1f);
			GameObject.Find("music").transform.localScale = new Vector3(1f,0f,1f);
			GameObject.Find("home").transform.localScale = new Vector3(1f,1f,1f);
			GameObject.Find("effect").transform.localScale = new Vector3(1f,0f,1f);
			GameObject.Find("share").transform.localScale = new Vector3(1f,1f,1f);
			GameObject.Find("option").transform.localScale = new Vector3(1f,0f,1f);
			GameObject.Find("back").transform.localScale = new Vector3(1f,0f,1f);
			GameObject.Find("1do").transform.localScale = new Vector3(1f,0f,1f);
			GameObject.Find("2do").transform.localScale = new Vector3(1f,0f,1f);
			GameObject.Find("3do").transform.localScale = new Vector3(1f,0f,1f);
			GameObject.Find("Buy").transform.localScale = new Vector3(1f,0f,1f);
			GameObject.Find("BackBuy").transform.localScale = new Vector3(1f,0f,1f);
			GameObject.Find("Free").transform.localScale = new Vector3(1f,0f,1f);
			// Freezing timeScale also stops Invoke timers and the deltaTime-based movement.
			Time.timeScale = 0f;
		}
		// Opens the same panel as the death branch, except that Buy and Free are shown.
		if(isOutBullet && !isShowOutBullet)
		{
			showAdsCount++;
			if(showAdsCount % 3 == 0)
			{
				AndroidAdMobController.instance.ShowInterstitialAd();
				RequestInterstitial();
			}
			bannerView.Show();
			isShowOutBullet = true;
			GameObject.Find("GameOver").transform.localScale = new Vector3(1f,1f,1f);
			GameObject.Find("gameover").transform.localScale = new Vector3(1f,1f,1f);
			GameObject.Find("sao").transform.localScale = new Vector3(1f,1f,1f);
			GameObject.Find("txt").transform.localScale = new Vector3(1f,1f,1f);
			GameObject.Find("ImgBuy").transform.localScale = new Vector3(0.7f,0f,1f);
			GameObject.Find("resume").transform.localScale = new Vector3(1f,0f,1f);
			GameObject.Find("play").transform.localScale = new Vector3(1f,1f,1f);
			GameObject.Find("music").transform.localScale = new Vector3(1f,0f,1f);
			GameObject.Find("home").transform.localScale = new Vector3(1f,1f,1f);
			GameObject.Find("effect").transform.localScale = new Vector3(1f,0f,1f);
			GameObject.Find("share").transform.localScale = new Vector3(1f,1f,1f);
			GameObject.Find("option").transform.localScale = new Vector3(1f,0f,1f);
			GameObject.Find("back").transform.localScale = new Vector3(1f,0f,1f);
			GameObject.Find("1do").transform.localScale = new Vector3(1f,0f,1f);
			GameObject.Find("2do").transform.localScale = new Vector3(1f,0f,1f);
			GameObject.Find("3do").transform.localScale = new Vector3(1f,0f,1f);
			GameObject.Find("Buy").transform.localScale = new Vector3(1f,1f,1f);
			GameObject.Find("BackBuy").transform.localScale = new Vector3(1f,0f,1f);
			GameObject.Find("Free").transform.localScale = new Vector3(1f,1f,1f);
			Time.timeScale = 0f;
		}
		// Schedules showMenuDie one second later in scaled time; showMenuDie sets isDead for the
		// branch above.
		if(isPlayerDie && !isDie)
		{
			Invoke("showMenuDie",1f);
		}
	}
	void showMenuDie()
	{
		isDead = true;
	}
	void OnCollisionEnter2D(Collision2D coll)
	{
		// Contact with a DanNhen-tagged object stops movement and starts the death path in Update.
		if(coll.gameObject.tag == "DanNhen")
		{
			isStopMove = true;
			isPlayerDie = true;
		}
	}
	/// <summary>
	/// Returns to the run animation and restores the direction that Shot saved.
	/// </summary>
	public void endShot()
	{
		animator.SetTrigger("isPlayerRun");
		playerMove = playerMove2;
	}
	/// <summary>
	/// Chooses the run trigger according to whether sodan2 remains, then restores movement.
	/// </summary>
	public void endShot2()
	{
		if(sodan2 <=0)
		{
			animator.SetTrigger("isPlayerRun");
		}
		else
		{
			animator.SetTrigger("isPlayer2Run");
		}
		playerMove = playerMove2;
	}
	/// <summary>
	/// Picks one of five prefabs with the int roll 0 to 4 and spawns it at y 5.5; only robot and
	/// nam1 get a random x. Each spawned object is named kosinh.
	/// </summary>
	void createMonster2()
	{
		int random = UnityEngine.Random.Range(0,5);
		float x1 = UnityEngine.Random.Range(-2.5f,2.5f);
		if(random ==0)
		{
			GameObject go1 = Instantiate(camap,new Vector3(0,5.5f),Quaternion.identity) as GameObject;
			go1.name = "kosinh";
		}
		if(random == 1)
		{
			GameObject go2 = Instantiate(hama,new Vector3(0,5.5f),Quaternion.identity) as GameObject;
			go2.name = "kosinh";
		}
		if(random == 2)
		{
			GameObject go3 = Instantiate(robot,new Vector3(x1,5.5f),Quaternion.identity) as GameObject;
			go3.name = "kosinh";
		}
		if(random == 3)
		{
			GameObject go4 = Instantiate(nam,new Vector3(0,5.5f),Quaternion.identity) as GameObject;
			go4.name = "kosinh";
		}
		if(random == 4)
		{
			float x2 = UnityEngine.Random.Range(-1.5f,1.5f);
			GameObject go5 = Instantiate(nam1,new Vector3(x2,5.5f),Quaternion.identity) as GameObject;
			go5.name = "kosinh";
		}
	}
	/// <summary>
	/// Each call raises timeScale by 0.03 while it is at most 1.9. Starting from 1.5, the 14th call
	/// sees 1.89 and lifts it to about 1.92, after which it stops rising.
	/// </summary>
	public void createMonsters()
	{
		isNhen = true;
		luotquai +=1;
		int random = UnityEngine.Random.Range(0,5);
		float x1 = UnityEngine.Random.Range(-2.5f,2.5f);
		if(Time.timeScale <= 1.9f)
		{
			Time.timeScale += 0.03f;
		}
		// Calls 15, 30 and so on spawn nhen at y 3 instead of a random enemy.
		if(luotquai %15 == 0)
			Instantiate(nhen,new Vector3(0,3),Quaternion.identity);
		else
		{
			if(random ==0)
			{
				float a1 = UnityEngine.Random.Range(-1f,1f);
				Instantiate(camap,new Vector3(a1,5.5f),Quaternion.identity);
			}
			if (random == 1)
				Instantiate(hama,new Vector3(0,5.5f),Quaternion.identity);
			if (random == 2)
				Instantiate(robot,new Vector3(x1,5.5f),Quaternion.identity);
			if (random == 3)
				Instantiate(nam,new Vector3(0,5.5f),Quaternion.identity);
			if (random == 4)
			{
				float x2 = UnityEngine.Random.Range(-1.5f,1.5f);
				Instantiate(nam1,new Vector3(x2,5.5f),Quaternion.identity);
			}
		}
	}
	/// <summary>
	/// Reschedules itself 50 to 79 s later, so may1 keeps reappearing through the round.
	/// </summary>
	void createMay1()
	{
		float x = UnityEngine.Random.Range(-3f,3f);
		Instantiate (may1, new Vector3 (x,7f), Quaternion.identity);
		int time = UnityEngine.Random.Range(50,80);
		Invoke("createMay1",time);
	}
	void createMay2()
	{
		float x = UnityEngine.Random.Range(-3f,3f);
		Instantiate (may2, new Vector3 (x,7f), Quaternion.identity);
		int time = UnityEngine.Random.Range(50,80);
		Invoke("createMay2",time);
	}
	/// <summary>
	/// Saves a nonzero direction for endShot to restore, then halts the player. sodan2 is spent
	/// first and fires two dan 0.15 to either side; otherwise one dan fires 0.17 to the right and
	/// sodan drops by one.
	/// </summary>
	void Shot()
	{
		isShot = true;
		if(playerMove != 0)
		playerMove2 = playerMove;	
		playerMove = 0f;
		if(sodan2 >0)
		{
			animator.SetTrigger("isPlayer2Shot");
			Instantiate (dan, new Vector3 (gameObject.transform.position.x-0.15f,gameObject.transform.position.y+1.1f), Quaternion.identity);
			Instantiate (dan, new Vector3 (gameObject.transform.position.x+0.15f,gameObject.transform.position.y+1.1f), Quaternion.identity);
			sodan2-=1;
		}
		else
		{
			animator.SetTrigger("isPlayerShot");
			Instantiate (dan, new Vector3 (gameObject.transform.position.x+0.17f,gameObject.transform.position.y+1.1f), Quaternion.identity);
			sodan -=1;
		}
	}
	/// <summary>
	/// The banner is created hidden; Update shows it on game over.
	/// </summary>
	void RequestBanner()
	{
		AndroidAdMobController.instance.Init(adUnitIdBanner);
		bannerView = AndroidAdMobController.instance.CreateAdBanner(TextAnchor.LowerCenter, GADBannerSize.SMART_BANNER);
		bannerView.ShowOnLoad = false;
	}
	/// <summary>
	/// Loads the next interstitial; this runs in Start and again after each one is shown.
	/// </summary>
	void RequestInterstitial()
	{
				AndroidAdMobController.instance.SetInterstisialsUnitID(adUnitIdFull);
				AndroidAdMobController.instance.StartInterstitialAd();
				AndroidAdMobController.instance.LoadInterstitialAd();
	}
}
