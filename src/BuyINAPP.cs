/*
 * Drives the tiles for real-money store items. The number parsed from the object's name, 1 to 5,
 * picks which saved flags count as owned: "NoAds", the costume 3 flag, the shoe 3 flag, both of
 * those, or all three. Every physics step FixedUpdate sets the tile to one of two looks. Owned
 * hides the price label, coin and noNet, disables the collider and shows gal. Not owned reverses
 * each of these. BuyINAPPItemsAds starts the ad-removal purchase or shows a warning, and
 * BuyINAPPAds applies its effect locally.
 */
using UnityEngine;


public class BuyINAPP : MonoBehaviour
{
	public string Id;
	public GameObject gal;
	public GameObject coin;
    public GameObject noNet;
	/// <summary>
	/// Parsed from the object name in Start. A value outside 1 to 5 matches no case, so FixedUpdate
	/// never changes that tile.
	/// </summary>
	private int number;
	private BoxCollider box;
	
	void Start ()
	{
		number = int.Parse(this.gameObject.name);
		box = gameObject.GetComponent<BoxCollider>();
	}

	void FixedUpdate ()
	{
		switch (number) {
			case 1://Ads
				// Case 1 is owned when "NoAds" is 1, the flag that BuyINAPPAds writes.
				if (PlayerPrefs.GetInt ("NoAds") == 1) {
					gameObject.GetComponentInChildren<UILabel>().enabled = false;
					gameObject.GetComponent<BoxCollider>().enabled = false;
					if(coin != null)
						coin.SetActive(false);
					if(gal != null)
						gal.SetActive(true);
					if(noNet != null)
						noNet.SetActive(false);
				} else {
					gameObject.GetComponentInChildren<UILabel>().enabled = true;
					gameObject.GetComponent<BoxCollider>().enabled = true;
					if(coin != null)
						coin.SetActive(true);
					if(gal != null)
						gal.SetActive(false);
					if(noNet != null)
						noNet.SetActive(true);
				}
				break;
			case 2://cost
				// Case 2 reads the same "cos3enabled" key that BuyCostume writes for costume 3.
				if (PlayerPrefs.GetInt ("cos3enabled") == 1) {
					gameObject.GetComponentInChildren<UILabel>().enabled = false;
					gameObject.GetComponent<BoxCollider>().enabled = false;
					if(coin != null)
						coin.SetActive(false);
					if(gal != null)
						gal.SetActive(true);
					if(noNet != null)
						noNet.SetActive(false);
				} else {
					gameObject.GetComponentInChildren<UILabel>().enabled = true;
					gameObject.GetComponent<BoxCollider>().enabled = true;
					if(coin != null)
						coin.SetActive(true);
					if(gal != null)
						gal.SetActive(false);
					if(noNet != null)
						noNet.SetActive(true);
				}
				break;
			case 3://boot
				// Case 3 reads the "boot3enabled" key that BuyShoes writes for shoe 3.
				if (PlayerPrefs.GetInt ("boot3enabled") == 1) {
					gameObject.GetComponentInChildren<UILabel>().enabled = false;
					gameObject.GetComponent<BoxCollider>().enabled = false;
					if(coin != null)
						coin.SetActive(false);
					if(gal != null)
						gal.SetActive(true);
					if(noNet != null)
						noNet.SetActive(false);
				} else {
					gameObject.GetComponentInChildren<UILabel>().enabled = true;
					gameObject.GetComponent<BoxCollider>().enabled = true;
					if(coin != null)
						coin.SetActive(true);
					if(gal != null)
						gal.SetActive(false);
					if(noNet != null)
						noNet.SetActive(true);
				}
				break;
			case 4://ALL
				// Case 4 counts as owned only when both costume 3 and shoe 3 are unlocked. Owning
				// just one still shows the price.
				if (PlayerPrefs.GetInt ("boot3enabled") == 1 && PlayerPrefs.GetInt ("cos3enabled") == 1) {
					gameObject.GetComponentInChildren<UILabel>().enabled = false;
					gameObject.GetComponent<BoxCollider>().enabled = false;
					if(coin != null)
						coin.SetActive(false);
					if(gal != null)
						gal.SetActive(true);
					if(noNet != null)
						noNet.SetActive(false);
				} else {
					gameObject.GetComponentInChildren<UILabel>().enabled = true;
					gameObject.GetComponent<BoxCollider>().enabled = true;
					if(coin != null)
						coin.SetActive(true);
					if(gal != null)
						gal.SetActive(false);
					if(noNet != null)
						noNet.SetActive(true);
				}
				break;
            case 5://so much best
                // Case 5 also requires "NoAds", so all three flags must equal 1 before the tile
                // shows as owned.
                if (PlayerPrefs.GetInt("boot3enabled") == 1 && PlayerPrefs.GetInt("cos3enabled") == 1 && PlayerPrefs.GetInt("NoAds") == 1)
                {
					gameObject.GetComponentInChildren<UILabel> ().enabled = false;
					gameObject.GetComponent<BoxCollider> ().enabled = false;
					if (coin != null)
						coin.SetActive (false);
					if (gal != null)
						gal.SetActive (true);
					if (noNet != null)
						noNet.SetActive (false);
                } else {
					gameObject.GetComponentInChildren<UILabel> ().enabled = true;
					gameObject.GetComponent<BoxCollider> ().enabled = true;
					if (coin != null)
						coin.SetActive (true);
					if (gal != null)
						gal.SetActive (false);
					if (noNet != null)
						noNet.SetActive (true);
                }
                break;
        }
	}
	
	void Update ()
	{
	}
	
	public void BuyINAPPAds ()
	{
        // Banner ads are turned off and "NoAds" is stored before the tile changes. Cases 1 and 5
        // in FixedUpdate read that flag.
        AMEvents.Ad.Banner.DisableAd();
        PlayerPrefs.SetInt("NoAds", 1);
		// The tween is reset and replayed, so the scale animation starts again on every call.
		gameObject.GetComponent<TweenScale> ().enabled = true;
		gameObject.GetComponent<TweenScale> ().ResetToBeginning ();
		gameObject.GetComponent<TweenScale> ().Play ();
		
		// The label, collider and coin are hidden at once, not on the next FixedUpdate. gal and
		// noNet are left for FixedUpdate to set.
		gameObject.GetComponentInChildren<UILabel>().enabled = false;
		gameObject.GetComponent<BoxCollider>().enabled = false;
		if(coin != null)
			coin.SetActive(false);
	}

	public void BuyINAPPItemsAds (string inId)
	{
        // An absent "NoAds" key reads as 0, so it counts as not yet bought. Any value other than 0
        // does nothing.
        if (PlayerPrefs.GetInt("NoAds") == 0)
        {
            // Only LAN or carrier reachability starts a purchase. NotReachable shows the
            // LevelSelect warning.
            if (Application.internetReachability == NetworkReachability.ReachableViaLocalAreaNetwork || Application.internetReachability == NetworkReachability.ReachableViaCarrierDataNetwork)
            {
                // Only a request is made here. The "NoAds" flag is set in BuyINAPPAds, not by this
                // call.
                UnityIAPShop.Instance.BuyNonConsumable(UnityIAPShop.INAPP.AdsOff);
            }
            else
            {
                GameObject.Find("LevelSelect").GetComponent<LevelSelect>().ShowWarning();
            }
        }
	}
}
