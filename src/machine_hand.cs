/*
 * Runs the prize machine claw. Until a click, Update swings the hand between x = -0.69 and 0.69,
 * switching direction, animator trigger and sound at each end. The first click grabs and picks a
 * random character. It writes the unlock, selection or life to PlayerPrefs and Back_Select, and
 * sets the static status that UzrasasToggle reads.
 */
using UnityEngine;
using System.Collections.Generic;

public class machine_hand : MonoBehaviour {
	
	/// <summary>
	/// 1 means win and 0 means lose.
	/// </summary>
	public static int status = 0;

	public float speed;
	private bool goLeft = true;
	private bool pressed;

	public Sprite live;
	public GameObject hand;

	public List <Sprite> chars;
	public SpriteRenderer character;
	public SpriteRenderer uzrasas;

	public Sprite winaprize;

	public Animator uzrasasAnimator;

	/// <summary>
	/// Every enable resets the prompt, triggers, direction and hand position, so the machine can be
	/// played again.
	/// </summary>
	void OnEnable(){
		pressed = false;
		uzrasas.sprite = winaprize;
		hand.GetComponent<Animator>().ResetTrigger("goRight");
		hand.GetComponent<Animator>().ResetTrigger("goLeft");
		goLeft = true;
		hand.transform.localPosition = new Vector3(0.0f, hand.transform.localPosition.y, hand.transform.localPosition.z);
	}
	void Update () {

		if(!pressed){
			if(goLeft){
				hand.transform.localPosition = new Vector3(hand.transform.localPosition.x - speed*Time.deltaTime, hand.transform.localPosition.y, hand.transform.localPosition.z);
			}else{
				hand.transform.localPosition = new Vector3(hand.transform.localPosition.x + speed*Time.deltaTime, hand.transform.localPosition.y, hand.transform.localPosition.z);
			}

			// Snapping to the edge keeps the overshoot from one frame out of the next swing.
			if(hand.transform.localPosition.x < -0.69f){
				Sounds.manager.GetComponent<Sounds>().PlayOnce(Sounds.manager.GetComponents<AudioSource>()[12]);
				Sounds.manager.GetComponents<AudioSource>()[10].Stop();
				hand.GetComponent<Animator>().SetTrigger("goRight");
				hand.transform.localPosition = new Vector3(-0.69f, hand.transform.localPosition.y, hand.transform.localPosition.z);
				goLeft = false;
			}else if(hand.transform.localPosition.x > 0.69f){
				Sounds.manager.GetComponent<Sounds>().PlayOnce(Sounds.manager.GetComponents<AudioSource>()[10]);
				Sounds.manager.GetComponents<AudioSource>()[12].Stop();
				hand.GetComponent<Animator>().SetTrigger("goLeft");
				hand.transform.localPosition = new Vector3(0.69f, hand.transform.localPosition.y, hand.transform.localPosition.z);
				goLeft = true;
			}
		
			// Setting pressed stops the swing and ignores further clicks until the next enable.
			if(Input.GetMouseButtonDown(0)){
				uzrasasAnimator.Play("idle",-1,0);
				pressed = true;
				hand.GetComponent<Animator>().SetTrigger("catch");
			
				// The upper bound is exclusive and the lower bound is 1, so with 9 sprites the
				// pick is 1 to 8 and never index 0.
				int rand = Random.Range(1, chars.Count);

				// With no saved life, a new character is unlocked and selected as a win. Otherwise
				// a roll of 21 to 100 (80 of 101 values) awards a life and shows the life sprite;
				// a lower roll only selects the character and counts as a loss.
				if(PlayerPrefs.GetInt("lives") <= 0){
					character.sprite = chars[rand];
					if(PlayerPrefs.GetInt("char"+rand) <= 0){
						status = 1;
						PlayerPrefs.SetInt("char"+rand,1);
						PlayerPrefs.SetInt("selected", rand);
						PlayerPrefs.Save();
						Back_Select.selected = "char"+rand;
					}else if(Random.Range(0,101) > 20){ 
						status = 1;
						character.sprite = live;
						PlayerPrefs.SetInt("lives", 1);
						PlayerPrefs.Save();
					}else{ 
						status = 0;
						PlayerPrefs.SetInt("selected", rand);
						PlayerPrefs.Save();
						Back_Select.selected = "char"+rand;
					}
				}else{
					character.sprite = chars[rand];
					if(PlayerPrefs.GetInt("char"+rand) <= 0){
						status = 1;
						PlayerPrefs.SetInt("char"+rand,1);
						PlayerPrefs.SetInt("selected", rand);
						Back_Select.selected = "char"+rand;
						PlayerPrefs.Save();
					}else{ 
						status = 0;
						PlayerPrefs.SetInt("selected", rand);
						Back_Select.selected = "char"+rand;
						PlayerPrefs.Save();
					}
				} 
			}
		}
	}
}
