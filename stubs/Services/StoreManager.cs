// Stand-in for the app store (billing can't be reached here): every purchase answers unpaid, and
// there is nothing to restore.
using UnityEngine;

public class StoreManager : SingeltonBase<StoreManager>
{
	public void PurchasePackage(string package)
	{
		Debug.Log("[store] " + package + ": not paid");
		SingeltonBase<GameManager>.Instance.PurchaseProductResult(package, false);
	}

	public void RestoreCompletedTransactions()
	{
		Debug.Log("[store] nothing to restore");
	}
}
