using UnityEngine;
using System.Collections.Generic;

public class coinCollect : MonoBehaviour {
    private bool hit;
    public List<GameObject> particles;
    void Start () {
        hit = false;
    }
	public void DestroyCoin () {
        // Plays the seventh AudioSource on the sound manager object, so that object needs at least
        // seven sources.
        Sounds.manager.GetComponent<Sounds>().PlayOnce(Sounds.manager.GetComponents<AudioSource>()[6]);
        // A missing "coins" key reads as 0, so the first coin stores 1.
        PlayerPrefs.SetInt("coins", PlayerPrefs.GetInt("coins")+1);
        PlayerPrefs.Save();
        for (int x = 0; x < 5; x++) {
            // The integer Random.Range excludes its maximum, so the index stays inside the list.
            Instantiate(particles[Random.Range(0, particles.Count)], transform.position, Quaternion.identity);
        }
        spawnCoin.increment = -1;
        GameObject.FindGameObjectWithTag("coinsUI").GetComponent<coinsUpdate>().updateCoins();
        // Re-enables the coin spawner after the collected coin is removed.
        GameObject.FindGameObjectWithTag("CoinsManager").GetComponent<spawnCoin>().enabled = true;
        Destroy(transform.gameObject);
	}
}
