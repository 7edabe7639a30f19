/*
 * Handles the player's death by spawning xacPlayer 0.25 units lower, hiding the Pacman sprite,
 * destroying its shadow and setting PacmanScript.isDead after one second.
 */
using UnityEngine;

public class PlayerDieScript : MonoBehaviour
{
    public GameObject xacPlayer;

    void Start()
    {
        GetComponent<Animator>().speed = Time.timeScale;
    }

    void Update()
    {

    }

    void dead()
    {
        PacmanScript.isDead = true;
    }

    public void PlayerDie()
    {
        Instantiate(xacPlayer, new Vector2(gameObject.transform.position.x, gameObject.transform.position.y - 0.25f), Quaternion.identity);
        GameObject.Find("Pacman").GetComponent<SpriteRenderer>().enabled = false;
        Destroy(GameObject.Find("PacmanShadow"));
        // Invoke finds "dead" by name, so renaming that method silently stops the flag from being
        // set.
        this.Invoke("dead", 1f);
    }
}
