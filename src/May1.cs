using UnityEngine;

/// <summary>
/// Falling decorative piece removed once it is well below the screen.
/// </summary>
public class May1 : MonoBehaviour {

    // Update is called once per frame
    void Update () {
        // Moves a fixed amount per frame, so fall speed depends on frame rate.
        transform.Translate(new Vector3(0, -0.02f));
        if(transform.position.y <= -7)
        {
            Destroy(gameObject);
        }
	}
}
