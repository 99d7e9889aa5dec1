/*
 * Keeps the game's sound clips on one object with at least fifteen AudioSources. Start stores this
 * object in the static manager and gives each source a fixed clip by index. Other scripts fetch
 * sources by those indexes, e.g. 3 jump, 5 character snap, 9 to 14 prize machine, and play them
 * through PlayOnce.
 */
using UnityEngine;

public class Sounds : MonoBehaviour {

	/// <summary>
	/// Null until Start runs, so any caller that reaches it earlier fails.
	/// </summary>
	public static GameObject manager;
	
	public AudioClip click;
	public AudioClip endOpen;
	public AudioClip hit;
	public AudioClip jump;
	public AudioClip addcoins;
	public AudioClip character_snap;
	public AudioClip pick_coin;
	public AudioClip prize_machine_appear;
	public AudioClip prize_machine_disappear;
	public AudioClip prize_machine_down;
	public AudioClip prize_machine_left;
	public AudioClip prize_machine_lose;
	public AudioClip prize_machine_right;
	public AudioClip prize_machine_up;
	public AudioClip prize_machine_win;

	void Start () {
		manager = this.gameObject;
		
		// The index order here is the contract that every caller's hard-coded source index depends
		// on.
		GetComponents<AudioSource>()[0].clip = click;
		GetComponents<AudioSource>()[1].clip = endOpen;
		GetComponents<AudioSource>()[2].clip = hit;
		GetComponents<AudioSource>()[3].clip = jump;
		GetComponents<AudioSource>()[4].clip = addcoins;
		GetComponents<AudioSource>()[5].clip = character_snap;
		GetComponents<AudioSource>()[6].clip = pick_coin;
		GetComponents<AudioSource>()[7].clip = prize_machine_appear;
		GetComponents<AudioSource>()[8].clip = prize_machine_disappear;
		GetComponents<AudioSource>()[9].clip = prize_machine_down;
		GetComponents<AudioSource>()[10].clip = prize_machine_left;
		GetComponents<AudioSource>()[11].clip = prize_machine_lose;
		GetComponents<AudioSource>()[12].clip = prize_machine_right;
		GetComponents<AudioSource>()[13].clip = prize_machine_up;
		GetComponents<AudioSource>()[14].clip = prize_machine_win;
	}

	public void PlayOnce(AudioSource audio){
		// A saved "mute" above zero silences all sounds; PlayOneShot lets repeated calls overlap
		// rather than restart.
		if(PlayerPrefs.GetInt("mute") <= 0){
			audio.PlayOneShot(audio.clip);
		}
	}
}
