/*
 * Each frame sets the AudioSource volume to 0.4 when the "effect" PlayerPref is 1, otherwise to 0.
 */
using UnityEngine;

public class VolumeMonsterHit : MonoBehaviour {

	// Update is called once per frame
	void Update () {
        if(PlayerPrefs.GetInt("effect") == 1)
        {
		    GetComponent <AudioSource> ().volume = 0.4f;
        }
        else
        {
            GetComponent <AudioSource>().volume = 0;
        }
    }
}
