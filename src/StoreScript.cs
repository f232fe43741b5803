using UnityEngine;

public class StoreScript {

	/// <summary>
	/// A paid purchase unlocks the product, e.g. "Racing" sets "UnlockedRacing".
	/// </summary>
	public static void BuyProduct (string productId) {
		if (Billing.purchaseProduct (productId)) {
			PlayerPrefs.SetInt ("Unlocked" + productId, 1);
		}
	}
}
