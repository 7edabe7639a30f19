/*
 * Drives one falling enemy. Each frame it sweeps left and right between fixed x bounds while
 * drifting down, and it ends the run through PacmanScript's static flags if it reaches the bottom
 * or touches the player. Hits arrive through ApplyDamage, which updates PacmanScript's shared
 * static score, ammo, combo and kill counters and swaps the health sprite on q. On death it spawns
 * effects and asks the Pacman object's PacmanScript to create monsters. Every kill also advances
 * the kill count that drives the Background animator's four-stage cycle.
 */
using UnityEngine;


//player dan diem
public class HaMaScript : MonoBehaviour {
	/// <summary>
	/// Health-bar sprites for q: index 0 is shown once health falls to 2, and index 1 at health 1.
	/// </summary>
	public Sprite[] mau;
	public GameObject q;
	public GameObject per1,per2,per3,hopdan,sungdoi,cong3dan;
	public GameObject xac;
	public GameObject monsterDie;
	public GameObject playerDie;
	private Animator animator;

	/// <summary>
	/// Three hits of 1 damage kill it. A single 3-damage hit at full health takes the combo path in
	/// ApplyDamage instead.
	/// </summary>
	private int health=3;
	/// <summary>
	/// Per-frame steps calibrated for 60 fps. Update multiplies them by deltaTime*60, so 0.02 gives
	/// 1.2 units per second sideways and 0.01 gives 0.6 units per second downward.
	/// </summary>
	private float moveX=0.02f;
	private float moveY=-0.01f;

	void Start(){
		animator=GetComponent<Animator> ();
		// Copies the time scale once at spawn, so a later change to Time.timeScale does not reach
		// this animator.
		animator.speed = Time.timeScale;
	}


	void Update () {
		// moveX flips sign at the ±3.25 bounds, which reverses the sweep; the downward drift never
		// changes.
		if (transform.position.x >= 3.25f) {
			moveX=-0.02f;
		}
		if (transform.position.x <= -3.25f) {
			moveX = 0.02f;
		}
		// While the shared stop flag is set, every enemy freezes in place, but the bottom check
		// below still runs.
		if (!PacmanScript.isStopMove) {
			transform.Translate(new Vector3(moveX*Time.deltaTime*60,moveY*Time.deltaTime*60));
		}
		// Reaching y -4.25 counts as the player losing: movement stops for all enemies and this
		// enemy removes itself.
		if (transform.position.y <= -4.25f) {
			PacmanScript.isStopMove=true;
			PacmanScript.isPlayerDie=true;
			Destroy (gameObject);
		}

	}

	void ApplyDamage(int damage){
		// Blocks a second hit in the same frame. Destroy only takes effect at the end of the
		// frame, so a dead enemy can still receive calls until then.
		if (health <= 0) return;
		animator.SetTrigger("isDame");
		// Every hit knocks the enemy 0.3 units back up before damage is applied.
		transform.Translate (new Vector3 ( 0, 0.3f));
		// Combo path: a 3-damage hit on an untouched enemy kills it outright, and
		// PacmanScript.diemPer picks the reward. diemPer 5 gives 3 ammo and 5 points, then moves
		// to 6. diemPer 6 drops an ammo pickup and gives 6 points. Any other value drops the
		// sungdoi pickup and gives diemPer points. The streak grows by one point per kill until a
		// non-combo hit resets it.
		if (damage == 3 && health == 3) {
			health -= damage;
			// Random spot for the pickups in the later branches; the diemPer 5 branch does not use
			// it.
			float randomX = Random.Range (-2.5f, 2.5f);
			float randomY = Random.Range (-1.0f, 4.0f);

			if (PacmanScript.diemPer == 5) {
				GameObject per = Instantiate (per1, new Vector2 (0f, 0f), Quaternion.identity) as GameObject;
				Destroy (per, 1.0f);
				// Together with the increment below, this gives 3 ammo for the first combo kill,
				// against 1 in the later branches.
				PacmanScript.sodan = PacmanScript.sodan + 2;
				PacmanScript.diem = PacmanScript.diem + PacmanScript.diemPer;
				PacmanScript.diemPer = PacmanScript.diemPer + 1;

				PacmanScript.sodan++;
				// Destroy is deferred to the end of the frame, so the position read below for the
				// effect and corpse is still valid.
				Destroy (gameObject);
				PacmanScript mainGame = GameObject.Find ("Pacman").GetComponent<PacmanScript> ();
				// An object named kosinh dies without asking PacmanScript for new monsters.
				if (this.name != "kosinh") {
					mainGame.createMonsters ();
				}

				GameObject deadEffect = Instantiate (monsterDie, gameObject.transform.position, Quaternion.identity) as GameObject;
				Destroy (deadEffect, 1.0f);
				GameObject xacQuai = Instantiate (xac, gameObject.transform.position, Quaternion.identity) as GameObject;
				// The corpse stays for 3 s and the death effect for 1 s.
				Destroy (xacQuai, 3f);
				

				PacmanScript.soquaichet++;
				// Each of these four conditions holds at only one point in a 48-kill cycle. Bg1
				// fires at kills 12, 60 and 108, Bg2 at 24 and 72, Bg3 at 36 and 84, and Bg4 at 48
				// and 96.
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
				// The ammo pickup appears at the random spot and is removed after 8 s.
				GameObject per = Instantiate (hopdan, new Vector3 (randomX, randomY), Quaternion.identity) as GameObject;
				Destroy (per, 8f);
				// Spawned at the world origin and removed after 1 s, as per1 is in the first combo
				// step.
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
				// Combo kills beyond the second drop the sungdoi pickup instead, again at the
				// random spot for 8 s.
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
		
		}else {
			// Any non-combo hit breaks the streak and returns diemPer to its base of 5. Example:
			// damage 3 at health 2 lands here, health drops to -1, and the enemy dies on this
			// normal path.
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
				// A normal kill pays 3 ammo and 1 point, while a combo kill pays diemPer points.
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
			// Checked after the death branch. A destroyed enemy has health 0 or less, so neither
			// sprite swap runs for it.
			if (health == 2) {
				q.GetComponent<SpriteRenderer> ().sprite = mau[0];
			}
			if (health == 1) {
				q.GetComponent<SpriteRenderer> ().sprite = mau[1];
			}
		}

	}

	/// <summary>
	/// Touching a Player-tagged collider ends the run. The global stop and death flags are set, and
	/// the player-death effect spawns at the Pacman object's position rather than at the enemy's.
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
	/// Fires the isRun trigger, the counterpart of the isDame trigger set on each hit.
	/// </summary>
	public void endAnimation(){
		animator.SetTrigger ("isRun");
	}
}
