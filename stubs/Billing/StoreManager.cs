// Stand-in for the in-app billing service (store plug-in): lists the products it is given and answers every purchase and restore unpaid.
// Compiled with the game (Game.csproj), as it hands out the game's own StorePurchase.
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class StoreManager : MonoBehaviour
{
	public delegate void ProductsUpdated(List<StoreProduct> products);
	public delegate void PurchaseSuccess(StorePurchase purchase);
	public delegate void PurchaseFailed(StorePurchase purchase, string reason);

	public static event ProductsUpdated OnProductsUpdated;
	public static event PurchaseSuccess OnPurchaseSuccess;
	public static event PurchaseFailed OnPurchaseFailed;
	public static event Action OnRestorePurchasesSuccess;
	public static event Action OnRestorePurchasesFailed;

	private static StoreManager store;
	private List<StoreProduct> products = new List<StoreProduct>();

	public static StoreManager instance
	{
		get
		{
			if (store == null)
			{
				GameObject go = new GameObject("StoreManager");
				DontDestroyOnLoad(go);
				store = go.AddComponent<StoreManager>();
			}
			return store;
		}
	}

	public void Init(List<StoreProduct> products)
	{
		this.products = products;
		Debug.Log("[Billing] " + products.Count + " products listed");
		if (OnProductsUpdated != null) OnProductsUpdated(products);
	}

	public bool CanMakePurchases()
	{
		return true;
	}

	public bool CanRestorePurchases()
	{
		return true;
	}

	public StoreProduct GetProduct(string productId)
	{
		return products.Find(p => p.id == productId);
	}

	/// <summary>Starts a purchase; the store answers a frame later, and no one pays here, so the answer is cancelled.</summary>
	public bool MakePurchase(string productId)
	{
		StoreProduct product = GetProduct(productId);
		if (product == null)
		{
			Debug.Log("[Billing] no product " + productId);
			return false;
		}
		Debug.Log("[Billing] purchase of " + productId + " started");
		StartCoroutine(Answer(() => {
			Debug.Log("[Billing] purchase of " + productId + " cancelled: not paid");
			if (OnPurchaseFailed != null) OnPurchaseFailed(new Purchase(product), "cancelled");
		}));
		return true;
	}

	public void RestorePurchases()
	{
		Debug.Log("[Billing] restore started");
		StartCoroutine(Answer(() => {
			Debug.Log("[Billing] restore failed: no purchases on record");
			if (OnRestorePurchasesFailed != null) OnRestorePurchasesFailed();
		}));
	}

	/// <summary>For tests only: the store reports the product as paid.</summary>
	internal void CompletePurchase(string productId)
	{
		if (OnPurchaseSuccess != null) OnPurchaseSuccess(new Purchase(GetProduct(productId)));
	}

	private IEnumerator Answer(Action answer)
	{
		yield return null;
		answer();
	}

	private class Purchase : StorePurchase
	{
		private StoreProduct bought;

		public Purchase(StoreProduct product) { bought = product; }

		public StoreProduct product { get { return bought; } }
		public string rawReceipt { get { return String.Empty; } }
		public bool isValid { get { return false; } }

		public string GenerateUniqueHash() { return bought.id; }

		public void SetReceiptValidationReponse(JSONWrapper json, bool forceSuccess) { }

		public string ConvertToJSON()
		{
			JSONWrapper json = new JSONWrapper();
			json.Put("product", bought.id);
			return json.ConvertToJSON();
		}

		public void PopulateFromJSON(JSONWrapper json) { }
	}
}
