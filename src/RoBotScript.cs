/*
 * State flags in Update move the robot through descend, hover, drift and descend phases, with
 * Animator triggers marking each change. The public callbacks endBay and endAnimation let outside
 * callers advance it. Damage arrives as ApplyDamage messages. A kill updates PacmanScript static
 * counters, spawns reward and effect prefabs, asks PacmanScript for a replacement monster and
 * cycles background triggers. Touching the Player ends the run as well.
 */
using UnityEngine;
/// <summary>
/// Enemy that descends to a random height, drifts sideways to a random column, then descends again;
/// reaching y &lt;= -4.25 ends the player's run.
/// </summary>
public class RoBotScript : MonoBehaviour
{
    /// <summary>
    /// doc is the target height and ngang the target x; both are chosen once in Start.
    /// </summary>
    float doc;
    float ngang;
    /// <summary>
    /// isVong1 marks reaching doc and isVong2 marks reaching ngang. isBay is set only by endBay and
    /// gates the sideways drift, so the robot hovers between reaching doc and that call.
    /// </summary>
    bool isVong1=false;
    bool isVong2=false;
    bool isBay = false;
    bool isHa = false;
    /// <summary>
    /// True in vertical phases and false while drifting; endAnimation picks its trigger from it.
    /// </summary>
    bool isFlying=false;
    /// <summary>
    /// -0.015 * 60 = -0.9 units per second once scaled by Time.deltaTime in Update.
    /// </summary>
    float moveY = -0.015f;
    /// <summary>
    /// 3 is full health, and the chain-kill path in ApplyDamage needs exactly this value.
    /// </summary>
    int health=3;
    Animator animator;
    /// <summary>
    /// mau[0] shows at health 2 and mau[1] at health 1, so mau needs at least two entries.
    /// </summary>
    public Sprite[] mau;
    public GameObject q;
    public GameObject per1;
    public GameObject per2;
    public GameObject per3;
    public GameObject hopdan;
    public GameObject sungdoi;
    public GameObject cong3dan;
    public GameObject xac;
    public GameObject monsterDie;
    public GameObject playerDie;
    /// <summary>
    /// Makes isbay fire once, because isVong1 stays true for the rest of the robot's life.
    /// </summary>
    bool dagoiIsBay=false;
    // Use this for initialization
    void Start()
    {
		animator = gameObject.GetComponent<Animator>();
		// Copies the time scale once at spawn; later changes are not mirrored.
		animator.speed = Time.timeScale;
        doc = Random.Range(-1f,4f);
        ngang = Random.Range(-2.5f,2.5f);
        // These checks keep ngang at least 0.3 from the spawn x. For example, x = 1 and ngang =
        // 1.1 give a gap of 0.1, so ngang becomes 1.3; a gap of exactly 0 also moves it to x +
        // 0.3. Otherwise a target inside the ±0.1 arrival window would set isVong2 at once and
        // skip the drift. The result may fall outside -2.5..2.5.
        if(ngang - transform.position.x <=0.3f)
        {
            if(ngang - transform.position.x >= 0)
            {
                ngang = transform.position.x+0.3f;
            }
        }
        if (ngang - transform.position.x >= -0.3)
        {
            if (ngang - transform.position.x <= 0)
            {
                ngang = transform.position.x - 0.3f;
            }
        }
		
    }

    // Update is called once per frame
    void Update()
    {
        // Arrival uses a 0.4-wide band around doc; at 60 fps the 0.015 step cannot jump over it.
        if (gameObject.transform.position.y <= doc+0.2f)
        {
            if(gameObject.transform.position.y >= doc - 0.2f)
            {
                if (isVong1 == false)
                {
                    isVong1 = true;
                }
                
            }
        }
        if(isVong1 == true && isBay == false&&dagoiIsBay==false)
        {
            animator.SetTrigger("isbay");
            dagoiIsBay = true;
        }

        // Also checked during the first descent; the gap set in Start keeps x outside this window
        // until drifting begins.
        if (gameObject.transform.position.x >= ngang - 0.1f)
        {
            if (gameObject.transform.position.x <= ngang + 0.1f)
            {
                isVong2 = true; 
            }
        }
        if (isVong2 == true&&isHa==false)
        {
            isHa = true;
            animator.SetTrigger("isha");
        }
        // Descends before reaching doc and again after reaching ngang; the hover and drift phases
        // move only sideways or not at all.
        if (isVong1 == false || isVong2 == true)
        {
            isFlying = true;
            gameObject.transform.Translate(new Vector3(0, moveY * Time.deltaTime * 60));
        }
        if(isVong1 == true&&isBay==true&&isVong2==false)
        {
            isFlying = false;
            // Drift speed is 0.03 * 60 = 1.8 units per second toward ngang.
            if (gameObject.transform.position.x <= ngang)
            {
                gameObject.transform.Translate(new Vector3(+0.03f * Time.deltaTime * 60, 0));
            }
            else
            {
                gameObject.transform.Translate(new Vector3(-0.03f * Time.deltaTime * 60, 0));
            }
            
        }
        // Reaching y = -4.25 ends the run through PacmanScript flags, without any collision.
        if (transform.position.y <= -4.25f)
        {
            PacmanScript.isStopMove = true;
            PacmanScript.isPlayerDie = true;
            Destroy(gameObject);
        }
    }
    /// <summary>
    /// Update never sets isBay itself, so without a call here the robot keeps hovering at doc.
    /// </summary>
    public void endBay()
    {
        isBay = true;
    }
    void ApplyDamage(int damage)
    {
        // Ignores hits after death, since Destroy only takes effect at frame end.
        if (health <= 0) return;
        animator.SetTrigger("isdame");
        // Each hit knocks the robot 0.3 units up along its local y.
        transform.Translate(new Vector3(0, 0.3f));
        // Only a 3-damage hit on an untouched robot takes the chain branch; 3 damage on a hurt
        // robot goes to the else branch and simply kills it.
        if (damage == 3 && health==3)
        {
            health -= damage;
            float dox = UnityEngine.Random.Range(-2.5f, 2.5f);
            float doy = UnityEngine.Random.Range(-1f, 4f);
            
            // diemPer rises by one per chain kill. 5 rewards per1 and 2 sodan, 6 drops a hopdan at
            // a random spot, and 7 or more drops a sungdoi; pickups vanish after 8 seconds.
            if (PacmanScript.diemPer == 5)
            {
                GameObject attackClone = Instantiate(per1, new Vector2(0, 0), Quaternion.identity) as GameObject;
                Destroy(attackClone, 1f);
                
                PacmanScript.sodan += 2;
            }
            else
            {
                if (PacmanScript.diemPer == 6)
                {
                    GameObject attack1 = Instantiate(hopdan, new Vector3(dox, doy), Quaternion.identity) as GameObject;
                    Destroy(attack1, 8f);
                    GameObject attackClone = Instantiate(per2, new Vector2(0, 0), Quaternion.identity) as GameObject;
                    Destroy(attackClone, 1f);
                }
                else
                {
                    GameObject attack2 = Instantiate(sungdoi, new Vector3(dox, doy), Quaternion.identity) as GameObject;
                    Destroy(attack2, 8f);
                    GameObject attackClone = Instantiate(per3, new Vector2(0, 0), Quaternion.identity) as GameObject;
                    Destroy(attackClone, 1f);
                }
            }
           
            // A chain kill scores diemPer, so three in a row give 5 + 6 + 7 = 18.
            PacmanScript.diem += PacmanScript.diemPer;
            PacmanScript.diemPer++;
            PacmanScript.sodan+=1;
            Destroy(gameObject);
			PacmanScript mainGame =GameObject.Find ("Pacman").GetComponent <PacmanScript> ();
            // An object named kosinh gets no replacement.
            if (name != "kosinh")
			{
				mainGame.createMonsters ();
			}
			GameObject attackClone1 = Instantiate (xac, gameObject.transform.position, Quaternion.identity) as GameObject;
			Destroy (attackClone1, 3f);
            PacmanScript.soquaichet++;
            // Every 12th kill fires one of four triggers in turn: 12, 60... give isChangeBg1; 24,
            // 72 give Bg2; 36, 84 give Bg3; 48, 96 give Bg4.
            if (PacmanScript.soquaichet % 12 == 0 && (PacmanScript.soquaichet - 12) % 48 == 0)
            {
                GameObject.Find("Background").GetComponent<Animator>().SetTrigger("isChangeBg1");
            }
            if (PacmanScript.soquaichet % 12 == 0 && (PacmanScript.soquaichet - 24) % 48 == 0)
            {
                GameObject.Find("Background").GetComponent<Animator>().SetTrigger("isChangeBg2");
            }
            if (PacmanScript.soquaichet % 12 == 0 && (PacmanScript.soquaichet - 36) % 48 == 0)
            {
                GameObject.Find("Background").GetComponent<Animator>().SetTrigger("isChangeBg3");
            }
            if (PacmanScript.soquaichet % 12 == 0 && PacmanScript.soquaichet % 48 == 0)
            {
                GameObject.Find("Background").GetComponent<Animator>().SetTrigger("isChangeBg4");
            }
        }
        else
        {
            // Any non-chain hit, fatal or not, resets the chain reward to 5.
            PacmanScript.diemPer = 5;
            health -= damage;
            if (health <= 0)
            {
                Destroy(gameObject);
                PacmanScript mainGame = GameObject.Find("Pacman").GetComponent<PacmanScript>();
                if (name != "kosinh")
				{
                	mainGame.createMonsters();
				}
                GameObject attackClone2 = Instantiate (xac, gameObject.transform.position, Quaternion.identity) as GameObject;
				Destroy (attackClone2, 3f);
                GameObject attackClone1 = Instantiate(cong3dan, gameObject.transform.position, Quaternion.identity) as GameObject;
                Destroy(attackClone1, 1f);
                // A normal kill gives 3 sodan and 1 point, then runs the same background cycle.
                PacmanScript.sodan+=3;
                PacmanScript.diem += 1;
                PacmanScript.soquaichet++;
                if (PacmanScript.soquaichet % 12 == 0 && (PacmanScript.soquaichet - 12) % 48 == 0)
                {
                    GameObject.Find("Background").GetComponent<Animator>().SetTrigger("isChangeBg1");
                }
                if (PacmanScript.soquaichet % 12 == 0 && (PacmanScript.soquaichet - 24) % 48 == 0)
                {
                    GameObject.Find("Background").GetComponent<Animator>().SetTrigger("isChangeBg2");
                }
                if (PacmanScript.soquaichet % 12 == 0 && (PacmanScript.soquaichet - 36) % 48 == 0)
                {
                    GameObject.Find("Background").GetComponent<Animator>().SetTrigger("isChangeBg3");
                }
                if (PacmanScript.soquaichet % 12 == 0 && PacmanScript.soquaichet % 48 == 0)
                {
                    GameObject.Find("Background").GetComponent<Animator>().SetTrigger("isChangeBg4");
                }
            }
            // Full health never reaches here, and after a fatal hit health is 0 or below, so at
            // most one of these runs.
            if (health == 2)
            {
                q.GetComponent<SpriteRenderer>().sprite = mau[0];
            }
            if (health == 1)
            {
                q.GetComponent<SpriteRenderer>().sprite = mau[1];
            }
            
        }

    }
    void OnCollisionEnter2D(Collision2D coll)
    {
        // Contact with Player ends the run and spawns playerDie at Pacman's position.
        if (coll.gameObject.tag == "Player")
        {
            PacmanScript.isStopMove = true;
            PacmanScript.isPlayerDie = true;
            Instantiate(playerDie, GameObject.Find("Pacman").transform.position, Quaternion.identity);
            Destroy(gameObject);
        }
    }
    /// <summary>
    /// Callback that picks isha while moving vertically and isflying while drifting.
    /// </summary>
    public void endAnimation()
    {
        if (isFlying == true)
        {
            animator.SetTrigger("isha");
        }
        else
        {
            animator.SetTrigger("isflying");
        }
    }
}
