using UnityEngine;

/// <summary>
/// Slower falling decorative piece, removed below y = -7.
/// </summary>
public class May2 : MonoBehaviour {

	// Update is called once per frame
	void Update () {
        transform.Translate(new Vector3(0, -0.01f));
        if (transform.position.y <= -7)
        {
            Destroy(gameObject);
        }
    }
}
