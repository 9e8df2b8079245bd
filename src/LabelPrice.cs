/*
 * Shows an in-app purchase price on the attached UILabel, or a no-network texture in its place
 * while the device is offline. Start picks one product number from the category flags. Each frame,
 * Update checks reachability and fills the label with either the store's localized price or the
 * string ChangePrice returns for factor. The optional stroke texture is shown and hidden together
 * with the label.
 */
using UnityEngine;

public class LabelPrice : MonoBehaviour {

	public UITexture noNet;
	public UITexture stroke;

	[Header("Price Catergroy")]
	public bool noads = false;
	public bool energy = false;
	public bool fullpack = false ;    
	/// <summary>
	/// Set once in Start. If no category flag is true it keeps the int default of 0.
	/// </summary>
	private int iapNumber ;

	
	[Header("Custom Price")]
	public bool CustomePrice = false ;
	public float factor;
	
	// Use this for initialization
	void Start () 
	{

		// The checks are exclusive and run in order, so with noads and energy both ticked the
		// ads-off product wins.
		if(this.noads==true)
		{
			iapNumber = UnityIAPShop.INAPP.AdsOff;
		}
		else if(this.energy==true)
		{
			iapNumber = UnityIAPShop.INAPP.Energies;
		}
		else if(this.fullpack==true)
		{
			iapNumber = UnityIAPShop.INAPP.FullPack;
		}

	}
	
	// Update is called once per frame
	void Update () {

		if(CustomePrice == false)
		{

			// Only carrier data or a local network count as online. NotReachable falls through to
			// the noNet branch.
			if(Application.internetReachability == NetworkReachability.ReachableViaCarrierDataNetwork  || Application.internetReachability == NetworkReachability.ReachableViaLocalAreaNetwork)
			{
				noNet.enabled = false ;
				this.gameObject.GetComponent<UILabel>().enabled = true ;
				this.gameObject.GetComponent<UILabel>().text = UnityIAPShop.Instance.GetNonConsumableData(this.iapNumber).metadata.localizedPriceString;
			
				// stroke is optional; Unity's null check skips it when it is not assigned.
				if(this.stroke)
				{
					this.stroke.enabled = true ;
				}
			}
			else
			{
				noNet.enabled = true ;
				this.gameObject.GetComponent<UILabel>().enabled = false ;
				
				if(this.stroke)
				{
					this.stroke.enabled = false ;
				}
			}
		
		}
		else
		{
			if(Application.internetReachability == NetworkReachability.ReachableViaCarrierDataNetwork  || Application.internetReachability == NetworkReachability.ReachableViaLocalAreaNetwork)
			{
				noNet.enabled = false ;
				this.gameObject.GetComponent<UILabel>().enabled = true ;
				// factor is cast to decimal for ChangePrice, and the label shows whatever string
				// it returns.
				this.gameObject.GetComponent<UILabel>().text = UnityIAPShop.Instance.ChangePrice(this.iapNumber,(decimal)this.factor);
				
				if(this.stroke)
				{
					this.stroke.enabled = true ;
				}
			}
			else
			{
				noNet.enabled = true ;
				this.gameObject.GetComponent<UILabel>().enabled = false ;
				
				if(this.stroke)
				{
					this.stroke.enabled = false ;
				}
			}
		}

	}
}
