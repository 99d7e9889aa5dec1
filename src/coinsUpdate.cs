/*
 * Draws the saved coin count as centred digit images, with the coin icon and its animation to the
 * left and, when lives are saved, a heart to the right. It runs on Start and on each enable, and
 * changes nothing when coins exceed 99999.
 */
using UnityEngine;
using System.Collections.Generic;

public class coinsUpdate : MonoBehaviour {
	
	public GameObject coins;
	public GameObject coin_icon;
	public GameObject heart;

	public GameObject coins_animation;	
	public List<Sprite> numbers;

	void Start () {
		updateCoins();
	}

	void OnEnable(){
		updateCoins();
	}

	public void updateCoins(){
		// At most five digits are drawn, so the coins object needs at least five children.
		if(PlayerPrefs.GetInt("coins") <= 99999){
			for (int i = 0; i < coins.transform.childCount; i++) {
				coins.transform.GetChild(i).transform.GetComponent<RectTransform>().anchoredPosition = new Vector2(i*44.0f,0.0f);
				coins.transform.GetChild(i).gameObject.SetActive(false);
			}
			
			string _coin = PlayerPrefs.GetInt("coins").ToString();

			for (int i = 0; i < _coin.Length; i++) {
				// Centres the digits: for "123", positions 0, 44, 88 shift by -44 to -44, 0, 44.
				coins.transform.GetChild(i).transform.GetComponent<RectTransform>().anchoredPosition += new Vector2(-(_coin.Length-1)*22.0f,0.0f);
				coins.transform.GetChild(i).gameObject.SetActive(true);
				// Each character becomes an index into numbers, which must hold ten sprites in
				// digit order.
				coins.transform.GetChild(i).GetComponent<UnityEngine.UI.Image>().sprite = numbers[int.Parse(""+_coin[i])];
			}

			// The icon goes 55 left of the first digit's centre, e.g. -99 for three digits.
			coin_icon.transform.GetComponent<RectTransform>().anchoredPosition = new Vector2(-55.0f -(_coin.Length-1)*22.0f, -168.0f);
			coins_animation.transform.GetComponent<RectTransform>().anchoredPosition = new Vector2(coin_icon.transform.GetComponent<RectTransform>().anchoredPosition.x, coin_icon.transform.GetComponent<RectTransform>().anchoredPosition.y);

			if(PlayerPrefs.GetInt("lives") <= 0){
				heart.SetActive(false);
			}else{
				heart.SetActive(true);
				// The heart goes 56 right of the last digit's centre, e.g. 3 * 22 + 34 = 100 for
				// three digits.
				heart.transform.GetComponent<RectTransform>().anchoredPosition = new Vector2(_coin.Length*22.0f + 34.0f, -168.0f);
			}
		}
	}
}
