/*
 * Grows the object's uniform scale toward 3 while up is set, and shrinks it toward 1.5 while down
 * is set, at scaleSpeed per second; it snaps to the limit and clears the flag once only the x
 * component passes it.
 */
using UnityEngine;

public class CharacterScale : MonoBehaviour {

	public float scaleSpeed;
	public bool up;
	public bool down;
	
	// Update is called once per frame
	void Update () {
		if (up) {
			transform.localScale += new Vector3 (scaleSpeed * Time.deltaTime, scaleSpeed * Time.deltaTime, scaleSpeed * Time.deltaTime);
			if (transform.localScale.x >= 3f) {
				up = false;
				transform.localScale = new Vector3 (3f, 3f, 3f);
			}
		}
		if (down) {
			transform.localScale -= new Vector3 (scaleSpeed * Time.deltaTime, scaleSpeed * Time.deltaTime, scaleSpeed * Time.deltaTime);
			if (transform.localScale.x <= 1.5f) {
				down = false;
				transform.localScale = new Vector3 (1.5f, 1.5f, 1.5f);
			}
		}
	}
}
