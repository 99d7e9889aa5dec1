/*
 * Logs the name of each 2D collider that enters this trigger.
 */
using UnityEngine;

public class Trigger : MonoBehaviour {

	void OnTriggerEnter2D(Collider2D other){
		print(other.name);
	}
}
