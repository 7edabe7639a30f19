/*
 * Drives one enemy that paces one unit to either side of its spawn x while sinking. It ends the
 * run through PacmanScript's static flags if it reaches the bottom or touches the player.
 * ApplyDamage shares the reward rules of the other enemies. A 3-damage first hit is a combo kill
 * whose payout depends on PacmanScript.diemPer, and any other hit resets that streak. Every kill
 * updates the shared score, ammo and kill count, spawns corpse and effect objects, and can advance
 * the Background animator's 48-kill cycle.
 */
using UnityEngine;



//quai long lay, di qua lai
public class Nam1Script : MonoBehaviour {
	/// <summary>
	/// The one damaged sprite for q, shown when health drops to 1.
	/// </summary>
	public Sprite mau;
	public GameObject q;
	public GameObject per1,per2,per3,hopdan,sungdoi,cong3dan;
	public GameObject xac;
	public GameObject monsterDie;
	public GameObject playerDie;

	/// <summary>
	/// Spawn x recorded in Start, which anchors the sweep bounds at ±1 around it.
	/// </summary>
	private float position;
	private Animator animator;
	/// <summary>
	/// Two hits of 1 damage kill it. Only a 3-damage hit while health is still 2 takes the combo
	/// path.
	/// </summary>
	private int health=2;
	/// <summary>
	/// Scaled by deltaTime*60 in Update, so this is 1.2 units per second sideways and 0.6 downward.
	/// </summary>
	private float moveX=0.02f;
	private float moveY=-0.01f;

	void Start(){
		// Must be set before Update runs its bounds checks. Example: a spawn at x 0.5 sweeps
		// between -0.5 and 1.5.
		position = gameObject.transform.position.x;
		animator=GetComponent<Animator> ();
		animator.speed = Time.timeScale;
	}


	void Update () {
		// Direction flips once the enemy is a full unit past its anchor on either side.
		if (gameObject.transform.position.x >= position + 1.0f) {
			moveX=-0.02f;
		}
		if (gameObject.transform.position.x <= position - 1.0f) {
			moveX = 0.02f;
		}
		// Movement pauses while the shared stop flag is set, but the bottom check still runs.
		if (!PacmanScript.isStopMove) {
			gameObject.transform.Translate(new Vector3(moveX*Time.deltaTime*60,moveY*Time.deltaTime*60));
		}
		// Sinking to y -4.25 ends the run in the same way as touching the player, without spawning
		// the death effect.
		if (transform.position.y <= -4.25f) {
			PacmanScript.isStopMove=true;
			PacmanScript.isPlayerDie=true;
			Destroy (gameObject);
		}

	}

	void ApplyDamage(int damage){
		// Destroy is deferred to the end of the frame, so this return keeps a second hit in the
		// same frame from paying out twice.
		if (health <= 0) return;
		animator.SetTrigger("isDame");
		// Knockback of 0.3 units upward on every hit, including the fatal one.
		transform.Translate (new Vector3 ( 0, 0.3f));
		// Combo kill. Example: with diemPer 5 the player gains 5 points and 3 ammo and diemPer
		// becomes 6. The next combo kill gives 6 points, 1 ammo and an ammo pickup, and diemPer
		// becomes 7. After that, each combo kill gives diemPer points and the sungdoi pickup.
		if (damage == 3 && health == 2) {
			health -= damage;
			// Only the pickups spawned in the diemPer 6 and later branches use this spot, which
			// lies inside x -2.5..2.5 and y -1..4.
			float randomX = Random.Range (-2.5f, 2.5f);
			float randomY = Random.Range (-1.0f, 4.0f);

			if (PacmanScript.diemPer == 5) {
				GameObject per = Instantiate (per1, new Vector2 (0f, 0f), Quaternion.identity) as GameObject;
				Destroy (per, 1.0f);
				// The first combo step pays 2 extra ammo on top of the increment every combo kill
				// gets.
				PacmanScript.sodan = PacmanScript.sodan + 2;
				PacmanScript.diem = PacmanScript.diem + PacmanScript.diemPer;
				PacmanScript.diemPer = PacmanScript.diemPer + 1;

				PacmanScript.sodan++;
				// The object survives until the end of the frame, so its position is still usable
				// for the effects below.
				Destroy (gameObject);
				PacmanScript mainGame = GameObject.Find ("Pacman").GetComponent<PacmanScript> ();
				// An object named kosinh does not trigger PacmanScript.createMonsters.
				if (this.name != "kosinh") {
					mainGame.createMonsters ();
				}

				GameObject deadEffect = Instantiate (monsterDie, gameObject.transform.position, Quaternion.identity) as GameObject;
				Destroy (deadEffect, 1.0f);
				GameObject xacQuai = Instantiate (xac, gameObject.transform.position, Quaternion.identity) as GameObject;
				Destroy (xacQuai, 3f);
				

				// The background changes once every 12 kills, stepping through four triggers per
				// 48 kills. Bg1 fires at 12 and 60, Bg2 at 24, Bg3 at 36, and Bg4 at 48 and 96.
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
			} else if (PacmanScript.diemPer == 6) {
				// The ammo pickup is removed after 8 s whether or not it is collected.
				GameObject per = Instantiate (hopdan, new Vector3 (randomX, randomY), Quaternion.identity) as GameObject;
				Destroy (per, 8f);
				GameObject perClone = Instantiate (per2, new Vector2 (0f, 0f), Quaternion.identity) as GameObject;
				Destroy (perClone, 1.0f);
				PacmanScript.diem = PacmanScript.diem + PacmanScript.diemPer;
				PacmanScript.diemPer = PacmanScript.diemPer + 1;

				PacmanScript.sodan++;
				Destroy (gameObject);
				PacmanScript mainGame = GameObject.Find ("Pacman").GetComponent<PacmanScript> ();
				if (this.name != "kosinh") {
					mainGame.createMonsters ();
				}

				GameObject deadEffect = Instantiate (monsterDie, gameObject.transform.position, Quaternion.identity) as GameObject;
				Destroy (deadEffect, 1.0f);
				GameObject xacQuai = Instantiate (xac, gameObject.transform.position, Quaternion.identity) as GameObject;
				Destroy (xacQuai, 3f);
				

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


			} else {
				// Third and later combo kills drop sungdoi instead of the ammo pickup.
				GameObject per = Instantiate (sungdoi, new Vector3 (randomX, randomY), Quaternion.identity) as GameObject;
				Destroy (per, 8f);
				GameObject perClone = Instantiate (per3, new Vector2 (0f, 0f), Quaternion.identity) as GameObject;
				Destroy (perClone, 1.0f);
				PacmanScript.diem = PacmanScript.diem + PacmanScript.diemPer;
				PacmanScript.diemPer = PacmanScript.diemPer + 1;

				PacmanScript.sodan++;
				Destroy (gameObject);
				PacmanScript mainGame = GameObject.Find ("Pacman").GetComponent<PacmanScript> ();
				if (this.name != "kosinh") {
					mainGame.createMonsters ();
				}

				GameObject deadEffect = Instantiate (monsterDie, gameObject.transform.position, Quaternion.identity) as GameObject;
				Destroy (deadEffect, 1.0f);
				GameObject xacQuai = Instantiate (xac, gameObject.transform.position, Quaternion.identity) as GameObject;
				Destroy (xacQuai, 3f);
				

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
			}

		} else {
			// Any hit that is not a combo resets the streak to 5. Example: damage 1 at health 2
			// leaves health 1, sets diemPer to 5 and swaps the sprite below.
			PacmanScript.diemPer = 5;
			health -= damage;
			if (health <= 0) {
				Destroy (gameObject);
				PacmanScript mainGame = GameObject.Find ("Pacman").GetComponent<PacmanScript> ();
				if (this.name != "kosinh") {
					mainGame.createMonsters ();
				}

				GameObject deadEffect = Instantiate (monsterDie, gameObject.transform.position, Quaternion.identity) as GameObject;
				Destroy (deadEffect, 1.0f);
				GameObject xacQuai = Instantiate (xac, gameObject.transform.position, Quaternion.identity) as GameObject;
				Destroy (xacQuai, 3f);
				GameObject per = Instantiate (cong3dan, gameObject.transform.position, Quaternion.identity) as GameObject;
				Destroy (per, 1f);
				// A normal kill pays a flat 3 ammo and 1 point, and the cong3dan object marks it.
				PacmanScript.sodan = PacmanScript.sodan + 3;
				PacmanScript.diem++;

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
			}
			// Skipped when health is 0 or less, so only a surviving enemy shows the damaged
			// sprite.
			if (health == 1) {
				q.GetComponent<SpriteRenderer> ().sprite = mau;
			}
		}

	}

	/// <summary>
	/// A Player-tagged collision sets the global stop and death flags and places the player-death
	/// effect at the Pacman object.
	/// </summary>
	void OnCollisionEnter2D(Collision2D coll) {
		if (coll.gameObject.tag == "Player") {
			PacmanScript.isStopMove = true;
			PacmanScript.isPlayerDie = true;
			Instantiate (playerDie, GameObject.Find("Pacman").transform.position, Quaternion.identity);
			Destroy (gameObject);
		}
	}

	/// <summary>
	/// Fires the isRun trigger, which pairs with the isDame trigger set on each hit.
	/// </summary>
	public void endAnimation(){
		animator.SetTrigger ("isRun");
	}
}
