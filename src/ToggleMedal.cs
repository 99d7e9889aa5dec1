/*
 * Shows a medal image for SquirrelManager.score each time it is enabled. The highest threshold
 * reached picks the gold, silver or bronze sprite. While a medal shows, Update blinks it, hidden
 * for half a second and then visible for half a second.
 */
using UnityEngine;

public class ToggleMedal : MonoBehaviour {

	public int bronze;
	public int silver;
	public int gold;

	private Color32 color_full;
	private Color32 color_empty;

	public Sprite sprite_bronze;
	public Sprite sprite_silver;
	public Sprite sprite_gold;

	private bool showMedal;
	private float timer;

	void Start () {
		 color_full = new Color32(255,255,255,255);
		 color_empty = new Color32(255,255,255,0);
	}

	void OnEnable(){
		showMedal = false;
		toggleMedal();
	}

	void toggleMedal(){
		// Gold is checked first, so thresholds are expected to rise from bronze to gold; with
		// 10/25/50, a score of 30 gets silver.
		if(SquirrelManager.score >= gold){
			GetComponent<UnityEngine.UI.Image>().color = color_full;
			GetComponent<UnityEngine.UI.Image>().sprite = sprite_gold;
			showMedal = true;
		}else if(SquirrelManager.score >= silver){
			GetComponent<UnityEngine.UI.Image>().color = color_full;
			GetComponent<UnityEngine.UI.Image>().sprite = sprite_silver;
			showMedal = true;
		}else if(SquirrelManager.score >= bronze){
			GetComponent<UnityEngine.UI.Image>().color = color_full;
			GetComponent<UnityEngine.UI.Image>().sprite = sprite_bronze;
			showMedal = true;
		}else{
			// Below bronze the image is made fully transparent and the blink stays off.
			showMedal = false;
			GetComponent<UnityEngine.UI.Image>().color = color_empty;
		}
	}

	void Update(){
		if(showMedal){
			timer += Time.deltaTime;
			if(timer < 0.50f){
				GetComponent<UnityEngine.UI.Image>().color = color_empty;
			}else if(timer < 1.0f){
				GetComponent<UnityEngine.UI.Image>().color = color_full;
			}else{
				// Resetting at one second repeats the hidden-then-visible cycle.
				timer =0;
			}
		}
	}
}
