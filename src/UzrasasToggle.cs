/*
 * Shows the prize machine's result from machine_hand.status. A 0 shows the try-again sprite with
 * the lose sound; anything else shows the win sprite and sound and starts a halo at the icon. Both
 * then restart the blink animation. playDown and playUp only play machine movement sounds.
 */
using UnityEngine;

public class UzrasasToggle : MonoBehaviour {

	public SpriteRenderer uzrasas;
	public Animator uzrasasAnimator;

	public Sprite tryagain;
	public Sprite youwon;

	public GameObject halo;
	public GameObject icon;

	public void toggleUzrasas(){
		if(machine_hand.status == 0){
			Sounds.manager.GetComponent<Sounds>().PlayOnce(Sounds.manager.GetComponents<AudioSource>()[11]);
			uzrasas.sprite = tryagain;
		}else{
			Sounds.manager.GetComponent<Sounds>().PlayOnce(Sounds.manager.GetComponents<AudioSource>()[14]);
			uzrasas.sprite = youwon;
			// The halo starts at zero scale at the icon and its animation restarts at time 0.
			halo.transform.localScale = Vector3.zero;
			halo.SetActive(true);
			halo.transform.position = icon.transform.position;
			halo.GetComponent<Animator>().Play("halo", -1, 0);
		}
		uzrasasAnimator.Play("blink",-1,0);
	}

	public void playDown(){
		Sounds.manager.GetComponent<Sounds>().PlayOnce(Sounds.manager.GetComponents<AudioSource>()[9]);
	}
	public void playUp(){
		Sounds.manager.GetComponent<Sounds>().PlayOnce(Sounds.manager.GetComponents<AudioSource>()[13]);
	}
}
