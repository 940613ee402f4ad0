using UnityEngine;
using GameServices;

public class StoreManager : SingeltonBase<StoreManager> {

	// The billing answer goes to GameManager, which grants the product only when paid.
	public void purchase(string productId) {
		BillingService.Purchase(productId, OnPurchaseResult);
	}

	void OnPurchaseResult(string productId, bool paid) {
		SingeltonBase<GameManager>.Instance.PurchaseProductResult(productId, paid);
	}

	public void RestoreCompletedTransactions() {
		BillingService.Restore();
	}
}
