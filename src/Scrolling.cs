/*
 * Runs a horizontal character picker whose children sit in 1.5-unit slots. OnEnable restores the
 * saved "selected" slot, dims characters not owned in PlayerPrefs and enlarges the chosen one.
 * Each frame, Update clamps the strip, works out which slot is centred, and swaps the
 * CharacterScale up/down flags when that slot changes. It also turns mouse drags into velocity,
 * lets the velocity decay after release and then eases the strip onto the slot centre.
 */
using UnityEngine;

public class Scrolling : MonoBehaviour {

	private string parinktas;
	public float slowDown = 0.95f;
	public float speed = 5.0f;
	public float sensitivity = 0.1f;
	
	private Vector2 currentPosition;
	private Vector2 lastPosition;
	private Vector2 deltaPosition;
	private bool triggered = false;
	/// <summary>
	/// Horizontal velocity in world units per second, added to the position at the end of every
	/// Update.
	/// </summary>
	private float greitis;

	void Start () {
		greitis = 0;
		parinktas = string.Empty;
	}

	void OnEnable(){
		parinktas = "char"+PlayerPrefs.GetInt("selected");

		for (int i = 0; i < transform.childCount; i++) {
			transform.GetChild(i).GetComponent<CharacterScale>().up = false;
			transform.GetChild(i).GetComponent<CharacterScale>().down = false;
			transform.GetChild(i).localScale = new Vector3(1.5f,1.5f,1.5f);

			// A child is dimmed when its PlayerPrefs value, keyed by its own name, is zero or
			// less, except "char0", which is always shown lit.
			if(PlayerPrefs.GetInt(transform.GetChild(i).name) <= 0 && transform.GetChild(i).name != "char0"){
				transform.GetChild(i).GetComponent<SpriteRenderer>().color = new Color32(50,45,46,255);
			}else{
				transform.GetChild(i).GetComponent<SpriteRenderer>().color = new Color32(255,255,255,255);
			}

			if(transform.GetChild(i).name == parinktas){
				Back_Select.selected = parinktas;
				transform.GetChild(i).localScale = new Vector3(3.0f, 3.0f,3.0f);
			}
		}
		// Puts slot "selected" at the centre, e.g. selected = 4 gives x = -(6 - 6) = 0, which
		// Update maps to index 5, child 4.
		transform.localPosition = new Vector3(-(PlayerPrefs.GetInt("selected")*1.5f-6.0f),0.0f,0.0f);
	}
	void Update () {
		transform.position = new Vector3(Mathf.Clamp(transform.position.x, -6.0f, 6.0f), transform.position.y, 0.0f);

		// Maps x to the nearest 1-based slot counted from the right, e.g. x = 6 gives 9 - 8 = 1, so
		// children 0..8 are expected.
		int index = 9 - Mathf.RoundToInt((transform.localPosition.x+6.0f)/1.5f);

		// Works only when the centred slot changes: it shrinks every enlarged child, grows the new
		// one, publishes it to Back_Select.selected and plays the snap sound.
		if(parinktas != "char"+(index-1)){
			parinktas = "char"+(index-1);
			for (int i = 0; i < transform.childCount; i++) {
				transform.GetChild(i).GetComponent<CharacterScale>().up = false;
				if(transform.GetChild(i).localScale.x > 1.5) transform.GetChild(i).GetComponent<CharacterScale>().down = true;
			}
			
			transform.GetChild(index-1).GetComponent<CharacterScale>().down = false;
			transform.GetChild(index-1).GetComponent<CharacterScale>().up = true;

			parinktas = transform.GetChild(index-1).name;
			Back_Select.selected = parinktas;
		
			Sounds.manager.GetComponent<Sounds>().PlayOnce(Sounds.manager.GetComponents<AudioSource>()[5]);

		}


		if(Input.GetMouseButton(0)){
			currentPosition = Input.mousePosition;
			
			// On the first pressed frame, lastPosition is set to the current position, so the
			// delta starts at zero and no jump follows.
			if(!triggered){
				lastPosition = currentPosition;
				deltaPosition = currentPosition - lastPosition;
				greitis = speed;
				triggered = true;
			}
			// Velocity is speed times |delta x| times sensitivity, signed like the drag, e.g. 5 *
			// 20 * 0.1 = 10 for a 20-pixel move; the delta used is the one stored last frame.
			if(deltaPosition.x < 0.0f){
				greitis = speed;
	            greitis = -Mathf.Abs(greitis * deltaPosition.x * sensitivity);
			}else if(deltaPosition.x > 0.0f){
				greitis = speed;
	            greitis = Mathf.Abs(greitis * deltaPosition.x * sensitivity);
			}else{
				greitis = 0.0f;
			}
			deltaPosition = currentPosition - lastPosition;
			lastPosition = currentPosition;
		}else {
			triggered = false;
			// After release, velocity shrinks by slowDown every frame; once under 0.5 it stops and
			// the strip moves 10% per frame toward the centre of the current slot.
			greitis *= slowDown;
			if(Mathf.Abs(greitis) < 0.5f){
				greitis = 0.0f;
				transform.localPosition = new Vector3(Mathf.Lerp(transform.localPosition.x, -((index-1)*1.5f-6.0f), 0.1f),0.0f,0.0f);
			}
		}
		
	    transform.position += new Vector3(greitis * Time.deltaTime,0,0);

	}
}
