/*
 * Spawns a coin at x = 0 at a random height when increment has reached kasKiek and no coin is
 * active. It then zeroes increment and marks the coin active in the statics that Start resets.
 */
using UnityEngine;

public class spawnCoin : MonoBehaviour {

	public GameObject coin;

	public static bool coinActive;

	public static GameObject coin1;

	public static int increment = 0;
	public int kasKiek = 4;

	void Start () {
		increment = 0;
		coinActive = false;
	}

	public void spawnCoinNow(){
		if(increment >= kasKiek && !coinActive){
			increment = 0;
			// The height is drawn from -3.5 to 2.3, and the clone is kept in coin1.
			coin1 = Instantiate(coin, new Vector2(0.0f,Random.Range(-3.5f, 2.3f)), Quaternion.identity) as GameObject;
			coinActive = true;
		}
	}
}
