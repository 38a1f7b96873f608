/*
 * Keeps one currency balance in memory and saves it to PlayerPrefs under a key built from dataId
 * and dataVersion, loading it lazily on first read. Every change passes through CommitAmount,
 * which saves the new value and then raises onUpdateAmount with the old and new amounts. dataId
 * should be set before the first read or write, because the key is built on each access.
 */
using UnityEngine;

public class Currency
{
	public int dataId;
	public int defaultAmount;
	private int dataVersion = 2; 
	/// <summary>
	/// -2 means not loaded yet; -1 means nothing is stored, and GetAmount replaces it with
	/// defaultAmount.
	/// </summary>
	private int amount = -2;
	public string tapjoyID = string.Empty;
	
	public Currency (int defaultAmount)
	{
		this.defaultAmount = defaultAmount;
	}
	
	public event System.Action<Currency, int, int, bool> onUpdateAmount; 
	public event System.Action<Currency, int> onIncrementAmount;
	
	public void ResetAmount ()
	{
		this.SetAmount (this.defaultAmount, true);
	}
	
	public bool CanSpend (int spendAmount)
	{
		return (spendAmount <= this.GetAmount());
	}
	
	public bool SpendAmount (int spendAmount)
	{
		return this.SpendAmount (spendAmount, false);	
	}
	
	public bool SpendAmount (int spendAmount, bool isForceSpend)
	{
		if (spendAmount <= this.GetAmount() || isForceSpend) 
		{
			int oldAmount = this.amount;
			this.amount -= spendAmount;
			// A forced spend can overshoot, so the balance is clamped at zero: 5 minus 8 stores 0.
			if (this.amount < 0)
				this.amount = 0;
			this.CommitAmount (oldAmount, false);
			return true;
		} else
		{
			return false;
		}
	}
	
	public void AddAmount (int addAmount)
	{
		int oldAmount = this.GetAmount();
		this.amount += addAmount;
		// onIncrementAmount fires before the new value is saved and before onUpdateAmount.
		if (this.onIncrementAmount != null)
			this.onIncrementAmount (this, addAmount);
		this.CommitAmount (oldAmount, false);
	}
	
	public int GetAmount ()
	{
		if (this.amount == -2) 
		{
			this.amount = this.GetStoredAmount ();
		}
		if (this.amount == -1) 
		{
			this.SetAmount(this.defaultAmount, true);
		}
		return this.amount;
	}
	
	public void SetAmount (int newAmount, bool isInstant)
	{
		// The raw field is read here, so listeners can get -1 as the old amount when GetAmount
		// calls this for an empty store.
		int oldAmount = this.amount;
		this.amount = newAmount;
		this.CommitAmount (oldAmount, isInstant);
	}
	
	private void CommitAmount (int oldAmount, bool isInstant) 
	{
		this.SetStoredAmount (this.amount);
		if (this.onUpdateAmount != null)
			this.onUpdateAmount (this, oldAmount, this.amount, isInstant);
	}
	
	private int GetStoredAmount ()
	{
		string encodedText = PlayerPrefs.GetString("data" + this.dataId + "_" + dataVersion, string.Empty);
		if(encodedText != string.Empty)
		{
			System.Text.Encoding encoding	= System.Text.Encoding.UTF8;
			Debug.Log ("---encodedText2:" + encodedText);
			byte[] bytes 					= System.Convert.FromBase64String(encodedText);
			string encodedText1				= encoding.GetString(bytes);
			// Strips the one-character prefix and suffix that SetStoredAmount wraps around the
			// inner Base64 text.
			byte[] bytes1 					= System.Convert.FromBase64String(encodedText1.Substring(1, encodedText1.Length-2));
			string encodedText2				= encoding.GetString(bytes1);
			// Drops the trailing marker character, then divides by 73 to undo the multiplication
			// made when saving.
			int amount						= int.Parse(encodedText2.Substring(0, encodedText2.Length-1));
			amount							= amount / 73;
			return amount;
		}
		return -1;
	}
	
	private void SetStoredAmount (int amount)
	{
		System.Text.Encoding encoding	= System.Text.Encoding.UTF8;
		// For example, 10 becomes "730*", which is Base64-encoded, wrapped in "g" and "!", and
		// Base64-encoded again.
		string originalText				= (amount * 73).ToString() + "*";
		byte[] bytes					= encoding.GetBytes(originalText);
		string encodedText1				= System.Convert.ToBase64String(bytes);
		bytes							= encoding.GetBytes("g" + encodedText1 + "!");
		string encodedText				= System.Convert.ToBase64String(bytes);

		PlayerPrefs.SetString("data" + this.dataId + "_" + dataVersion, string.Empty + encodedText);
	}
}
