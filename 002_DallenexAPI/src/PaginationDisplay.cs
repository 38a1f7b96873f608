/*
 * Page navigator with back and next buttons and a "Page: x/y" label. Confirming a button only asks
 * for a page change through OnPageChanged, and the listener must call SetPage to move. SetPage
 * updates the label, hides back on page 1 and hides next on the last page.
 */
using UnityEngine;

public class PaginationDisplay : MonoBehaviour {
	public InputElement backButton;
	public InputElement nextButton;
	public tk2dTextMesh pageText;
	
	public event System.Action<int> OnPageChanged;
	
	private int page = 1;
	private int maxPages = 10;
	
	public void SetPage(int page) {
		SetPage(page, maxPages);
	}
	
	public void SetPage(int page, int maxPages) {
		this.page = page;
		this.maxPages = maxPages;
		backButton.gameObject.SetActive(page != 1);
		nextButton.gameObject.SetActive(page != maxPages);
		pageText.text = "Page: "+page.ToString().ZeroPadLeft(3)+"/"+maxPages.ToString().ZeroPadLeft(3);
		pageText.Commit();
	}
	
	public int GetCurrentPage() {
		return page;
	}
	
	/// <summary>
	/// Subscribed here and removed in OnDisable, so enabling the component again does not add a
	/// second handler.
	/// </summary>
	void OnEnable() {
		backButton.inputAction += HandleInputAction;
		nextButton.inputAction += HandleInputAction;
	}
	
	void HandleInputAction(InputElement element, InputElement.InputAction action, IInput input) {
		if(action != InputElement.InputAction.CONFIRM) return;
		
		if(element == backButton) {
			DoPrev();
		} else if(element == nextButton) {
			DoNext();
		}
	}
	
	public void DoNext() {
		RaisePageChange(page + 1);
	}
	
	public void DoPrev() {
		RaisePageChange(page - 1);
	}
	
	void RaisePageChange(int newPage) {
		// Pages outside 1..maxPages are dropped, e.g. DoNext on page 10 of 10 raises nothing.
		if(newPage >= 1 && newPage <= maxPages && OnPageChanged != null) OnPageChanged(newPage);
	}
	
	
	void OnDisable() {
		backButton.inputAction -= HandleInputAction;
		nextButton.inputAction -= HandleInputAction;
	}
}
