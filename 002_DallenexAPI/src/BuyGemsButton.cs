using UnityEngine;

/// <summary>
/// A buy button of the gem and energy stores. Its PurchaseButton buys; the store window listens to
/// the same input element.
/// </summary>
[RequireComponent(typeof(InputElement))]
public class BuyGemsButton : MonoBehaviour {
	public InputElement inputElement {
		get { return GetComponent<InputElement>(); }
	}
}
