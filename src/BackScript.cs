/*
 * Shrinks while pressed, then restores its scale on release and loads the GameMenu scene.
 */
using UnityEngine;

public class BackScript : MonoBehaviour {
	void OnMouseDown() {
		transform.localScale = new Vector3(0.9f, 0.9f, 0.9f);
	}
	void OnMouseUp() {
		transform.localScale = new Vector3(1, 1, 1);
		Application.LoadLevel ("GameMenu");
	}
}
