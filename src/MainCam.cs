/*
 * Builds the leaderboard. Start creates the Azure client and a local record from PlayerPrefs, then
 * queries by FBId. GetMyScore raises the stored score if the local best is higher, or inserts a
 * new record, then asks for every record with a Username. GetAllScore sorts those by descending
 * Score into _leaderboardItems and sets isLoaded. Update then starts getAvatar once, which fetches
 * each avatar in turn and adds one UI row per entry under List.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using Bitrave.Azure;
using Facebook;
using Facebook.MiniJSON;

public class MainCam : MonoBehaviour {

	private AzureMobileServices azure;
	public List<PacMonster> _leaderboardItems = new List<PacMonster>();
	
	private PacMonster _pacmonster;

	[SerializeField]
	public string AzureEndPoint = "https://leaderboard.example/";
	
	[SerializeField]
	public string ApplicationKey = "YOUR_AZURE_APPLICATION_KEY";


    public GameObject item;
	private GameObject listObj;
	/// <summary>
	/// isLoaded is set by GetAllScore; isLoadAvatar keeps getAvatar from starting twice.
	/// </summary>
	private bool isLoaded,isLoadAvatar;
	/// <summary>
	/// Row height is 10% of the screen height; each row grows List by this amount.
	/// </summary>
	private float itemHeight;
	
	void Start () {
		itemHeight = Screen.height*0.1f;
		listObj = GameObject.Find ("List");

		azure = new AzureMobileServices(AzureEndPoint, ApplicationKey);

		_pacmonster = new PacMonster ();
		_pacmonster.FbID = PlayerPrefs.GetString ("FBId");
		_pacmonster.Username = CodeScript.Decode(PlayerPrefs.GetString ("FBName"));
		// FBName (stored by MenuScript through CodeScript.Encode) and best pass through
		// CodeScript.Decode; a non-numeric result makes Convert.ToInt32 throw.
		_pacmonster.Score = Convert.ToInt32 (CodeScript.Decode(PlayerPrefs.GetString ("best")));

        //get My Score
		azure.Where<PacMonster>(p => p.FbID == PlayerPrefs.GetString("FBId"), obj => GetMyScore(obj));
		
	}
	void Update(){
		if (isLoaded && isLoadAvatar == false) {
			isLoadAvatar = true;
			StartCoroutine(getAvatar());
		}
		
	}
	void GetMyScore(AzureResponse<List<PacMonster>> obj) {//get myscore
		Debug.Log("b");
		List<PacMonster> pmcopy =  obj.ResponseData;
		Debug.Log (pmcopy.Count);
		if (pmcopy.Count > 0) {
			PacMonster _pm = pmcopy[0];
			// Only raises the server score; a lower local best never overwrites it.
			if (_pm.Score<_pacmonster.Score){
				_pm.Score = _pacmonster.Score;
				azure.Update(_pm);
			}
		}else{
			azure.Insert(_pacmonster);
		}

        //get all score
		azure.Where<PacMonster>(p => p.Username != null, response => GetAllScore(response));
	}

	void GetAllScore(AzureResponse<List<PacMonster>> response) {
		// Highest Score comes first; the row index plus one becomes the rank shown.
		List<PacMonster> pmlist = response.ResponseData.OrderByDescending(p => p.Score).ToList();
		for (int i=0;i<pmlist.Count; i++) {
			_leaderboardItems.Add(pmlist[i]);
		}
		isLoaded = true;
	}

	IEnumerator getAvatar(){
		int i = 0;
		while(i<_leaderboardItems.Count){
			string link = "https://graph.facebook.com/"+_leaderboardItems[i].FbID+"/picture?type=square";
			WWW getTexture = new WWW( link );
			// Downloads are sequential: each row waits for its own picture.
			yield return getTexture;
			// On error, Avatar is left unchanged and the row is still added.
			if( getTexture.error == null )
			{
				_leaderboardItems[i].Avatar = Sprite.Create (getTexture.texture, new Rect (0f, 0f, getTexture.texture.width, getTexture.texture.height), new Vector2 (0.5f, 0.5f));
			}
			Debug.Log(link);
            //clone prefab
			listObj.GetComponent<RectTransform>().sizeDelta = new Vector2(0, listObj.GetComponent<RectTransform>().sizeDelta.y+itemHeight);
			
			GameObject clone = Instantiate(item, new Vector3(0,0),Quaternion.identity) as GameObject;
			
			clone.transform.parent = listObj.transform;
			clone.transform.localScale = new Vector3(1,1,1);
			
			// The prefab's first child holds rank, avatar, name and score as children 0 to 3.
			Transform myObject = clone.transform.GetChild(0);
			
			Transform stt = myObject.transform.GetChild(0);
			stt.GetComponent<UnityEngine.UI.Text>().text = (i+1).ToString();
			// At height 1080 the font sizes round to 32 for rank, 22 for name and 49 for score.
			stt.GetComponent<UnityEngine.UI.Text>().fontSize = Convert.ToInt32(Screen.height*0.03f);
			
			Transform avatar = myObject.transform.GetChild(1);
			avatar.GetComponent<UnityEngine.UI.Image>().sprite = _leaderboardItems[i].Avatar;
			avatar.GetComponent<UnityEngine.UI.Image>().color = new Color(255, 255, 255,255);
			
			
			Transform name = myObject.transform.GetChild(2);
			name.GetComponent<UnityEngine.UI.Text>().text = _leaderboardItems[i].Username;
			name.GetComponent<UnityEngine.UI.Text>().fontSize = Convert.ToInt32(Screen.height*0.02f);
			
			Transform score = myObject.transform.GetChild(3);
			score.GetComponent<UnityEngine.UI.Text>().text = _leaderboardItems[i].Score.ToString();
			score.GetComponent<UnityEngine.UI.Text>().fontSize = Convert.ToInt32(Screen.height*0.045);
			
			i++;
		}
		// The loading indicators are hidden only after every row is built.
		GameObject.Find ("Loading").SetActive (false);
		GameObject.Find ("Load").SetActive (false);
	}
	
}
