/*
 * Builds one row of the customise menu for a single item. InitDisplay fills in the title, the
 * price widgets and the status label once, then deletes every widget left hidden. Press, drag and
 * release events from the input element go to the owning CustomiseMenu, which decides whether the
 * pointer moved. A release without movement calls Select, which opens the purchase window for a
 * locked item or applies an unlocked one through the menu.
 */
using UnityEngine;
using System;

public class CustomisableItemDisplay : MonoBehaviour
{
	public InputElement inputButton;
	public tk2dTextMesh titleMain;
	public tk2dTextMesh titleLocked;
	public GameObject padlock;
	public tk2dTextMesh coinPrice;
	public GameObject coinIcon;
	public tk2dTextMesh coinPrice2;
	public GameObject coinIcon2;
	public GameObject coinSep2;
	public tk2dTextMesh gemPrice;
	public GameObject gemIcon;
	public tk2dTextMesh achPrice;
	public GameObject achIcon;
	public GameObject selected;
	public GameObject selectedWhite;
	public GameObject sep;
	public tk2dTextMesh expiryLabel;

	private CustomisableItem item;
	private CustomiseMenu parent;
	private bool isLast;
	public bool isHighlighted = false;
	/// <summary>
	/// Cleared for coming-soon items, so presses neither show the pressed look nor select.
	/// </summary>
	private bool isClickEnabled = true;

	public void InitDisplay(CustomiseMenu parent, CustomisableItem item, bool isLast) {
		this.item = item;
		this.parent = parent;
		this.isLast = isLast;

		if (item.isLocked) {
			titleLocked.text = item.name.ToUpper();
			titleLocked.Commit();
			Destroy(titleMain.gameObject);
		} else {
			titleMain.text = item.name.ToUpper ();
			titleMain.Commit ();
			// Unity defers Destroy to the end of the frame, so the expiry label destroyed below
			// can still be reached by HidePrices and DestroyPrices later in this call.
			Destroy(titleLocked.gameObject);
			Destroy(padlock);
			Destroy(expiryLabel.gameObject);
		}

		// Every price widget starts hidden; the steps below re-enable only those that apply, and
		// DestroyPrices removes the rest.
		HidePrices();

		if (item.isLocked) {
			int costsSize = item.costs.Length;
			// This first pass only looks for a gem cost; when there is one, coins use the second
			// coin slot, shifted left by the width of the gem amount's digits.
			bool coinShort = false;
			string coinShortenedBy = string.Empty;
			for (int i=0; i < costsSize; i++) {
				switch(item.costs[i].type) {
				case ItemCostType.COINS:
					break;
				case ItemCostType.GEMS:
					coinShort = true;
					coinShortenedBy = item.costs[i].val + "";
					break;
				}
			}

			// if item won't be around forever, set the expiry date.
			if (item.expiration > 0) {
				expiryLabel.gameObject.SetActive(true);

				DateTime now = DateTime.UtcNow;
				System.DateTimeOffset expiryDate = new DateTime(1970, 1, 1, 0, 0, 0, DateTimeKind.Utc).AddSeconds(item.expiration);
				TimeSpan remaining = expiryDate - now;

				if (expiryDate > now) {
					// Only the largest whole unit is shown, so 2 days 5 hours gives "2 DAYS
					// LEFT!".
					if (remaining.Days > 0) {
						expiryLabel.text = remaining.Days + " DAY" + (remaining.Days == 1 ? "" : "S") + " LEFT!";
					} else if (remaining.Hours > 0) {
						expiryLabel.text = remaining.Hours + " HOUR" + (remaining.Hours == 1 ? "" : "S") + " LEFT!";
					} else if (remaining.Minutes >= 0) {
						// Minutes are rounded up by adding one, so 30 seconds left shows "1 MIN
						// LEFT!".
						expiryLabel.text = (remaining.Minutes + 1) + " MIN" + (remaining.Minutes+1 == 1 ? "" : "S") + " LEFT!";
					}
				} else {
					HidePrices();
					expiryLabel.text = "ITEM EXPIRED!";
				}
				expiryLabel.Commit();
			}

			for (int i=0; i < costsSize; i++) {
				switch(item.costs[i].type) {
				case ItemCostType.COINS:
					if (coinShort) {
						coinIcon2.SetActive(true);
						coinPrice2.gameObject.SetActive(true);
						coinSep2.SetActive(true);
						coinPrice2.text = string.Format("{0:n0}", item.costs[i].val );
						coinPrice2.Commit();

						Vector3 ci = coinIcon2.transform.localPosition;
						Vector3 cp = coinPrice2.transform.localPosition;
						Vector3 sp = coinSep2.transform.localPosition;
						// Example: a gem cost of 250 becomes "250", three characters, so the icon,
						// price and separator each move left by 2.1 + 3 × 1.1 = 5.4 units.
						ci.x -= 2.1f + coinShortenedBy.Length*1.1f;
						cp.x -= 2.1f + coinShortenedBy.Length*1.1f;
						sp.x -= 2.1f + coinShortenedBy.Length*1.1f;
						coinIcon2.transform.localPosition = ci;
						coinPrice2.transform.localPosition = cp;
						coinSep2.transform.localPosition = sp;
					} else {
						coinIcon.SetActive(true);
						coinPrice.gameObject.SetActive(true);
						coinPrice.text = string.Format("{0:n0}", item.costs[i].val );
						coinPrice.Commit();
					}
					break;
					
				case ItemCostType.GEMS:
					gemIcon.SetActive(true);
					gemPrice.gameObject.SetActive(true);
					gemPrice.text = string.Format("{0:n0}", item.costs[i].val );
					gemPrice.Commit();
					break;

				case ItemCostType.ACHIEVEMENT:
					achIcon.SetActive(true);
					achPrice.gameObject.SetActive(true);
					// For an achievement cost, val is an index into the achievements list, and the
					// label shows that achievement's name.
					achPrice.text = PlayerProfile.GetInstance().achievementManager.achievements[item.costs[i].val].name.ToUpper();
					achPrice.Commit();
					break;
				}
			}
			// Negative expiration values are status codes rather than timestamps. -1 hides the
			// prices, shows "COMING SOON!" and blocks clicks; -2 shows "NEW!"; anything below -10
			// is a discount, so -25 shows "25% OFF!". Values from -3 to -10 show no label. This
			// runs after the price loop so that it can hide prices the loop turned on.
			if (item.expiration == -1) { // coming soon
				HidePrices();
				expiryLabel.gameObject.SetActive(true);
				expiryLabel.text = "COMING SOON!";
				expiryLabel.Commit();
				isClickEnabled = false;
			} else if (item.expiration == -2) {
				expiryLabel.gameObject.SetActive(true);
				expiryLabel.text = "NEW!";
				expiryLabel.Commit();
			} else if (item.expiration < -10) {
				expiryLabel.gameObject.SetActive(true);
				expiryLabel.text = (-item.expiration) + "% OFF!";
				expiryLabel.Commit();
			}
		}
		DestroyPrices();
	}

	private void HidePrices() {
		coinIcon2.SetActive(false);
		coinPrice2.gameObject.SetActive(false);
		coinSep2.SetActive(false);
		coinIcon.SetActive(false);
		coinPrice.gameObject.SetActive(false);
		gemIcon.SetActive(false);
		gemPrice.gameObject.SetActive(false);
		achIcon.SetActive(false);
		achPrice.gameObject.SetActive(false);
		expiryLabel.gameObject.SetActive(false);
	}

	/// <summary>
	/// Destroys each widget that is inactive after InitDisplay. activeInHierarchy also depends on
	/// parent objects, so the row must be active while InitDisplay runs, or every widget is
	/// removed.
	/// </summary>
	private void DestroyPrices() {
		if (!coinIcon2.activeInHierarchy)
			Destroy(coinIcon2);
		if (!coinPrice2.gameObject.activeInHierarchy)
			Destroy(coinPrice2.gameObject);
		if (!coinSep2.activeInHierarchy)
			Destroy(coinSep2);
		if (!coinIcon.activeInHierarchy)
			Destroy(coinIcon);
		if (!coinPrice.gameObject.activeInHierarchy)
			Destroy(coinPrice.gameObject);
		if (!gemIcon.activeInHierarchy)
			Destroy(gemIcon);
		if (!gemPrice.gameObject.activeInHierarchy)
			Destroy(gemPrice.gameObject);
		if (!achIcon.activeInHierarchy)
			Destroy(achIcon);
		if (!achPrice.gameObject.activeInHierarchy)
			Destroy(achPrice.gameObject);
		if (!expiryLabel.gameObject.activeInHierarchy)
			Destroy (expiryLabel.gameObject);
	}

	private void Start()
	{
		Refresh();
	}

	void OnEnable()
	{
		inputButton.inputAction += OnInputAction;
	}

	public void OnDisable()
	{
		inputButton.inputAction -= OnInputAction;
	}

	/// <summary>
	/// Resets to the idle look, hiding the separator only on the last row.
	/// </summary>
	public void Refresh()
	{
		isHighlighted = false;
		selected.SetActive(false);
		selectedWhite.SetActive(false);
		if (isLast) {
			sep.SetActive(false);
		}
	}

	public void Highlight()
	{
		isHighlighted = true;
		selectedWhite.SetActive (true);
	}

	public void Unhighlight()
	{
		isHighlighted = false;
		selectedWhite.SetActive(false);
	}

	private void OnInputAction(InputElement target, InputElement.InputAction action, IInput input)
	{
		if (action == InputElement.InputAction.UP) {
			// OnItemUp reports whether the pointer moved since the press, as in a scroll; only a
			// release without movement counts as a tap.
			bool hasMoved = parent.OnItemUp(action, input);
			if (isClickEnabled) {
				selected.SetActive (false);
				if (!hasMoved) {
					Select();
				}
			}
		}
		else if (action == InputElement.InputAction.DOWN) {
			parent.OnItemDown(action, input);
			if (isClickEnabled) {
				selected.SetActive(true);
			}
		}
		else if (action == InputElement.InputAction.MOVE) {
			parent.OnItemMove(action, input);
			if (parent.hasMoved && selected.activeInHierarchy) {
				selected.SetActive (false);
			}
		}
	}

	/// <summary>
	/// Locked items open the purchase window unless they are coming soon, then return without
	/// applying anything. Both branches send a tracking event when the definition has the matching
	/// entry.
	/// </summary>
	public void Select()
	{
		RawplotItem rawplotCustomiseMenuitemObj = new RawplotItem();
		if (item.isLocked) {
			if ( item.expiration != -1) { // coming soon items cannot be purchased
				if ( GameSettings.instance.definition.GetRawplotItem(ref rawplotCustomiseMenuitemObj, "Customise_SelectLockedItem" ) ) {
					rawplotCustomiseMenuitemObj.stringParamOne = item.name;
					rawplotCustomiseMenuitemObj.intParamOne = item.id.ToString();
					rawplotCustomiseMenuitemObj.stringParamTwo = item.GetType().ToString();
					Rawplot.Track(rawplotCustomiseMenuitemObj);
				}

				PurchaseItemMenuParams
					p = new PurchaseItemMenuParams();
				p.item = this.item;
				
				WindowManager2.GetInstance().OpenWindow("PurchaseItemMenu", p );
			}
			return;
		} else {
			if ( GameSettings.instance.definition.GetRawplotItem(ref rawplotCustomiseMenuitemObj, "Customise_SelectItem" ) ) {
				rawplotCustomiseMenuitemObj.stringParamOne = item.name;
				rawplotCustomiseMenuitemObj.intParamOne = item.id.ToString();
				rawplotCustomiseMenuitemObj.stringParamTwo = item.GetType().ToString();
				Rawplot.Track(rawplotCustomiseMenuitemObj);
			}
		}

		// The type test is exact, so a subclass of AnimationItem or OutfitItem matches neither
		// branch.
		if (item.GetType () == typeof(AnimationItem))
		{
			Debug.Log("***item(" + item.id +").name:" + item.name);

			parent.UpdateAnimationItem(item as AnimationItem);
		}
		else if (item.GetType () == typeof(OutfitItem)) {
			// The coroutine runs on this row, so Unity stops it if the row is destroyed or
			// deactivated first.
			StartCoroutine(parent.ChangeOutfit(item as OutfitItem));
		}
	}

}
