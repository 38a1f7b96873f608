/*
 * A slimmer gem shop window. The panel slides in from 37 units to the right when the window opens
 * and slides back out when it closes. The back button and Escape both return to the previous
 * window. When the store can't take purchases, the buy buttons and their labels are hidden before
 * the slide. OnSelectMenuItem turns item ids into a purchase, through ActivatePurchaseButton, or
 * into going back, and Enable and Disable add and remove the same handlers.
 */
using UnityEngine;
using System.Collections;

public class GetGemsMetroMenu : Window2
{
    public BuyGemsButton[] buyButtons;
    public GameObject[] amountLabels;
    public GameObject[] priceLabels;

    public InputElement backButton;
    
    public GameObject mainPanel;
    private float mainPanelInX;
    private float mainPanelOutX;

    public MenuSelector menuSelector;

    protected override void Start()
    {
        mainPanelInX = mainPanel.transform.localPosition.x;
        // The out position is 37 local units right of the resting x; a panel at 0 starts at 37 and
        // slides to 0.
        mainPanelOutX = mainPanelInX + 37;
        // Keeps y and z and moves only x, so the window starts off to the side.
        mainPanel.transform.localPosition = new Vector3(mainPanelOutX, mainPanel.transform.localPosition.y, mainPanel.transform.localPosition.z);
        base.Start();
    }
    
    protected override void Enable()
    {
        // Each handler added here is removed in Disable, so repeated open and close cycles don't
        // stack duplicate calls.
        foreach (BuyGemsButton but in buyButtons)
        {
            but.inputElement.inputAction += OnInputAction;
        }
        
        backButton.inputAction += OnInputAction;
        
        StoreManager.OnPurchaseSuccess += HandlePurchaseSuccess;
    }
    
    protected override void Disable()
    {
        foreach (BuyGemsButton but in buyButtons)
        {
            but.inputElement.inputAction -= OnInputAction;
        }
        
        backButton.inputAction -= OnInputAction;
        
        StoreManager.OnPurchaseSuccess -= HandlePurchaseSuccess;
    }

    void HandlePurchaseSuccess(StorePurchase purchase)
    {
        RefreshPage();
    }
    
    void Update()
    {
        // Escape, also reported for the Android back key, goes back like the button.
        if (Input.GetKeyDown(KeyCode.Escape))
        {
            GoBack();
        }
    }
    
    void OnSelectMenuItem(string itemId)
    {
        // DoubleDeal buys FULLY_LOADED, the other product ids map by name, and ids not listed are
        // ignored.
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
        // Only the first buy button whose PurchaseButton matches the type starts a purchase; with
        // no match, nothing is bought.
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
        // Only a SELECT on the back button does anything here.
        if (action == InputElement.InputAction.SELECT)
        {
            if (target == backButton)
            {
                GoBack();
            }
        }
    }
    
    protected override IEnumerator ProcessOpen(Window2Params parameters)
    {
        // The parameters aren't read; opening is just the slide-in.
        yield return StartCoroutine(AnimateIn());
    }
    
    protected void RefreshPage()
    {
      
    }
	
    protected IEnumerator AnimateIn()
    {
        RefreshPage();
        // Unlike the other shop windows, this one has no error label, so when purchases are
        // unavailable the panel slides in with every buy button, amount label and price label
        // hidden.
        if (!StoreManager.instance.CanMakePurchases())
        {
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
        }
        
        iTween.MoveTo(mainPanel, iTween.Hash("x", mainPanelInX, "islocal", true, "time", 0.4f, "easetype", iTween.EaseType.easeOutQuad));
        // Waits one frame at a time until iTween has no tween on the panel, then signals that
        // opening has finished.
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
        // Hiding the back button first keeps it from being selected during the slide-out.
        backButton.gameObject.SetActive(false);
        
        iTween.MoveTo(mainPanel, iTween.Hash("x", mainPanelOutX, "islocal", true, "time", 0.4f, "easetype", iTween.EaseType.easeOutQuad));
        while (iTween.Count(mainPanel) > 0)
            yield return null;

        OnCloseComplete();
    }
}
