/*
 * Moves one squirrel by KoalaControl.cs per second, up for positive x scale and down otherwise.
 * Beyond the screen edge plus 2, it destroys itself, removes the lane's first entry and asks the
 * manager to append a replacement.
 */
using UnityEngine;

public class SquirrelRun : MonoBehaviour {

	void Start () {
		// A random start phase keeps squirrels from running in step.
		GetComponent<Animator>().Play("squirrel_run",-1,Random.Range(0.0f, 1.0f));
	}
	
	void Update () {
		if(transform.localScale.x > 0){
	        transform.position = new Vector2(transform.position.x, transform.position.y + KoalaControl.cs * Time.deltaTime);
	        if(transform.position.y > SquirrelManager.heightTop + 2){
	            Destroy(this.gameObject);
	            SquirrelManager.sm.squirrels_right.RemoveAt(0);
	            SquirrelManager.sm.AddRight();
	        }
		}else{
			transform.position = new Vector2(transform.position.x, transform.position.y - KoalaControl.cs * Time.deltaTime);
			if(transform.position.y < SquirrelManager.heightDown - 2){
				Destroy(this.gameObject);
				SquirrelManager.sm.squirrels_left.RemoveAt(0);
				SquirrelManager.sm.AddLeft();
			}
		}
	}
}
