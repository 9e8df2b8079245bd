// Stand-in for the in-app store (UnityIAPShop): answers unpaid. Nothing is bought or owned unless a test marks it.
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Events;

public class UnityIAPShop : MonoBehaviour
{
	public static class INAPP
	{
		public const int AdsOff = 0, Energies = 1, FullPack = 2;
	}

	public class ProductMetadata { public string localizedPriceString; }
	public class Product { public ProductMetadata metadata; }

	public static UnityIAPShop Instance;
	public static UnityEvent<int> BuyEvent = new UnityEvent<int>();
	static readonly decimal[] prices = { 0.99m, 1.99m, 2.99m };
	readonly HashSet<int> owned = new HashSet<int>();

	void Awake() { Instance = this; }

	public bool IsNonConsumablePurchased(int id) => owned.Contains(id);

	// Unpaid: the purchase never completes.
	public void BuyNonConsumable(int id) { Debug.Log("Store: purchase " + id + " not paid"); }

	public void RestorePurchases() { }

	public Product GetNonConsumableData(int id) => new Product { metadata = new ProductMetadata { localizedPriceString = Price(prices[id]) } };

	public string ChangePrice(int id, decimal factor) => Price(prices[id] * factor);

	static string Price(decimal p) => "$" + p.ToString("0.00");

	// Test side only: the store reports the item as bought.
	public void MarkPurchased(int id) { owned.Add(id); }
}
