/*
 * Drives one spider-like enemy that patrols horizontally between x ±2.25 without sinking and fires
 * dannhen projectiles at random 4–7 s intervals. Its start raises a warning on the Warning object.
 * After four points of damage it pays out 6 ammo and 5 points, advances the shared kill count and
 * background cycle, requests new monsters, and switches the Warning object's animator while hiding
 * its image.
 */
using UnityEngine;


public class NhenScript : MonoBehaviour {
	public GameObject mat1, mat2, mat3, mat4;
	public GameObject dannhen;
	public GameObject xacnhen,cong6dan;
	public Sprite[] background;

	/// <summary>
	/// Static, so every instance shares this one value, and each Start resets it to 0.03.
	/// </summary>
	public static float moveX;
    
	private int health = 4;
	void Start () {

		GameObject.Find ("Warning").GetComponent<Animator> ().SetTrigger ("isNhenWarning");
		// The first shot comes 1 s after spawning. NhenShot then reschedules itself.
		Invoke ("NhenShot", 1f);

		moveX = 0.03f;

		GetComponent<Animator> ().speed = Time.timeScale;
	}
	

	void Update () {
		if (transform.position.x >= 2.25f) {
			moveX=-0.03f;
		}
		if (transform.position.x <= -2.25f) {
			moveX = 0.03f;
		}

		if (!PacmanScript.isStopMove) {
			// Moves only on x, at 1.8 units per second with 60 fps scaling.
			transform.Translate(new Vector3(moveX*Time.deltaTime*60,0));
		}
}
	void NhenShot(){
		Instantiate (dannhen, this.transform.position, Quaternion.identity);
		// Each shot picks a fresh random delay between 4 and 7 s before the next one.
		float t = Random.Range (4f, 7f);
		Invoke ("NhenShot", t);

	}

    void ApplyDamage(int damage)
    {
		// Once health is below 1, further hits are ignored until the deferred Destroy takes
		// effect.
		if (health < 1) return;
		health = health - damage;
		if (health < 1) {
			PacmanScript mainGame = GameObject.Find ("Pacman").GetComponent<PacmanScript> ();
			// Unlike the other enemies, this one always requests new monsters, whatever its name.
			mainGame.createMonsters ();
			GameObject xacQuai = Instantiate (xacnhen, gameObject.transform.position, Quaternion.identity) as GameObject;
			Destroy (xacQuai, 3f);
			GameObject per = Instantiate (cong6dan, gameObject.transform.position, Quaternion.identity) as GameObject;
			Destroy (per, 1f);
			PacmanScript.sodan = PacmanScript.sodan + 6;
			PacmanScript.diem = PacmanScript.diem + 5;

			PacmanScript.soquaichet++;
			if (PacmanScript.soquaichet % 12 == 0 && (PacmanScript.soquaichet - 12) % 48 == 0) {
				GameObject.Find ("Background").GetComponent<Animator> ().SetTrigger ("isChangeBg1");
			}
			if (PacmanScript.soquaichet % 12 == 0 && (PacmanScript.soquaichet - 24) % 48 == 0) {
				GameObject.Find ("Background").GetComponent<Animator> ().SetTrigger ("isChangeBg2");
			}
			if (PacmanScript.soquaichet % 12 == 0 && (PacmanScript.soquaichet - 36) % 48 == 0) {
				GameObject.Find ("Background").GetComponent<Animator> ().SetTrigger ("isChangeBg3");
			}
			if (PacmanScript.soquaichet % 12 == 0 && (PacmanScript.soquaichet) % 48 == 0) {
				GameObject.Find ("Background").GetComponent<Animator> ().SetTrigger ("isChangeBg4");
			}
			// The warning switches to its bullet state and its image is hidden before the enemy is
			// removed.
			GameObject.Find ("Warning").GetComponent<Animator> ().SetTrigger ("isBulletWarning");
			GameObject.Find ("Warning").GetComponent<UnityEngine.UI.Image> ().enabled = false;
			Destroy (gameObject);
		}
    }

}
