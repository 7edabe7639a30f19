/*
 * Drives one enemy that zigzags sideways within 1.7 units of its spawn x while sinking, and ends
 * the run when it reaches the bottom or touches the player. Hits arrive through ApplyDamage. A
 * kill updates the static counters on PacmanScript (diem, diemPer, sodan, soquaichet) and spawns
 * effect prefabs. It also asks the Pacman object for new monsters unless this object is named
 * kosinh, and advances the Background animator every 12 kills. Movement halts while
 * PacmanScript.isStopMove is true.
 */
using UnityEngine;

public class CaMapScript : MonoBehaviour {
	public Sprite[] mau;
	public GameObject q,per1,per2,per3;
	public GameObject hopdan, sungdoi, cong3dan,xac,monsterDie,playerDie;
	private Animator animator;
	/// <summary>
	/// Spawn x, the centre of the horizontal patrol.
	/// </summary>
	private float position;
	/// <summary>
	/// Per-frame steps at 60 fps; multiplied by deltaTime*60 below, 0.017 becomes about 1.02 units
	/// per second.
	/// </summary>
	private float moveX = 0.017f,moveY = -0.012f;
	/// <summary>
	/// Starts at 3, so only the first hit can take the damage == 3 branch in ApplyDamage.
	/// </summary>
	private int health=3;
	
	void Start () {
		animator = this.GetComponent<Animator> ();
		// Captured once at Start; later Time.timeScale changes are not followed here.
		animator.speed = Time.timeScale;
		position = transform.position.x;
	}
	void Update () {
		// Flip direction at either edge: with spawn x 0 the enemy turns at 1.7 and at -1.7.
		if(gameObject.transform.position.x>=position+1.7f){
			moveX=-0.017f;
		}
		if(gameObject.transform.position.x<=position-1.7f){
			moveX=0.017f;
		}

		if (PacmanScript.isStopMove == false) {
			gameObject.transform.Translate (new Vector3 (moveX*Time.deltaTime*60, moveY*Time.deltaTime*60 ));
		}
		// Reaching y -4.25 counts as a loss and sets the same flags as a player collision.
		if (transform.position.y <= -4.25f) {
			PacmanScript.isStopMove = true;
			PacmanScript.isPlayerDie = true;
			Destroy (gameObject);
		}

	}
	void ApplyDamage(int damage){
		// Destroy is deferred to the end of the frame, so a second hit in the same frame would
		// reach this method again; this return stops the kill from being counted twice.
		if (health <= 0) return;
		animator.SetTrigger("isDame");
		// Knocks the enemy back upward by 0.3 on every hit.
		transform.Translate (new Vector3(0,0.3f));
		// A full-damage hit on an untouched enemy takes the bonus path. diem grows by diemPer and
		// then diemPer rises, so a streak of such kills at diemPer 5, 6 and 7 adds 5, 6 and 7. Any
		// other hit resets diemPer to 5.
		if (damage == 3 && health ==3) {
			health -= damage;
			
			float ranx = Random.Range(-2.5f,2.5f);
			float rany = Random.Range(-1.0f,4);
			// diemPer 5 gives 2 extra sodan. 6 spawns hopdan at a random point (x -2.5..2.5, y
			// -1..4) for 8 seconds. Higher values spawn sungdoi there instead.
			if(PacmanScript.diemPer == 5){
				GameObject clone = Instantiate(per1, new Vector2(0,0),Quaternion.identity) as GameObject;
				Destroy (clone,1);
				PacmanScript.sodan+=2;
			}
			else if(PacmanScript.diemPer == 6){
				GameObject clonehd = Instantiate(hopdan, new Vector3(ranx,rany),Quaternion.identity) as GameObject;
				Destroy (clonehd,8);
				GameObject clone = Instantiate(per2, new Vector2(0,0),Quaternion.identity) as GameObject;
				Destroy (clone,1);
			}
			else if(PacmanScript.diemPer != 5 && PacmanScript.diemPer != 6){
				GameObject clonesd = Instantiate(sungdoi, new Vector3(ranx,rany),Quaternion.identity) as GameObject;
				Destroy (clonesd,8);
				GameObject clone = Instantiate(per3, new Vector2(0,0),Quaternion.identity) as GameObject;
				Destroy (clone,1);
			}
			PacmanScript.diem+=PacmanScript.diemPer;
			PacmanScript.diemPer++;
			PacmanScript.sodan++;
			// Destroy takes effect at the end of the frame, so the position reads below still
			// work.
			Destroy(this.gameObject);
			PacmanScript pc = GameObject.Find("Pacman").GetComponent<PacmanScript>();
			if(gameObject.name != "kosinh"){
				pc.createMonsters();
			}
			GameObject clone2 = Instantiate(monsterDie, gameObject.transform.position,Quaternion.identity) as GameObject;
			Destroy (clone2,1);
			GameObject clone3 = Instantiate(xac, gameObject.transform.position,Quaternion.identity) as GameObject;
			Destroy (clone3,3);
			PacmanScript.soquaichet++;
			// With soquaichet at 12, 24, 36 and 48 these fire Bg1, Bg2, Bg3 and Bg4 in turn, and
			// 60 starts again at Bg1.
			if (PacmanScript.soquaichet % 12 == 0 && (PacmanScript.soquaichet-12) % 48 == 0) {
				GameObject.Find("Background").GetComponent<Animator>().SetTrigger("isChangeBg1");
			}
			if (PacmanScript.soquaichet % 12 == 0 && (PacmanScript.soquaichet-24) % 48 == 0) {
				GameObject.Find("Background").GetComponent<Animator>().SetTrigger("isChangeBg2");
			}
			if (PacmanScript.soquaichet % 12 == 0 && (PacmanScript.soquaichet-36) % 48 == 0) {
				GameObject.Find("Background").GetComponent<Animator>().SetTrigger("isChangeBg3");
			}
			if (PacmanScript.soquaichet % 12 == 0 && PacmanScript.soquaichet % 48 == 0) {
				GameObject.Find("Background").GetComponent<Animator>().SetTrigger("isChangeBg4");
			}
		}
		else {
			// Partial or non-bonus hit: the streak ends, and a kill on this path pays 1 diem plus
			// 3 sodan.
			PacmanScript.diemPer=5;
			health-=damage;
			if (health<=0)
			{
				Destroy(this.gameObject);
				PacmanScript pc = GameObject.Find("Pacman").GetComponent<PacmanScript>();
				if(gameObject.name != "kosinh"){
					pc.createMonsters();
				}
				GameObject clone2 = Instantiate(monsterDie, gameObject.transform.position,Quaternion.identity) as GameObject;
				Destroy (clone2,1);
				GameObject clone3 = Instantiate(xac, gameObject.transform.position,Quaternion.identity) as GameObject;
				Destroy (clone3,3);
				GameObject clone = Instantiate(cong3dan, gameObject.transform.position,Quaternion.identity) as GameObject;
				Destroy (clone,1);
				PacmanScript.sodan+=3;
				PacmanScript.diem++;
				PacmanScript.soquaichet++;
				if (PacmanScript.soquaichet % 12 == 0 && (PacmanScript.soquaichet-12) % 48 == 0) {
					GameObject.Find("Background").GetComponent<Animator>().SetTrigger("isChangeBg1");
				}
				if (PacmanScript.soquaichet % 12 == 0 && (PacmanScript.soquaichet-24) % 48 == 0) {
					GameObject.Find("Background").GetComponent<Animator>().SetTrigger("isChangeBg2");
				}
				if (PacmanScript.soquaichet % 12 == 0 && (PacmanScript.soquaichet-36) % 48 == 0) {
					GameObject.Find("Background").GetComponent<Animator>().SetTrigger("isChangeBg3");
				}
				if (PacmanScript.soquaichet % 12 == 0 && PacmanScript.soquaichet % 48 == 0) {
					GameObject.Find("Background").GetComponent<Animator>().SetTrigger("isChangeBg4");
				}

			}
			// Remaining health picks the mau sprite for q: 2 uses mau[0] and 1 uses mau[1].
			if(health == 2)
			{
				q.GetComponent<SpriteRenderer> ().sprite = mau[0];
			}
			if(health == 1)
			{
				q.GetComponent<SpriteRenderer> ().sprite = mau[1];
			}
		}
	}
	void OnCollisionEnter2D(Collision2D coll) {

		// Player contact ends the run and leaves playerDie at the Pacman position.
		if (coll.gameObject.tag == "Player") {
			PacmanScript.isStopMove = true;
			PacmanScript.isPlayerDie = true;
			Instantiate (playerDie, GameObject.Find("Pacman").transform.position,Quaternion.identity);
			Destroy(gameObject);
		}
	}
	public void endAnimation(){
		animator.SetTrigger ("isRun");
	}
}
