/*
 * Falls straight down at 0.03 units per 60 fps frame (1.8 per second), removes itself below y -6
 * and ends the run on touching the player.
 */
using UnityEngine;

public class DanNhenScript : MonoBehaviour {
	private float moveY = -0.03f;
	void Start () {
		GetComponent<Animator> ().speed = Time.timeScale;
	}
	
	void Update () {
		GetComponent<AudioSource>().volume = PlayerPrefs.GetInt ("effect");
		transform.Translate (new Vector2 (0, moveY*Time.deltaTime*60));
		if (transform.position.y <= -6f) {
			Destroy (gameObject);
		}
	}
	void OnCollisionEnter2D(Collision2D coll) {
		
		if (coll.gameObject.tag == "Player") {
			PacmanScript.isStopMove = true;
			PacmanScript.isPlayerDie = true;
			Destroy(gameObject);
		}
	}
}
