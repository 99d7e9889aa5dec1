/*
 * Drives the player character each frame: while injump it moves horizontally toward xright or
 * xleft at a speed multiplied by jumpSpeedKoef every frame, otherwise it climbs vertically at
 * climbSpeed. A tap while climbing calls makeJump, and each landing raises SquirrelManager.score
 * and calls scoreUpdate, which adds climbing speed, shrinks the shared squirrel gaps and redraws
 * the digit sprites. Overlap with a visible squirrel from SquirrelManager's lists, or leaving the
 * yMin..yMax band, leads to gameOver. gameOver either spends the saved extra life and lets play go
 * on, or ends the run, storing the best score and disabling this component. While tutorialas is
 * set, hits only hide squirrels and checkValidity freezes time to prompt a jump.
 */
using UnityEngine;
using System.Collections.Generic;
using UnityEngine.UI;
using Prime31;

public class KoalaControl : MonoBehaviour {

	public GameObject gameOverWindow;
	public GameObject ingame;
	public GameObject heart;
	public float climbSpeed;
	public float jumpSpeedKoef;
	public float jumpSpeed;
	public float yMax;
	public float yMin;
	/// <summary>
	/// Static copy of climbSpeed, updated in restart and scoreUpdate.
	/// </summary>
	public static float cs;
	public GameObject score;
	public GameObject tutorial;
	public GameObject tutorialButton;
	public List<Sprite> numbers; // array for score
	public bool tutorialas;
	public SquirrelManager squirrelManager;
	public spawnCoin spC;
	/// <summary>
	/// Read by MachineEnd.machinesEnd to choose between the end window and character selection.
	/// </summary>
	public static int last = 0;

	/// <summary>
	/// Starting true means taps are ignored until the first landing, because the tap check in
	/// Update requires injump to be false.
	/// </summary>
	private bool injump = true;
	private bool left;
	/// <summary>
	/// The two landing x positions; a full jump covers 2.165 + 2.165 = 4.33 units.
	/// </summary>
	private float xleft = -2.165f;
	private float xright = 2.165f;
	private float tutTimer;
	private float startJumpSpeed;
	private float startClimbSpeed;
	private bool bad;

	void Awake () {
		// The tutorial runs until the "tutorial" pref reaches 3; it is raised by one each time a
		// tutorial session ends in makeJump or Update.
		if (PlayerPrefs.GetInt ("tutorial") < 3) {
			tutorialas = true;
		} else {
			tutorialas = false;
		}
		PlayerPrefs.Save ();
		startClimbSpeed = climbSpeed;

		// activate selected character
		foreach (Transform go in transform.GetComponentsInChildren<Transform>(true)) {
			go.gameObject.SetActive (false);
			if (go.name == "char" + PlayerPrefs.GetInt ("selected")) {
				go.gameObject.SetActive (true);
			}
		}
		transform.gameObject.SetActive (true);
	}

	public void restart() {
		tutTimer = 0f;
		if (PlayerPrefs.GetInt ("tutorial") < 3) {
			tutorialas = true;
		} else {
			tutorialas = false;
		}
		spC.enabled = true;
		spawnCoin.increment = 0;	
		climbSpeed = startClimbSpeed;
		cs = startClimbSpeed;
		// The current jumpSpeed becomes the value restored after each landing and in gameOver,
		// undoing the per-frame growth applied during a jump.
		startJumpSpeed = jumpSpeed;
		injump = true;
		left = true;
		// koala turn around
		transform.localScale = new Vector3(transform.localScale.x * -1, 1, 1);
	}

	void scoreUpdate() {
		spawnCoin.increment += 1;
		spC.GetComponent<spawnCoin>().spawnCoinNow();
		// The score is raised before this call, so climbing speeds up by 0.2 on each of the first
		// 10 landings, at most 2.0 above the start value.
		if (SquirrelManager.score <= 10) {
			climbSpeed += 0.2f;
			cs = climbSpeed;
		} 
		// Both squirrel gap limits shrink by 0.3 on each of the first 15 landings, 4.5 in total.
		if (SquirrelManager.score <= 15) {
			SquirrelManager.currentMaxGap -= 0.3f;
			SquirrelManager.currentMinGap -= 0.3f;
		}
		if (SquirrelManager.score <= 99999) {
	
			// Every digit slot is reset to x = i * 64 and hidden before the current digits are
			// laid out.
			for (int i = 0; i < score.transform.childCount; i++) {
				score.transform.GetChild (i).transform.GetComponent<RectTransform>().anchoredPosition = new Vector2 (i * 64, 0);
				score.transform.GetChild (i).gameObject.SetActive (false);
			}
			string scoreText = SquirrelManager.score.ToString ();
			// Each shown digit is shifted left by (n - 1) * 32 to center n digits; for a score of
			// 42 the slots at 0 and 64 end at -32 and 32. The digit value indexes numbers, so it
			// needs ten sprites, and score needs a child slot per digit.
			for (int i = 0; i < scoreText.Length; i++) {
				score.transform.GetChild (i).transform.GetComponent<RectTransform>().anchoredPosition += new Vector2 (-(scoreText.Length - 1) * 32, 0);
				score.transform.GetChild (i).gameObject.SetActive (true);
				score.transform.GetChild (i).GetComponent<Image>().sprite = numbers[int.Parse (scoreText [i].ToString())];
			}
		}
	}

	void gameOver() {
		// Audio source index 2 on the Sounds manager is played for every hit, whether or not a
		// life is spent.
		Sounds.manager.GetComponent<Sounds> ().PlayOnce (Sounds.manager.GetComponents<AudioSource> () [2]);
		// if you did not use second life
		if (PlayerPrefs.GetInt ("lives") <= 0) {
			foreach (GameObject oldCoin in GameObject.FindGameObjectsWithTag ("coin")) {
				Destroy (oldCoin);
			}
			injump = false;
			// check if score is better than record
			if (SquirrelManager.score > PlayerPrefs.GetInt ("best")) {
				SquirrelManager.record = true;
			} else {
				SquirrelManager.record = false;
			}
			PlayerPrefs.SetInt ("best", Mathf.Max (PlayerPrefs.GetInt ("best"), SquirrelManager.score));
			PlayerPrefs.Save ();
			// destroy coin if it exists
			spawnCoin.coin1 = null;
			spawnCoin.coinActive = false;
			Dictionary<string, string> parameters = new Dictionary<string, string> () { {"Score", "" + SquirrelManager.score} };
			FlurryAnalytics.logEvent ("Game over", parameters, false);

			// send score bestScore and check if can unlock achievement
			PlayGameServices.submitScore ("YOUR_LEADERBOARD_ID", SquirrelManager.score);
			// Thresholds are cumulative; a score of 160 unlocks the first three achievements.
			if (SquirrelManager.score >= 20) {
				PlayGameServices.unlockAchievement ("YOUR_ACHIEVEMENT_ID_1", true);
			}
			if (SquirrelManager.score >= 70) {
				PlayGameServices.unlockAchievement ("YOUR_ACHIEVEMENT_ID_2", true);
			}
			if (SquirrelManager.score >= 150) {
				PlayGameServices.unlockAchievement ("YOUR_ACHIEVEMENT_ID_3", true);
			}
			if (SquirrelManager.score >= 200) {
				PlayGameServices.unlockAchievement ("YOUR_ACHIEVEMENT_ID_4", true);
			}
			if (SquirrelManager.score >= 300) {
				PlayGameServices.unlockAchievement ("YOUR_ACHIEVEMENT_ID_5", true);
			}
			jumpSpeed = startJumpSpeed;

			// turn off squirrels
			foreach (GameObject squirrel in SquirrelManager.sm.squirrels_left) {
				squirrel.GetComponent<SquirrelRun> ().enabled = false;
				squirrel.GetComponent<Animator> ().enabled = false;
			}
			foreach (GameObject squirrel in SquirrelManager.sm.squirrels_right) {
				squirrel.GetComponent<SquirrelRun> ().enabled = false;
				squirrel.GetComponent<Animator> ().enabled = false;
			}
			GetComponentInChildren<Animator> ().Play ("koala_fall", -1, 0f);
			foreach (GameObject hrt in GameObject.FindGameObjectsWithTag("heart")) {
				Destroy (hrt);
			}
			// Disabling this component stops Update, so no further movement or collision checks
			// run after the fall animation starts.
			GetComponent<KoalaControl> ().enabled = false;
		} else {
			PlayerPrefs.SetInt ("lives", 0);
			PlayerPrefs.Save ();
			// heart life animation
			if (GameObject.FindGameObjectWithTag ("heart") == null) {
				GameObject hrt = Instantiate (heart, transform.position, Quaternion.identity) as GameObject;
				hrt.transform.localScale = new Vector3(transform.localScale.x, 1, 1);
			}

			GameObject.FindGameObjectWithTag ("coinsUI").GetComponent<coinsUpdate> ().updateCoins ();
		}
	}

	public void makeJump() {
		Sounds.manager.GetComponent<Sounds> ().PlayOnce (Sounds.manager.GetComponents<AudioSource> () [3]);
		GetComponentInChildren<Animator> ().Play ("koala_jump", -1, 0f);
		// Each jump flips the direction flag and mirrors the sprite, so the next Update frame
		// moves toward the other trunk.
		left = !left; 
		injump = true;
		transform.localScale = new Vector3(transform.localScale.x * -1, 1, 1);
		// Reaching a score of 7 on a jump ends the tutorial for this run and counts one tutorial
		// session.
		if (SquirrelManager.score >= 7 && tutorialas) {
			tutorialas = false;
			if (PlayerPrefs.GetInt ("tutorial") < 3) {
				PlayerPrefs.SetInt ("tutorial", PlayerPrefs.GetInt ("tutorial") + 1);
				PlayerPrefs.Save ();
			}
		}
	}

	void makeJumpTutorial() {
		// A time scale of 0 zeroes Time.deltaTime, which freezes all movement and tutTimer until
		// the next tap in Update sets it back to 1.
		Time.timeScale = 0f;
		tutorialButton.SetActive (true);
		tutorial.SetActive (true);
	}

	void checkValidity() {
		// Predicts whether a jump made now would hit a squirrel on the side the jump lands on, and
		// prompts one only when it would not.
		bad = false;
		// check if squirrel are blocking the way

		float jumpHorizontalDist = Mathf.Abs (xleft) + xright;
		// Time needed to cross the gap at the current speed; with jumpSpeed 8.66 this is 0.5 s,
		// and with climbSpeed 2 the bands below shift by 1 unit.
		float jumpTime = jumpHorizontalDist / jumpSpeed;

		// check if there is a squirrel located on the way

		if (!injump) {
			// The same hit bands as in Update are widened by jumpTime * climbSpeed to cover the
			// vertical travel during the jump; any visible squirrel inside them sets bad and stops
			// the scan.
			if (!left) {
				for (int i = 0; i < squirrelManager.squirrels_right.Count; i++) {
					if (squirrelManager.squirrels_right[i].GetComponent<SpriteRenderer> ().enabled) {
						if (squirrelManager.squirrels_right [i].transform.position.y + (jumpTime * climbSpeed) >= transform.position.y) {
							if (squirrelManager.squirrels_right [i].transform.position.y - 0.04f <= transform.position.y + 0.341f - (jumpTime * climbSpeed)) {
								bad = true;
								break;
							}
						}
						else {
							if (squirrelManager.squirrels_right [i].transform.position.y + 0.237f >= transform.position.y - 0.3f - (jumpTime * climbSpeed)) {
								bad = true;
								break;
							}  
						}
					}

				}
			} else {
				for (int i = 0; i < squirrelManager.squirrels_left.Count; i++) {
					if (squirrelManager.squirrels_left[i].GetComponent<SpriteRenderer> ().enabled) {
						if (squirrelManager.squirrels_left [i].transform.position.y - (jumpTime * climbSpeed) >= transform.position.y) {
							if (squirrelManager.squirrels_left [i].transform.position.y - 0.242f <= transform.position.y + 0.3f + (jumpTime * climbSpeed)) {
								bad = true;
								break;
							}
						}
						else {
							if (squirrelManager.squirrels_left [i].transform.position.y + 0.126f >= transform.position.y - 0.3f + (jumpTime * climbSpeed)) {
								bad = true;
								break;
							}  
						}
					}

				}
			}
		}

		// A prompt is shown only when the character is at least 0.8 away from the edge it is
		// climbing toward, so there is time to react before the bounds check below.
		if (!bad) {
			if (!injump && tutorialas) {
				if (left) {
					if (transform.position.y < yMax - 0.8f) {
						makeJumpTutorial ();
						tutTimer = 0f;
					}
				}
				if (!left) {
					if (transform.position.y > yMin + 0.8f) {
						makeJumpTutorial ();
						tutTimer = 0f;
					}
				} 
			}
		}
	}

	void Update () {

		// Taps count only while climbing; during a jump they are ignored.
		if (Input.GetMouseButtonDown (0) && !injump) {
			// A tap with the tutorial overlay hidden but tutorialas still set ends the tutorial
			// and counts one session.
			if (!tutorial.activeSelf && tutorialas) {
				tutorialas = false;
				if (PlayerPrefs.GetInt ("tutorial") < 3) {
					PlayerPrefs.SetInt ("tutorial", PlayerPrefs.GetInt ("tutorial") + 1);
					PlayerPrefs.Save ();
				}
			}
			// Unfreezes time after a makeJumpTutorial pause so the jump started next can move.
			if (Time.timeScale <= 0f) {
				Time.timeScale = 1f;
			}
			tutTimer = 0f;
			makeJump ();
		}

		// tutTimer grows only while climbing, so checkValidity starts running every frame after
		// one second on a trunk and the timer is reset when a prompt is shown.
		if (tutorialas) {
			if (!injump) {
				tutTimer += Time.deltaTime;
			}
			if (tutTimer >= 1f) {
				checkValidity ();
			}
		}

		if (injump) {
			// The speed is multiplied every frame, not every second; with a factor of 1.05 it is
			// about 1.63 times the start value after 10 frames.
			jumpSpeed *= jumpSpeedKoef;
			if (left) {
				// if squirrel can jump under you - game over
				if (transform.position.x >= 1.7f) {
					for (int i = 0; i < squirrelManager.squirrels_right.Count; i++) {
						// check if there is visible squirrel
						if (squirrelManager.squirrels_right[i].GetComponent<SpriteRenderer> ().enabled) {
							// check whether squirrel is higher or lower
							if (squirrelManager.squirrels_right [i].transform.position.y >= transform.position.y) {
								// A squirrel above counts as a hit when its y minus 0.04 reaches
								// the character's y plus 0.341; a squirrel below counts when its y
								// plus 0.237 reaches the character's y minus 0.3.
								if (squirrelManager.squirrels_right [i].transform.position.y - 0.04f <= transform.position.y + 0.341f) {
									// With an extra life, the hit squirrel is hidden so it cannot
									// trigger again, and gameOver then spends the life.
									if (PlayerPrefs.GetInt ("lives") > 0) {
										squirrelManager.squirrels_right [i].GetComponent<SpriteRenderer> ().enabled = false;
									}
									if (tutorialas) {
										squirrelManager.squirrels_right [i].GetComponent<SpriteRenderer> ().enabled = false;
									} else {
										gameOver ();
										return;
									}
								}
							} else {
								if (squirrelManager.squirrels_right [i].transform.position.y + 0.237f >= transform.position.y - 0.3f) {
									if (PlayerPrefs.GetInt ("lives") > 0) {
										squirrelManager.squirrels_right [i].GetComponent<SpriteRenderer> ().enabled = false;
									}
									if (tutorialas) {
										squirrelManager.squirrels_right [i].GetComponent<SpriteRenderer> ().enabled = false;
									} else {
										gameOver ();
										return;
									}
								}
							}
						}
					}
				}
				// move right
				// check if coin is at your level
				if (spawnCoin.coinActive) {
					if (transform.position.x <= 0) {
						if (spawnCoin.coin1.transform.position.y - 0.11f < transform.position.y + 0.35f) {
							if (spawnCoin.coin1.transform.position.y + 0.11f > transform.position.y - 0.3f) {
								// change bool value to spawn coin on screen
								spawnCoin.coinActive = false;
								// coinActive is cleared before DestroyCoin is called on the same
								// coin1 reference.
								spawnCoin.coin1.GetComponent<coinCollect> ().DestroyCoin ();
							}
						}
					}
				}
				transform.position = new Vector2 (transform.position.x + jumpSpeed * Time.deltaTime, transform.position.y);
				// Landing clamps x to the trunk, resets the accelerated speed, then raises the
				// score before scoreUpdate reads it.
				if (transform.position.x >= xright) {
					transform.position = new Vector2 (xright, transform.position.y);
					GetComponentInChildren<Animator> ().Play ("koala_climb", -1, 0f);
					injump = false;
					jumpSpeed = startJumpSpeed;
					SquirrelManager.score++;
					scoreUpdate ();
				}
			} else {
				// if squirrel can jump under you - game over
				if (transform.position.x <= -1.7f) {
					for (int i = 0; i < squirrelManager.squirrels_left.Count; i++) {
						// check if there is visible squirrel
						if (squirrelManager.squirrels_left[i].GetComponent<SpriteRenderer> ().enabled) {
							// check whether squirrel is higher or lower
							if (squirrelManager.squirrels_left [i].transform.position.y >= transform.position.y) {
								if (squirrelManager.squirrels_left [i].transform.position.y - 0.242f <= transform.position.y + (0.3f)) {
									if (PlayerPrefs.GetInt ("lives") > 0) {
										squirrelManager.squirrels_left [i].GetComponent<SpriteRenderer> ().enabled = false;
									}
									if (tutorialas) {
										squirrelManager.squirrels_left [i].GetComponent<SpriteRenderer> ().enabled = false;
									} else {
										gameOver ();
										return;
									}
								}
							} else {
								if (squirrelManager.squirrels_left [i].transform.position.y + 0.126f >= transform.position.y - 0.3f) {
									if (PlayerPrefs.GetInt ("lives") > 0) {
										squirrelManager.squirrels_left [i].GetComponent<SpriteRenderer> ().enabled = false;
									}
									if (tutorialas) {
										squirrelManager.squirrels_left [i].GetComponent<SpriteRenderer> ().enabled = false;
									} else {
										gameOver ();
										return;
									}
								}
							}
						}
					}
				}
				// move left
				// check if coin is at your level
				if (spawnCoin.coinActive) {
					if (transform.position.x <= 0) {
						if (spawnCoin.coin1.transform.position.y - 0.11f < transform.position.y + 0.35f) {
							if (spawnCoin.coin1.transform.position.y + 0.11f > transform.position.y - 0.3f) {
								// change bool value to spawn coin on screen
								spawnCoin.coinActive = false;
								spawnCoin.coin1.GetComponent<coinCollect> ().DestroyCoin ();
							}
						}
					}
				}

				transform.position = new Vector2 (transform.position.x - jumpSpeed * Time.deltaTime, transform.position.y);
				if (transform.position.x <= xleft) {
					transform.position = new Vector3 (xleft, transform.position.y);
					GetComponentInChildren<Animator> ().Play ("koala_climb", -1, 0f);
					injump = false;
					jumpSpeed = startJumpSpeed;
					SquirrelManager.score++;
					scoreUpdate ();
				}
			}
		} else {
			// While left is set the character rests at xright after a jump, so it checks
			// squirrels_right and climbs upward; otherwise it rests at xleft, checks
			// squirrels_left and climbs down.
			if (left) {
				// if koala is in left position
				for (int i = 0; i < squirrelManager.squirrels_right.Count; i++) {
					if (squirrelManager.squirrels_right[i].GetComponent<SpriteRenderer> ().enabled) {
						if (squirrelManager.squirrels_right [i].transform.position.y >= transform.position.y) {
							if (squirrelManager.squirrels_right [i].transform.position.y - 0.04f <= transform.position.y + 0.3f) {
								if (PlayerPrefs.GetInt ("lives") > 0) {
									squirrelManager.squirrels_right [i].GetComponent<SpriteRenderer> ().enabled = false;
								}
								if (tutorialas) {
									squirrelManager.squirrels_right [i].GetComponent<SpriteRenderer> ().enabled = false;
								} else {
									gameOver ();
									return;
								}
							}

						} else {
							if (squirrelManager.squirrels_right [i].transform.position.y + 0.237f >= transform.position.y - 0.3f) {
								if (PlayerPrefs.GetInt ("lives") > 0) {
									squirrelManager.squirrels_right [i].GetComponent<SpriteRenderer> ().enabled = false;
								}
								if (tutorialas) {
									squirrelManager.squirrels_right [i].GetComponent<SpriteRenderer> ().enabled = false;
								} else {
									gameOver ();
									return;
								}
							}
						}
					}
				}
				transform.position = new Vector2 (transform.position.x, transform.position.y + climbSpeed * Time.deltaTime);

			} else {
				for (int i = 0; i < squirrelManager.squirrels_left.Count; i++) {
					// if koala is in right position
					if (squirrelManager.squirrels_left[i].GetComponent<SpriteRenderer> ().enabled) {
						if (squirrelManager.squirrels_left [i].transform.position.y >= transform.position.y) {
							if (squirrelManager.squirrels_left [i].transform.position.y - 0.242f <= transform.position.y + 0.3f) {
								if (PlayerPrefs.GetInt ("lives") > 0) {
									squirrelManager.squirrels_left [i].GetComponent<SpriteRenderer> ().enabled = false;
								}
								if (tutorialas) {
									squirrelManager.squirrels_left [i].GetComponent<SpriteRenderer> ().enabled = false;
								} else {
									gameOver ();
									return;
								}
							}

						} else {
							if (squirrelManager.squirrels_left [i].transform.position.y + 0.126f >= transform.position.y - 0.3f) {
								if (PlayerPrefs.GetInt ("lives") > 0) {
									squirrelManager.squirrels_left [i].GetComponent<SpriteRenderer> ().enabled = false;
								}
								if (tutorialas) {
									squirrelManager.squirrels_left [i].GetComponent<SpriteRenderer> ().enabled = false;
								} else {
									gameOver ();
									return;
								}
							}
						}
					}
				}
				transform.position = new Vector2 (transform.position.x, transform.position.y - climbSpeed * Time.deltaTime);
			}
		}

		// keep koala inside the screen
		if (transform.position.y > yMax) {
			transform.position = new Vector2 (transform.position.x, yMax);
			if (tutorialas) {
				makeJumpTutorial ();
			} else {
				tutTimer = 0f;
				// heart life animation
				if (PlayerPrefs.GetInt ("lives") > 0) {
					GameObject hrt = Instantiate (heart, transform.position, Quaternion.identity) as GameObject;
					hrt.transform.localScale = new Vector3(transform.localScale.x, 1, 1);
					makeJump ();
				}
				gameOver ();
			}
		} else if (transform.position.y < yMin) {
			transform.position = new Vector2 (transform.position.x, yMin);
			if (tutorialas) {
				makeJumpTutorial ();
			} else {
				tutTimer = 0f;
				if (PlayerPrefs.GetInt ("lives") > 0) {
					// heart animation
					GameObject hrt = Instantiate (heart, transform.position, Quaternion.identity) as GameObject;
					hrt.transform.localScale = new Vector3(transform.localScale.x, 1, 1);
					makeJump ();
				}
				gameOver ();
			}
		}
	}
}
