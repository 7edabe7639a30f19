/*
 * Drives a player bullet: it joins a shared streak count in PacmanScript.dantrung when it spawns,
 * flies upward each frame, and reacts on collision according to the tag of what it hit. Each
 * reacting branch clears PacmanScript.isShot and destroys the bullet. It then either sends an
 * ApplyDamage message to the hit object's parent or changes PacmanScript static counters, and
 * spawns short-lived effect prefabs. Leaving the top of the screen or hitting a "NhenMiss" object
 * resets the streak to 0. Streak values 8, 12, 16 and 20 add banner prefabs on any other reacting
 * hit. Audio volume is re-read from PlayerPrefs every frame.
 */
using UnityEngine;

public class DanScript : MonoBehaviour {
    /// <summary>
    /// maudo1 is the splash for Box hits whose parent is not tagged RoBot and for MatNhen hits.
    /// maudo2 is used for RoBot parents and for NhenMiss.
    /// </summary>
    public GameObject maudo1;
    public GameObject maudo2;
    /// <summary>
    /// homdanvo and cong6dan play where a Homdan was shot; manhmaunhen plays where a DanNhen was
    /// shot down.
    /// </summary>
    public GameObject homdanvo;
    public GameObject manhmaunhen;
    public GameObject cong6dan;
    /// <summary>
    /// nice, hunter, excellent and amazing are centre-screen banners for streak values 8, 12, 16
    /// and 20. yeah joins excellent at 16, and cmon appears on every tenth bullet fired; both are
    /// placed at (0, -3.5).
    /// </summary>
    public GameObject amazing;
    public GameObject excellent;
    public GameObject hunter;
    public GameObject nice;
    public GameObject cong3dan;
    public GameObject cmon;
    public GameObject yeah;
    // Use this for initialization
    void Start()
    {
        // The streak is counted at spawn, not on a hit. The milestone checks in OnCollisionEnter2D
        // therefore read the count as it stands when the hit happens.
        PacmanScript.dantrung+=1;
        // Every tenth bullet in a streak (10, 20, 30...) shows cmon for 2 seconds. At 20 this
        // bullet also shows amazing if it reaches a reacting hit.
        if(PacmanScript.dantrung%10==0)
        {
            GameObject attackClone = Instantiate(cmon,new Vector3(0,-3.5f), Quaternion.identity) as GameObject;
            Destroy(attackClone, 2f);
        }
    }
    // Update is called once per frame
    void Update() {
        // PlayerPrefs.GetInt returns 0 when the "effect" key is absent, which mutes the bullet; a
        // stored 1 gives full volume. Reading it every frame means a settings change reaches
        // bullets already in flight.
        GetComponent<AudioSource>().volume = PlayerPrefs.GetInt("effect");
        // 0.25 * 50 = 12.5 units per second once scaled by frame time. Translate moves in local
        // space, so the bullet travels along its own up axis.
        transform.Translate(new Vector3(0, 0.25f * Time.deltaTime * 50));
        
        // Passing y = 5.5 counts as a miss: the streak restarts at 0 before the bullet is removed.
        if(transform.position.y >= 5.5)
        {
            PacmanScript.dantrung = 0;
            PacmanScript.isShot = false;
            Destroy(gameObject);
        }
	}
    /// <summary>
    /// Each tag has its own if, and an object carries one tag, so at most one branch runs per
    /// contact. Contact with an unlisted tag leaves the bullet alive and moving.
    /// </summary>
    void OnCollisionEnter2D(Collision2D coll)
    {
        // A Box is a child hitbox, and its damage goes to the parent through SendMessage. The
        // parent needs an ApplyDamage(int) receiver, such as RoBotScript's.
        if (coll.gameObject.tag == "Box")
        {
            PacmanScript.isShot = false;
            Transform parentObject = coll.gameObject.transform.parent;
            parentObject.SendMessage("ApplyDamage", 1);
            // Destroy takes effect at the end of the frame, so gameObject.transform.position is
            // still valid for the effects spawned below.
            Destroy(gameObject);
            // A RoBot parent gets the shorter maudo2 splash (0.7 s); any other parent gets maudo1
            // (1 s).
            if(coll.gameObject.transform.parent.tag=="RoBot")
            {

                GameObject attackClone = Instantiate(maudo2, gameObject.transform.position, Quaternion.identity) as GameObject;
                Destroy(attackClone, 0.7f);
            }
            else
            {
                 
                
                GameObject attackClone = Instantiate(maudo1, gameObject.transform.position, Quaternion.identity) as GameObject;
                Destroy(attackClone, 1f);
            }
            // Milestones read the streak without changing it: at 16 both excellent and yeah
            // appear, and values such as 9 or 24 show nothing. The same chain repeats in every
            // reacting branch below except NhenMiss.
            if (PacmanScript.dantrung == 8)
            {
                GameObject attackClone = Instantiate(nice, new Vector3(0, 0), Quaternion.identity) as GameObject;
                Destroy(attackClone, 2f);
            }
            else if(PacmanScript.dantrung == 12)
            {
                GameObject attackClone = Instantiate(hunter, new Vector3(0, 0), Quaternion.identity) as GameObject;
                Destroy(attackClone, 2f);
            }
            else if(PacmanScript.dantrung==16)
            {
                GameObject attackClone1 = Instantiate(excellent, new Vector3(0, 0), Quaternion.identity) as GameObject;
                Destroy(attackClone1, 2f);
                GameObject attackClone = Instantiate(yeah, new Vector3(0, -3.5f), Quaternion.identity) as GameObject;
                Destroy(attackClone, 2f);
            }
            else if (PacmanScript.dantrung == 20)
            {
                GameObject attackClone = Instantiate(amazing, new Vector3(0, 0), Quaternion.identity) as GameObject;
                Destroy(attackClone, 2f);
            }
        }
        // Box1 sends 3 damage. In RoBotScript that is an instant chain kill when the target is
        // still at full health.
        if(coll.gameObject.tag=="Box1")
        {
            PacmanScript.isShot = false;
            Transform parentObject = coll.gameObject.transform.parent;
            parentObject.SendMessage("ApplyDamage", 3);
            Destroy(gameObject);
            if (PacmanScript.dantrung == 8)
            {
                GameObject attackClone = Instantiate(nice, new Vector3(0, 0), Quaternion.identity) as GameObject;
                Destroy(attackClone, 2f);
            }
            else if (PacmanScript.dantrung == 12)
            {
                GameObject attackClone = Instantiate(hunter, new Vector3(0, 0), Quaternion.identity) as GameObject;
                Destroy(attackClone, 2f);
            }
            else if (PacmanScript.dantrung == 16)
            {
                GameObject attackClone1 = Instantiate(excellent, new Vector3(0, 0), Quaternion.identity) as GameObject;
                Destroy(attackClone1, 2f);
                GameObject attackClone = Instantiate(yeah, new Vector3(0, -3.5f), Quaternion.identity) as GameObject;
                Destroy(attackClone, 2f);
            }
            else if (PacmanScript.dantrung == 20)
            {
                GameObject attackClone = Instantiate(amazing, new Vector3(0, 0), Quaternion.identity) as GameObject;
                Destroy(attackClone, 2f);
            }
        }
        if (coll.gameObject.tag == "MatNhen")
        {
            Destroy(gameObject);
            PacmanScript.isShot = false;
            // Disabling the collider stops later bullets from hitting this part again, and
            // sortingOrder 4 changes its draw order. Unlike Box, the parent's tag does not affect
            // the splash, which is always maudo1.
            coll.gameObject.GetComponent<Collider2D>().enabled = false;
            coll.gameObject.GetComponent<SpriteRenderer>().sortingOrder = 4;
            Transform parentObject = coll.gameObject.transform.parent;
            parentObject.SendMessage("ApplyDamage", 1);

            GameObject attackClone = Instantiate(maudo1, gameObject.transform.position, Quaternion.identity) as GameObject;
            Destroy(attackClone, 1f);
            if (PacmanScript.dantrung == 8)
            {
                GameObject attackClone1 = Instantiate(nice, new Vector3(0, 0), Quaternion.identity) as GameObject;
                Destroy(attackClone1, 2f);
            }
            else if (PacmanScript.dantrung == 12)
            {
                GameObject attackClone1 = Instantiate(hunter, new Vector3(0, 0), Quaternion.identity) as GameObject;
                Destroy(attackClone1, 2f);
            }
            else if (PacmanScript.dantrung == 16)
            {
                GameObject attackClone1 = Instantiate(excellent, new Vector3(0, 0), Quaternion.identity) as GameObject;
                Destroy(attackClone1, 2f);
                GameObject attackClone2 = Instantiate(yeah, new Vector3(0, -3.5f), Quaternion.identity) as GameObject;
                Destroy(attackClone2, 2f);
            }
            else if (PacmanScript.dantrung == 20)
            {
                GameObject attackClone1 = Instantiate(amazing, new Vector3(0, 0), Quaternion.identity) as GameObject;
                Destroy(attackClone1, 2f);
            }
        }
        // Shooting a DanNhen destroys both objects and adds 1 to PacmanScript.sodan.
        if (coll.gameObject.tag == "DanNhen")
        {
            PacmanScript.isShot = false;
            Destroy(gameObject);
            Destroy(coll.gameObject);
            Debug.Log("a");
            PacmanScript.sodan+=1;
            // Spawns at the bullet's position, which the deferred Destroy has not yet cleared.
            GameObject attackClone = Instantiate(manhmaunhen, gameObject.transform.position, Quaternion.identity) as GameObject;
            Destroy(attackClone, 1f);
            if (PacmanScript.dantrung == 8)
            {
                GameObject attackClone1 = Instantiate(nice, new Vector3(0, 0), Quaternion.identity) as GameObject;
                Destroy(attackClone1, 2f);
            }
            else if (PacmanScript.dantrung == 12)
            {
                GameObject attackClone1 = Instantiate(hunter, new Vector3(0, 0), Quaternion.identity) as GameObject;
                Destroy(attackClone1, 2f);
            }
            else if (PacmanScript.dantrung == 16)
            {
                GameObject attackClone1 = Instantiate(excellent, new Vector3(0, 0), Quaternion.identity) as GameObject;
                Destroy(attackClone1, 2f);
                GameObject attackClone2 = Instantiate(yeah, new Vector3(0, -3.5f), Quaternion.identity) as GameObject;
                Destroy(attackClone2, 2f);
            }
            else if (PacmanScript.dantrung == 20)
            {
                GameObject attackClone1 = Instantiate(amazing, new Vector3(0, 0), Quaternion.identity) as GameObject;
                Destroy(attackClone1, 2f);
                
            }
        }
        // Homdan adds 6 to sodan. Its effects use coll.gameObject's position, which is still
        // readable because that object's destruction is also deferred to frame end.
        if(coll.gameObject.tag=="Homdan")
        {
            PacmanScript.isShot = false;
            Destroy(gameObject);
            Destroy(coll.gameObject);
            PacmanScript.sodan += 6;
            GameObject attackClone2 = Instantiate(cong6dan, coll.gameObject.transform.position, Quaternion.identity) as GameObject;
            Destroy(attackClone2, 1f);
            GameObject attackClone = Instantiate(homdanvo, coll.gameObject.transform.position, Quaternion.identity) as GameObject;
            Destroy(attackClone, 0.5f);
            if (PacmanScript.dantrung == 8)
            {
                GameObject attackClone1 = Instantiate(nice, new Vector3(0, 0), Quaternion.identity) as GameObject;
                Destroy(attackClone1, 2f);
            }
            else if (PacmanScript.dantrung == 12)
            {
                GameObject attackClone1 = Instantiate(hunter, new Vector3(0, 0), Quaternion.identity) as GameObject;
                Destroy(attackClone1, 2f);
            }
            else if (PacmanScript.dantrung == 16)
            {
                GameObject attackClone1 = Instantiate(excellent, new Vector3(0, 0), Quaternion.identity) as GameObject;
                Destroy(attackClone1, 2f);
                GameObject attackClone3 = Instantiate(yeah, new Vector3(0, -3.5f), Quaternion.identity) as GameObject;
                Destroy(attackClone3, 2f);
            }
            else if (PacmanScript.dantrung == 20)
            {
                GameObject attackClone1 = Instantiate(amazing, new Vector3(0, 0), Quaternion.identity) as GameObject;
                Destroy(attackClone1, 2f);
            }
        }
        // SungDoi fires the isPlayer2Run trigger on the object named Pacman, adds 10 to sodan2 and
        // 1 to sodan, and copies playerMove2 into playerMove.
        if(coll.gameObject.tag=="SungDoi")
        {
            GameObject.Find("Pacman").GetComponent<Animator>().SetTrigger("isPlayer2Run");
            PacmanScript.isShot = false;
            Destroy(gameObject);
            Destroy(coll.gameObject);
            PacmanScript.sodan2 += 10;
            PacmanScript.sodan += 1;
            PacmanScript.playerMove = PacmanScript.playerMove2;
            if (PacmanScript.dantrung == 8)
            {
                GameObject attackClone1 = Instantiate(nice, new Vector3(0, 0), Quaternion.identity) as GameObject;
                Destroy(attackClone1, 2f);
            }
            else if (PacmanScript.dantrung == 12)
            {
                GameObject attackClone1 = Instantiate(hunter, new Vector3(0, 0), Quaternion.identity) as GameObject;
                Destroy(attackClone1, 2f);
            }
            else if (PacmanScript.dantrung == 16)
            {
                GameObject attackClone1 = Instantiate(excellent, new Vector3(0, 0), Quaternion.identity) as GameObject;
                Destroy(attackClone1, 2f);
                GameObject attackClone3 = Instantiate(yeah, new Vector3(0, -3.5f), Quaternion.identity) as GameObject;
                Destroy(attackClone3, 2f);
            }
            else if (PacmanScript.dantrung == 20)
            {
                GameObject attackClone1 = Instantiate(amazing, new Vector3(0, 0), Quaternion.identity) as GameObject;
                Destroy(attackClone1, 2f);
            }
        }
        // NhenMiss is the only hit that ends the streak: dantrung resets to 0, no damage is sent
        // and no banner is shown.
        if(coll.gameObject.tag=="NhenMiss")
        {
            PacmanScript.dantrung = 0;
            PacmanScript.isShot = false;
            Destroy(gameObject);
            GameObject attackClone = Instantiate(maudo2, gameObject.transform.position, Quaternion.identity) as GameObject;
            Destroy(attackClone, 1f);
        }
    }
}
