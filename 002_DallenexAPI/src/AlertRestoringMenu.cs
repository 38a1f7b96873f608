/*
 * Opening the window starts a purchase restore through StoreManager and begins a 20-second timeout
 * coroutine. The window closes on whichever comes first: the store's success event, its failure
 * event, or the timeout. The store handlers are added in OnEnable and removed in OnDisable.
 */
using UnityEngine;
using System.Collections;

public class AlertRestoringMenu : Window2 {

    AlertPurchasingMenuParams param;
	
	private void OnEnable()
	{
		StoreManager.OnRestorePurchasesFailed += HandleRestorePurchasesFailed;
        StoreManager.OnRestorePurchasesSuccess += HandleRestorePurchasesSuccess;
	}
	
	private void OnDisable()
	{
		StoreManager.OnRestorePurchasesFailed -= HandleRestorePurchasesFailed;
        StoreManager.OnRestorePurchasesSuccess -= HandleRestorePurchasesSuccess;
    }
	
	void HandleRestorePurchasesFailed()
	{
		// Stopping by string name works only because ProcessOpen starts Timeout by the same string
		// name.
		StopCoroutine("Timeout");
        CloseSelf();
	}
	
	void HandleRestorePurchasesSuccess()
	{
		StopCoroutine("Timeout");
        CloseSelf();
    }
	
	IEnumerator Timeout()
	{
		yield return new WaitForSeconds(20);
		
        CloseSelf();
	}

	protected override IEnumerator ProcessOpen(Window2Params parameters)
	{	
		StoreManager.instance.RestorePurchases();

        OnOpenComplete();

        StartCoroutine("Timeout");
		
		yield break;
	}
}
