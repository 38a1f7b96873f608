/*
 * Window that casts and stores its AlertPurchasingMenuParams when it opens, then reports the open
 * as complete in the same frame.
 */
using UnityEngine;
using System.Collections;

public class AlertPurchasingMenu : Window2 {

	AlertPurchasingMenuParams param;
	
	bool isPurchasing = false;
	
	void StartDirectPurchase()
	{
		if (isPurchasing == false && param.type != IAPManager.IAP.NONE)
		{
		}
	}
	
	private void OnDisable()
	{
	}
	
	void UpdateState()
	{
	}

	protected override IEnumerator ProcessOpen(Window2Params parameters)
	{
		param = (AlertPurchasingMenuParams) parameters;
		
		OnOpenComplete();
		
		yield break;
	}
}
