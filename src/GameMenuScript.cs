/*
 * Sets up analytics tracking and counts menu visits in PlayerPrefs to show a rating popup. It
 * spawns three mat objects on staggered timers and resets the effect and music preferences to 1.
 */
using UnityEngine;

public class GameMenuScript : MonoBehaviour {
	public GameObject mat;

	void Awake(){
		// Awake runs before Start, so tracking is configured before SendView.
		SA_Singleton<AndroidGoogleAnalytics>.instance.StartTracking();
		SA_Singleton<AndroidGoogleAnalytics>.instance.SetTrackerID("YOUR_TRACKER_ID");
	}
	void Start(){
		SA_Singleton<AndroidGoogleAnalytics>.instance.SendView ("Pac Monster");

		//rate
		int rateInt = PlayerPrefs.GetInt("rate");
		rateInt += 1;

		PlayerPrefs.SetInt("rate", rateInt);
		// The popup shows on the 4th and 9th visit only.
		if(rateInt == 4 || rateInt == 9)
		{
			string url = "market://details?id=com.dalmenexstudio.PAcmonster";
			
			AndroidRateUsPopUp.Create("Like this game ?", "Please give us 5 star !", url);
		}


		Invoke ("mat3", 0.5f);
		Invoke ("mat1", 1.3f);
		Invoke ("mat2", 2.4f);
		PlayerPrefs.SetInt ("effect", 1);
		PlayerPrefs.SetInt ("music", 1);
	}
	void mat1(){

		Instantiate (mat, new Vector3 (2,-3.65f), Quaternion.identity);
	}
	void mat2(){

		Instantiate (mat, new Vector3 (1.5f,-2), Quaternion.identity);
	}
	void mat3(){

		Instantiate (mat, new Vector3 (2.2f,-1.25f), Quaternion.identity);
	}
}
