/*
 * Shows a shoe tile and handles buying, equipping and unequipping it. The equipped shoe's number
 * is stored as the float "Shoes_Class", and ownership as "boot<n>enabled". Start reads the
 * LevelSelect INAPP mode, the number from the object name and, where needed, the price from the
 * child label. FixedUpdate redraws the tile each physics step, and only the INAPP mode touches
 * noNet and the collider.
 */
using System.Collections.Generic;
using UnityEngine;

public class BuyShoes : MonoBehaviour
{
	public GameObject boot;
	public GameObject gal;
	public GameObject coin;
	public GameObject noNet;
	public string Id;
	private bool _INAPP;
	private int number, praise;
	
	void Start ()
	{
        // LevelSelect must exist when Start runs. Its INAPP value picks the Start and FixedUpdate
        // branches for this tile.
        _INAPP = GameObject.Find("LevelSelect").GetComponent<LevelSelect>().INAPP;

		number = int.Parse(this.gameObject.name);
        if (!_INAPP)
        {
            // The float setting is compared with the int number. If shoe 2 is equipped, tile 2
            // skips the parse and its price stays 0.
            if (PlayerPrefs.GetFloat("Shoes_Class") != number)
            {
                praise = int.Parse(this.gameObject.GetComponentInChildren<UILabel>().text);
            }
        }
        else
        {
            // In INAPP mode, shoe 3's label is never parsed, so its price stays 0.
            if (number != 3)
            {
                if (PlayerPrefs.GetFloat("Shoes_Class") != number)
                {
                    praise = int.Parse(this.gameObject.GetComponentInChildren<UILabel>().text);
                }
            }
            
        }

	}
	
	void FixedUpdate ()
	{
        if (!_INAPP)
        {
            if (PlayerPrefs.GetInt("boot" + number + "enabled") == 1)
            {
                gameObject.GetComponentInChildren<UILabel>().enabled = false;
                if (coin != null)
                    coin.SetActive(false);
                // For owned shoes gal marks the equipped one, and owned but unequipped shoes hide
                // it.
                if (number == PlayerPrefs.GetFloat("Shoes_Class"))
                {
                    gal.SetActive(true);
                }else{
                    gal.SetActive(false);
                }
            }
            else
            {
                gameObject.GetComponentInChildren<UILabel>().enabled = true;
                if (coin != null)
                    coin.SetActive(true);
                if (gal != null)
                    gal.SetActive(false);
            }
        }
        else
        {
            if (PlayerPrefs.GetInt("boot" + number + "enabled") == 1)
            {
                gameObject.GetComponentInChildren<UILabel>().enabled = false;
                // Only the INAPP branch re-enables the collider for owned shoes and hides noNet.
                // The unowned branch leaves the collider as it was.
                gameObject.GetComponent<BoxCollider>().enabled = true;
                if (coin != null)
                    coin.SetActive(false);
                if (noNet != null)
                    noNet.SetActive(false);
                if (number == PlayerPrefs.GetFloat("Shoes_Class"))
                {
                    gal.SetActive(true);
                }
                else
                {
                    gal.SetActive(false);
                }
            }
            else
            {
                gameObject.GetComponentInChildren<UILabel>().enabled = true;
                if (coin != null)
                    coin.SetActive(true);
                if (gal != null)
                    gal.SetActive(false);
                if (noNet != null)
                    noNet.SetActive(true);
            }
        }

    }


	public void Buy ()
	{
		Dictionary<string, string> eventParams = new Dictionary<string, string>();
		eventParams.Add("data", "some_data");
		// A shoe whose flag is 0 or absent is bought if the coins cover the price: it is equipped,
		// flagged owned, the tween is replayed and the price is deducted.
		if (PlayerPrefs.GetInt ("boot" + number + "enabled") == 0) {
			if (PlayerPrefs.GetInt ("PayScores") >= praise) {
				AnalytiAll.EventManager.Custom("BuyBoot."+number, eventParams);
				print("BuyBoot."+number);
				
				SoundPlayer.Instance.Play ("menu_buy", 1);
				PlayerPrefs.SetFloat ("Shoes_Class", number);
				PlayerPrefs.SetInt ("boot" + number + "enabled", 1);
				// "Shoes_Speed" is set to 1 on every purchase, whatever the shoe number.
				PlayerPrefs.SetFloat ("Shoes_Speed", 1f);
				gameObject.GetComponent<TweenScale> ().enabled = true;
				gameObject.GetComponent<TweenScale> ().ResetToBeginning ();
				gameObject.GetComponent<TweenScale> ().Play ();

				PlayerPrefs.SetInt ("PayScores", PlayerPrefs.GetInt ("PayScores") - praise);
				GameObject.Find ("LevelSelect").GetComponent<LevelSelect> ().yourCoins.text = "" + PlayerPrefs.GetInt ("PayScores");
			} else
				SoundPlayer.Instance.Play ("menu_buy_fail", 1);
		} else {
			// For an owned shoe, the stored class is cast to int and compared. A match unequips it
			// by writing 0, which means no shoe. Otherwise this shoe is equipped.
			if (number != (int)PlayerPrefs.GetFloat ("Shoes_Class")) {
				PlayerPrefs.SetFloat ("Shoes_Class", number);
			} else{
				PlayerPrefs.SetFloat ("Shoes_Class", 0f);
			}
		}
		print (PlayerPrefs.GetFloat ("Shoes_Class"));
	}

    
}
