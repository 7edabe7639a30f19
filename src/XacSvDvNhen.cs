using UnityEngine;

/// <summary>
/// Sound volume follows the "effect" setting, full when it is 1.
/// </summary>
public class XacSvDvNhen : MonoBehaviour {

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
        // An int setting of 1 gives full volume and 0 silence; other values pass through
        // unclamped.
        GetComponent<AudioSource>().volume = PlayerPrefs.GetInt("effect");
    }
}
