/*
 * Drives one enemy that crosses the whole play width quickly while sinking slowly. It ends the run
 * through PacmanScript's static flags if it reaches the bottom or touches the player. ApplyDamage
 * follows the shared reward rules. A 3-damage first hit is a combo kill paid by
 * PacmanScript.diemPer, and any other hit resets the streak to 5. Kills update the shared score,
 * ammo and kill counters, spawn a corpse and effects, ask PacmanScript for more monsters unless
 * the object is named kosinh, and can step the Background animator.
 */
using UnityEngine;



//quai radao theo hinh ziczac
public class NamScript : MonoBehaviour {
	/// <summary>
	/// Damaged sprite for q, used when one hit of 1 leaves health at 1.
	/// </summary>
	public Sprite mau;
	public GameObject q;
	public GameObject per1,per2,per3,hopdan,sungdoi,cong3dan;
	public GameObject xac;
	public GameObject monsterDie;
	public GameObject playerDie;
	private Animator animator;


	/// <summary>
	/// Two points of health, so a 3-damage first hit is a combo kill and a later one is a normal
	/// kill.
	/// </summary>
	private int health=2;
	/// <summary>
	/// At 60 fps scaling this is 3.6 units per second sideways and 0.48 units per second downward,
	/// three times the side speed of the other walkers.
	/// </summary>
	private float moveX=0.06f;
	private float moveY=-0.008f;

	void Start(){
		animator=GetComponent<Animator> ();
		// Animation speed follows the time scale as it stood when the enemy spawned.
		animator.speed = Time.timeScale;
	}


	void Update () {
		// moveX flips at x ±3.25, so the enemy zigzags across the full width.
		if (transform.position.x >= 3.25f) {
			moveX=-0.06f;
		}
		if (transform.position.x <= -3.25f) {
			moveX = 0.06f;
		}
		// Shared stop flag: once any enemy or collision sets it, all enemies stop moving.
		if (!PacmanScript.isStopMove) {
			transform.Translate(new Vector3(moveX*Time.deltaTime*60,moveY*Time.deltaTime*60));
		}
		// At y -4.25 the run is lost, and the enemy removes itself without spawning an effect.
		if (transform.position.y <= -4.25f) {
			PacmanScript.isStopMove=true;
			PacmanScript.isPlayerDie=true;
			Destroy (gameObject);
		}

	}

	void ApplyDamage(int damage){
		// Stops a dead enemy from being hit again before its deferred Destroy takes effect at the
		// end of the frame.
		if (health <= 0) return;
		animator.SetTrigger("isDame");
		// The 0.3-unit upward push happens before damage is checked, so even the killing hit moves
		// the enemy.
		transform.Translate (new Vector3 ( 0, 0.3f));
		// A combo needs exactly 3 damage on an enemy still at full health 2. The branch is then
		// chosen by diemPer: 5, 6, or anything else.
		if (damage == 3 && health == 2) {
			health -= damage;
			float randomX = Random.Range (-2.5f, 2.5f);
			// y is drawn from -1..4, so pickups land only in the upper part of the area.
			float randomY = Random.Range (-1.0f, 4.0f);

			if (PacmanScript.diemPer == 5) {
				GameObject per = Instantiate (per1, new Vector2 (0f, 0f), Quaternion.identity) as GameObject;
				Destroy (per, 1.0f);
				// With the increment that follows, the first combo kill gives 3 ammo; later combo
				// kills give 1.
				PacmanScript.sodan = PacmanScript.sodan + 2;
				PacmanScript.diem = PacmanScript.diem + PacmanScript.diemPer;
				PacmanScript.diemPer = PacmanScript.diemPer + 1;

				PacmanScript.sodan++;
				// The position is still readable after this call, because Destroy only takes
				// effect at the end of the frame.
				Destroy (gameObject);
				PacmanScript mainGame = GameObject.Find ("Pacman").GetComponent<PacmanScript> ();
				// An object named kosinh skips the call that creates new monsters.
				if (this.name != "kosinh") {
					mainGame.createMonsters ();
				}

				GameObject deadEffect = Instantiate (monsterDie, gameObject.transform.position, Quaternion.identity) as GameObject;
				Destroy (deadEffect, 1.0f);
				GameObject xacQuai = Instantiate (xac, gameObject.transform.position, Quaternion.identity) as GameObject;
				Destroy (xacQuai, 3f);
				

				// The kill counter grows by one per kill, whatever kind of kill it is. Background
				// triggers fire only at multiples of 12, cycling Bg1 through Bg4 every 48 kills:
				// kill 60 gives Bg1 again.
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
				// The ammo pickup spawns at the random spot and is removed after 8 s.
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
				// Combo kills after the second drop the sungdoi pickup, and diemPer keeps climbing
				// by one each time.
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
			// A non-combo hit resets the streak, so the next combo kill pays 5 points again.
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
				// Normal kill reward: 3 ammo and 1 point, whatever the combo state.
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
			// Only a surviving enemy reaches health 1 here; a killed one is at 0 or below.
			if (health == 1) {
				q.GetComponent<SpriteRenderer> ().sprite = mau;
			}
		}

	}



	/// <summary>
	/// Collision with a Player-tagged object stops the game, sets the death flag, spawns playerDie
	/// at the Pacman object and removes this enemy.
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
	/// Fires the isRun trigger, the pair of isDame.
	/// </summary>
	public void endAnimation(){
		animator.SetTrigger ("isRun");
	}
}
