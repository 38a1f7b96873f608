/*
 * Runs the gem shop screen with the same flow as the energy shop. The panel slides in from 37
 * units to the right on open and back out on close. Button selects and menu selector ids lead to
 * going back, to the gem offer wall or to starting a purchase, and Enable and Disable add and
 * remove a matching set of handlers. RefreshPage runs on every open and after each successful
 * store purchase and decides whether the fully loaded offer shows. Every RefreshPage call hides
 * the free button, yet the FreeGems menu id still opens the offer wall.
 */
using UnityEngine;
using System.Collections;
using Prime31;

public class GetGemsMenu : Window2
{
    public BuyGemsButton[] buyButtons;
    public GameObject[] amountLabels;
    public GameObject[] priceLabels;

    public InputElement backButton;
    public InputElement freeButton;
    
    public GameObject mainPanel;
    private float mainPanelInX;
    private float mainPanelOutX;

    public tk2dTextMesh errorLabel;
    public GameObject sep1;
    public GameObject sep2;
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
     
    public MenuSelector menuSelector;

    protected override void Start()
    {
        mainPanelInX = mainPanel.transform.localPosition.x;
        // The out position is 37 local units right of the resting x; a panel resting at 5 starts
        // at 42 and slides back to 5.
        mainPanelOutX = mainPanelInX + 37;
        // Moves the panel out while keeping y and z, so the first open has somewhere to slide
        // from.
        mainPanel.transform.localPosition = new Vector3(mainPanelOutX, mainPanel.transform.localPosition.y, mainPanel.transform.localPosition.z);
        // The error label and the mac-only elements start hidden; AnimateIn shows the error label
        // only when purchases are unavailable.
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
        foreach (BuyGemsButton but in buyButtons)
        {
            but.inputElement.inputAction += OnInputAction;
        }
        
        backButton.inputAction += OnInputAction;
        freeButton.inputAction += OnInputAction;
		
	// Matched by removals in Disable; an unmatched add would run OnInputAction twice for one
	// select after a second enable.
	macFullyLoadedButton.inputAction += OnInputAction;
	macDownloadNowButton.inputAction += OnInputAction;
		
        // After any successful purchase the page refreshes, so the fully loaded offer follows the
        // PlayerPrefs flag without reopening the window.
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
        // Escape does the same as the back button.
        if (Input.GetKeyDown(KeyCode.Escape))
        {
            GoBack();
        }
    }
    
    void OnSelectMenuItem(string itemId)
    {
        // Ids map to products by name, except DoubleDeal, which buys FULLY_LOADED; ids not listed
        // do nothing.
        switch (itemId)
        {
            case "SmallGems":
		        ActivatePurchaseButton(IAPManager.IAP.SMALL_GEMS);
                break;
            case "LargeGems":
		        ActivatePurchaseButton(IAPManager.IAP.LARGE_GEMS);
                break;
            case "HugeGems":
		        ActivatePurchaseButton(IAPManager.IAP.HUGE_GEMS);
                break;
            case "FreeGems":
		        SelectFreeGems();
                break;
            case "DoubleDeal":
		        ActivatePurchaseButton(IAPManager.IAP.FULLY_LOADED);
                break;
            case "Back":
                GoBack();
                break;
        }
    }

    void ActivatePurchaseButton(IAPManager.IAP iap)
    {
        // Starts a purchase only on the first buy button whose PurchaseButton has the requested
        // type; if no button matches, nothing happens.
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

    void SelectFreeGems()
    {
        // Opens the offer wall for the currency id on the player's gems profile.
        TapjoyHandler.ShowOffersWithCurrencyID(PlayerProfile.GetInstance().gems.tapjoyID, false);
    }

    void GoBack()
    {
        WindowManager2.GetInstance().OpenPrevious();
    }

    void OnInputAction(InputElement target, InputElement.InputAction action, IInput input)
    {
        // Only SELECT actions on the back, free or mac buttons do anything.
        if (action == InputElement.InputAction.SELECT)
        {
            if (target == backButton)
            {
                GoBack();
            }
            else if (target == freeButton)
            {
                SelectFreeGems();
            }
			else if (target == macDownloadNowButton || target == macFullyLoadedButton){
				Application.OpenURL(GameSettings.instance.definition.macFullyLoadedLink);
			}
        }
    }
    
    protected override IEnumerator ProcessOpen(Window2Params parameters)
    {
        yield return StartCoroutine(AnimateIn());
    }
    
    protected void RefreshPage()
    {
      

        // The offer shows only when the settings allow it and the PlayerPrefs key is still 0, the
        // default for a key that was never written.
        if (GameSettings.instance.definition.isFullyLoadedInApp && PlayerPrefs.GetInt("hasBoughtFullyLoadedInApp", 0) == 0)
        {
            fullyLoadedInApp.SetActive(true);
        }
        else
        {
            fullyLoadedInApp.SetActive(false);
        }
    
		// Logs the two flags, then hides freeButton whatever they hold.
		Debug.Log("---GameSettings.instance.definition.tapJoyEnabled:"+GameSettings.instance.definition.tapJoyEnabled);
		Debug.Log("---Jungle.GetInstance().isAmazon:"+Jungle.GetInstance().isAmazon);
		freeButton.gameObject.SetActive(false);
    }
	
    protected IEnumerator AnimateIn()
    {
        RefreshPage();
        // Without purchasing, the separators, all buy buttons, the amount and price labels and the
        // fully loaded offer hide, and the error label shows; this overrides the offer state that
        // RefreshPage just set.
        if (!StoreManager.instance.CanMakePurchases())
        {
            errorLabel.gameObject.SetActive(true);
            sep1.SetActive(false);
            sep2.SetActive(false);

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
      
            fullyLoadedInApp.SetActive(false);
        }
        
        iTween.MoveTo(mainPanel, iTween.Hash("x", mainPanelInX, "islocal", true, "time", 0.4f, "easetype", iTween.EaseType.easeOutQuad));
        // Waits frame by frame until no tween remains on the panel, then reports that opening has
        // finished.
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
        // The menu selector and back button hide before the slide, so no item or back press fires
        // while the panel leaves.
        menuSelector.gameObject.SetActive(false);
        backButton.gameObject.SetActive(false);
        
        iTween.MoveTo(mainPanel, iTween.Hash("x", mainPanelOutX, "islocal", true, "time", 0.4f, "easetype", iTween.EaseType.easeOutQuad));
        while (iTween.Count(mainPanel) > 0)
            yield return null;

        OnCloseComplete();
    }
}
