/*
 * Drives the energy shop screen: a panel slides in from 37 units to the right when the window
 * opens and slides back out when it closes, and player choices become purchases, an offer wall or
 * a return to the previous window. Choices arrive in two ways: button select events through
 * OnInputAction and item ids from the menu selector through OnSelectMenuItem. Both routes reach
 * GoBack and SelectFreeEnergy, but purchases start only from menu ids, through
 * ActivatePurchaseButton. Enable and Disable add and remove the same set of handlers. RefreshPage
 * decides which optional offers show, on each open and again after every successful store
 * purchase.
 */
using UnityEngine;
using System.Collections;
using Prime31;

public class GetEnergyMenu : Window2
{
    public BuyGemsButton[] buyButtons;
    public GameObject[] amountLabels;
    public GameObject[] priceLabels;

    public InputElement backButton;
    public InputElement freeButton;
    
    public GameObject mainPanel;
    /// <summary>
    /// Resting x of the panel, read in Start, and the target of the slide-in.
    /// </summary>
    private float mainPanelInX;
    /// <summary>
    /// Always 37 local units right of mainPanelInX; for example, a panel placed at x = -10 gives
    /// 27.
    /// </summary>
    private float mainPanelOutX;

    public tk2dTextMesh errorLabel;
	public GameObject sepA1;
	public GameObject sepA2;
	
	public GameObject macErrorLabel;
	public GameObject macSep1;
	public GameObject macSep2;
	public GameObject macFullyLoaded;
	public tk2dTextMesh macInfo1;
	public tk2dTextMesh macInfo2;
	public GameObject macDownloadNow ;
	public InputElement macFullyLoadedButton;
	public InputElement macDownloadNowButton;
	
	
    public GameObject fullyLoadedInApp;
	public InputElement fullyLoadedInAppButton;

    public MenuSelector menuSelector;

    protected override void Start()
    {
        mainPanelInX = mainPanel.transform.localPosition.x;
        mainPanelOutX = mainPanelInX + 37;
        // Parks the panel at the out position, keeping y and z, so AnimateIn slides it in from
        // there.
        mainPanel.transform.localPosition = new Vector3(mainPanelOutX, mainPanel.transform.localPosition.y, mainPanel.transform.localPosition.z);
        // The error text and the mac-only elements all start hidden; AnimateIn shows the error
        // label again only when the store can't take purchases.
        errorLabel.gameObject.SetActive(false);
		macErrorLabel.gameObject.SetActive(false); 
		macSep1.gameObject.SetActive(false); 
		macSep2.gameObject.SetActive(false);
		macFullyLoaded.gameObject.SetActive(false);
		macInfo1.gameObject.SetActive(false);
		macInfo2.gameObject.SetActive(false);
		macDownloadNow.gameObject.SetActive(false);
		
		base.Start();
    }
    
    protected override void Enable()
    {
        // Each add here is matched by a removal in Disable; without that, a second enable would
        // run OnInputAction twice for one select.
        foreach (BuyGemsButton but in buyButtons)
        {
            but.inputElement.inputAction += OnInputAction;
        }
        
        backButton.inputAction += OnInputAction;
		freeButton.inputAction += OnInputAction;
		macFullyLoadedButton.inputAction += OnInputAction;
		macDownloadNowButton.inputAction += OnInputAction;
		
        
        // Any successful purchase refreshes the page, so a change to the fully loaded flag shows
        // up without reopening the window.
        StoreManager.OnPurchaseSuccess += HandlePurchaseSuccess;
        menuSelector.onSelectMenuItem += OnSelectMenuItem;
    }
    
    protected override void Disable()
    {
        foreach (BuyGemsButton but in buyButtons)
        {
            but.inputElement.inputAction -= OnInputAction;
        }
        
        backButton.inputAction -= OnInputAction;
		freeButton.inputAction -= OnInputAction;
		macFullyLoadedButton.inputAction -= OnInputAction;
		macDownloadNowButton.inputAction -= OnInputAction;
		
        
        StoreManager.OnPurchaseSuccess -= HandlePurchaseSuccess;
        menuSelector.onSelectMenuItem -= OnSelectMenuItem;
    }

    void HandlePurchaseSuccess(StorePurchase purchase)
    {
        RefreshPage();
    }
    
    void Update()
    {
        // Escape, which Unity also reports for the Android back key, acts like the back button.
        if (Input.GetKeyDown(KeyCode.Escape))
        {
            GoBack();
        }
    }
    
    /// <summary>
    /// Ids not listed are ignored. On this screen "FreeEnergy" opens the energy offer wall.
    /// </summary>
    void OnSelectMenuItem(string itemId)
    {
        // LargeEnergy buys the MEDIUM_ENERGY product and DoubleDeal buys FULLY_LOADED.
        switch (itemId)
        {
            case "SmallEnergy":
		        ActivatePurchaseButton(IAPManager.IAP.SMALL_ENERGY);
                break;
            case "LargeEnergy":
		        ActivatePurchaseButton(IAPManager.IAP.MEDIUM_ENERGY);
                break;
            case "InfiniteEnergy":
		        ActivatePurchaseButton(IAPManager.IAP.INFINITE_ENERGY);
                break;
            case "FreeEnergy":
		        SelectFreeEnergy();
                break;
            case "DoubleDeal":
		        ActivatePurchaseButton(IAPManager.IAP.FULLY_LOADED);
                break;
            case "Back":
                GoBack();
                break;
        }
    }

    void SelectFreeEnergy()
    {
        // Opens the offer wall for the currency id held on the player's energy profile.
        TapjoyHandler.ShowOffersWithCurrencyID(PlayerProfile.GetInstance().energy.tapjoyID, false);
    }

    void ActivatePurchaseButton(IAPManager.IAP iap)
    {
        // Stops at the first buy button whose PurchaseButton has the requested type; buttons
        // without that component are skipped, and if none match, nothing is bought.
        foreach (BuyGemsButton but in buyButtons)
        {
            PurchaseButton purchaseButton = but.gameObject.GetComponent<PurchaseButton>();
            if (purchaseButton != null && purchaseButton.type == iap)
            {
                purchaseButton.StartPurchase();
                break;
            }
        }
    }

    void GoBack()
    {
        WindowManager2.GetInstance().OpenPrevious();
    }

    void OnInputAction(InputElement target, InputElement.InputAction action, IInput input)
    {
        // Only SELECT actions are handled; other actions fall through.
        if (action == InputElement.InputAction.SELECT)
        {
            if (target == backButton)
            {
                GoBack();
            }
            else if (target == freeButton)
            {
                SelectFreeEnergy();
            }
			else if (target == macDownloadNowButton || target == macFullyLoadedButton){
				Application.OpenURL(GameSettings.instance.definition.macFullyLoadedLink);
			}
        }
    }
    
    protected override IEnumerator ProcessOpen(Window2Params parameters)
    {
        // The parameters aren't read; opening consists only of the slide-in.
        yield return StartCoroutine(AnimateIn());
    }
    
    protected void RefreshPage()
    {
        // The fully loaded offer shows only when the settings enable it and the PlayerPrefs key is
        // 0, which is also the value read when the key was never written.
        if (GameSettings.instance.definition.isFullyLoadedInApp && PlayerPrefs.GetInt("hasBoughtFullyLoadedInApp", 0) == 0)
        {
            freeButton.gameObject.SetActive(false);
            fullyLoadedInApp.SetActive(true);
        }
        else
        {
            fullyLoadedInApp.SetActive(false);
        }
		
        // This block runs last, so tapJoyEnabled alone decides whether freeButton ends up visible:
        // when the offer shows and tapJoyEnabled is true, the button hidden above is shown again.
        if (!GameSettings.instance.definition.tapJoyEnabled)
        {
            freeButton.gameObject.SetActive(false);
        }
        else
        {
            freeButton.gameObject.SetActive(true);
        }
    }
	
    protected IEnumerator AnimateIn()
    {
        RefreshPage();
		// Buttons 2 and 3 and amount label 3 are switched on at every open, before the store
		// check, so buyButtons and amountLabels need at least four entries.
		buyButtons[2].gameObject.SetActive(true);
		buyButtons[3].gameObject.SetActive(true);
		
		amountLabels[3].gameObject.SetActive(true);

        // When the store can't take purchases, every buy button, amount label and price label
        // hides, both separators hide and the error label shows; the panel still slides in.
        if (!StoreManager.instance.CanMakePurchases())
        {
            errorLabel.gameObject.SetActive(true);
            foreach (BuyGemsButton but in buyButtons)
            {
                but.gameObject.SetActive(false);
            }

            foreach (GameObject go in amountLabels)
            {
                go.SetActive(false);
            }

            foreach (GameObject go in priceLabels)
            {
                go.SetActive(false);
            }

	     	sepA1.SetActive(false);
            sepA2.SetActive(false);
        }

        iTween.MoveTo(mainPanel, iTween.Hash("x", mainPanelInX, "islocal", true, "time", 0.4f, "easetype", iTween.EaseType.easeOutQuad));
        // Checks once per frame until iTween has no tweens left on the panel, then reports to the
        // base window that opening has finished.
        while (iTween.Count(mainPanel) > 0)
            yield return null;

        OnOpenComplete();
    }
    
    protected override IEnumerator ProcessClose()
    {
        yield return StartCoroutine(AnimateOut());
    }
    
    protected IEnumerator AnimateOut()
    {
        // The back button is hidden before the slide starts, so it can't be selected while the
        // panel moves out.
        backButton.gameObject.SetActive(false);
        
        iTween.MoveTo(mainPanel, iTween.Hash("x", mainPanelOutX, "islocal", true, "time", 0.4f, "easetype", iTween.EaseType.easeOutQuad));
        while (iTween.Count(mainPanel) > 0)
            yield return null;

        OnCloseComplete();
    }
}
