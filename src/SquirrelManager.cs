/*
 * Keeps two lanes of squirrels at x = -2.319 and x = 2.319. restart resets the static run state
 * and the gap range, reads the screen's top and bottom world y, and spawns maxSquirrels per lane.
 * The left lane stacks upward from just above the top edge and the right lane stacks downward from
 * just below the bottom. Each SquirrelRun moves its squirrel toward the far edge, drops the lane's
 * first entry and calls AddLeft or AddRight to append one beyond the last, so every lane keeps its
 * count.
 */
using UnityEngine;
using System.Collections.Generic;

public class SquirrelManager : MonoBehaviour {

	public GameObject squirrel;
	public List<GameObject> squirrels_left;
	public List<GameObject> squirrels_right;

	public static float heightTop = 0;
	public static float heightDown;

	public int maxSquirrels = 10;

	public float minGap = 5;
	public float maxGap = 9;

	/// <summary>
	/// Static handle set in restart, through which each squirrel reaches the lane lists and the Add
	/// methods.
	/// </summary>
	public static SquirrelManager sm;

	public static int score;
	public static int coins;
	public static bool record;

	/// <summary>
	/// Copies of the inspector gaps made in restart; AddLeft and AddRight read these copies.
	/// </summary>
	public static float currentMinGap;
	public static float currentMaxGap;

	public void restart(){
		currentMinGap = minGap;
		currentMaxGap = maxGap;
		
		record = false;
		score = 0;
		coins = 0;
		sm = GetComponent<SquirrelManager>();
		squirrels_left = new List <GameObject>();
		squirrels_right = new List <GameObject>();

        heightTop = Camera.main.ScreenToWorldPoint(new Vector2(0,Screen.height)).y;
        heightDown = Camera.main.ScreenToWorldPoint(new Vector2(Screen.width,0)).y;

		for(int i = 0; i < maxSquirrels; i++){
			// Instantiated first so that its own SpriteRenderer bounds can be read for the final
			// position.
			var sq = Instantiate(squirrel,new Vector2(-2.319f,0), Quaternion.identity) as GameObject;

			if(i == 0 ){
				sq.transform.position = new Vector2(-2.319f, heightTop + sq.GetComponent<SpriteRenderer>().bounds.extents.y/2);
			}else {
				// Spaced 5 to 9 above the previous squirrel but never below the spawn line, e.g.
				// spawn 5.5 and previous at 2 with gap 6 gives 8, while previous at -4 gives 2,
				// raised to 5.5.
				sq.transform.position = new Vector2(-2.319f, Mathf.Max((heightTop + sq.GetComponent<SpriteRenderer>().bounds.extents.y/2), squirrels_left[squirrels_left.Count-1].transform.position.y + Random.Range(currentMinGap,currentMaxGap)));
			}
			// The negative x scale is what SquirrelRun reads to move this squirrel downward.
			sq.transform.localScale = new Vector3(-1,-1,0);

			squirrels_left.Add(sq);
		}

		for(int i = 0; i < maxSquirrels; i++){
			var sq = Instantiate(squirrel,new Vector2(2.319f,0), Quaternion.identity) as GameObject;

			if(i == 0 ){
				sq.transform.position = new Vector2(2.319f, (heightDown) - sq.GetComponent<SpriteRenderer>().bounds.extents.y/2);
			}else {
				// This mirrors the left lane: each squirrel is spaced below the previous one and
				// never placed above the bottom spawn line.
				sq.transform.position = new Vector2(2.319f, Mathf.Min(heightDown - sq.GetComponent<SpriteRenderer>().bounds.extents.y/2, squirrels_right[squirrels_right.Count-1].transform.position.y - Random.Range(currentMinGap,currentMaxGap)));
			}
			sq.transform.localScale = new Vector3(1,1,0);
			squirrels_right.Add(sq);
		}
	}

	public void AddLeft(){
		// Does nothing on an empty lane, because the new position depends on the last squirrel.
		if(squirrels_left.Count > 0){
			var sq = Instantiate(squirrel,new Vector2(-2.319f,0), Quaternion.identity) as GameObject;
			sq.transform.position = new Vector2(-2.319f, Mathf.Max((heightTop + sq.GetComponent<SpriteRenderer>().bounds.extents.y/2), squirrels_left[squirrels_left.Count-1].transform.position.y + Random.Range(currentMinGap,currentMaxGap)));
			sq.transform.localScale = new Vector3(-1,-1,0);

			squirrels_left.Add(sq);
		}
	}
	public void AddRight(){
		if(squirrels_right.Count > 0){
			var sq = Instantiate(squirrel,new Vector2(2.319f,0), Quaternion.identity) as GameObject;
			sq.transform.position = new Vector2(2.319f, Mathf.Min(heightDown - sq.GetComponent<SpriteRenderer>().bounds.extents.y/2, squirrels_right[squirrels_right.Count-1].transform.position.y - Random.Range(currentMinGap,currentMaxGap)));
			sq.transform.localScale = new Vector3(1,1,0);
			squirrels_right.Add(sq);
		}
	}
}
