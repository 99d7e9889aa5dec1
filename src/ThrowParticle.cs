/*
 * Moves an object in a random XY direction at speed and destroys it after 0.3 seconds.
 */
using UnityEngine;

public class ThrowParticle : MonoBehaviour {

	private float timer;
	public float speed = 1.0f;

	private Vector3 rand;

	void Start () {
		rand = new Vector3(Random.onUnitSphere.x, Random.onUnitSphere.y,0.0f);
		timer = 0;
	}
	
	void Update () {
		timer += Time.deltaTime;

		transform.Translate(rand * Time.deltaTime * speed);
		if(timer > 0.3f) Destroy(this.gameObject);
	}
}
