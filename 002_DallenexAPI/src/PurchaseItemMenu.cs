/*
 * A window for buying one customisable item with coins or gems, or for showing the achievement
 * that unlocks it. ProcessOpen reads the item from its parameters, fills the title and
 * description, and sets up to three BuyButtons from the item's costs. It then slides the panel in
 * and previews the item on the current monkey. Touch input and MenuSelector choices both lead to
 * TryPurchase, which disables input and opens a confirm or not-enough-currency alert. Each alert
 * callback re-enables input; on confirm, ConfirmPurchase unlocks the item, spends the cost, syncs
 * the profile and celebrates.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;

public class PurchaseItemMenu : Window2 {
    public InputElement backButton;
    public BuyButton buyButton;
    public BuyButton buyButton1;
    public BuyButton buyButton2;
    public InputElement getGemsButton;
    public UICurrencyText achPanel;
    public tk2dTextMesh achTitle;
    public GameObject mainPanel;
    public GameObject loadingIcon1;
    public GameObject loadingIcon2;
    public tk2dTextMesh titleLabel;
    public MultilineText infoLabel;
    public tk2dTextMesh purchasedLabel;

    /// <summary>
    /// Local x of the panel when shown, captured in Start from the scene layout.
    /// </summary>
    private float mainPanelInX;
    /// <summary>
    /// Set to 37 units right of the shown position; the panel is parked here at start and returns
    /// here when closing.
    /// </summary>
    private float mainPanelOutX;

    /// <summary>
    /// Assigned in ProcessOpen; the purchase, preview and back paths all read it, so they assume
    /// ProcessOpen has already run.
    /// </summary>
    private CustomisableItem targetItem;
    private List<ItemCost> costs = new List<ItemCost>();
    /// <summary>
    /// Set by ConfirmPurchase; once true, GoBack skips the monkey's reaction and opens the previous
    /// window with default parameters.
    /// </summary>
    private bool isPurchased = false;

    public MenuSelector menuSelector;
    
    protected override void Start()
    {
        this.mainPanelInX = this.mainPanel.transform.localPosition.x;
        this.mainPanelOutX = this.mainPanelInX + 37F;

        // The panel starts at the out position so AnimateIn can slide it in; base.Start runs only
        // after this layout setup.
        this.mainPanel.transform.localPosition = new Vector3(this.mainPanelOutX, this.mainPanel.transform.localPosition.y, this.mainPanel.transform.localPosition.z);

        this.loadingIcon1.SetActive(false);
        this.loadingIcon2.SetActive(false);

        this.purchasedLabel.gameObject.SetActive(false);

        base.Start();
    }

    /// <summary>
    /// Stores the cost on the button, shows the button, sets the label for that currency and hides
    /// the other one. isValidPurchase is a snapshot from CanSpend, taken only when the window
    /// opens, so it is not refreshed if the balance changes later. A cost type other than COINS or
    /// GEMS only stores the cost.
    /// </summary>
    private void ApplyPrice(BuyButton but, ItemCost cost)
    {
        but.cost = cost;
        switch (cost.type) {
            case ItemCostType.COINS:
                but.isValidPurchase = PlayerProfile.GetInstance().coins.CanSpend(cost.val);
                but.gameObject.SetActive(true);
                but.coinsLabel.UpdateValue(cost.val);
                but.gemsLabel.gameObject.SetActive(false);
                break;
            case ItemCostType.GEMS:
                but.isValidPurchase = PlayerProfile.GetInstance().gems.CanSpend(cost.val);
                but.gameObject.SetActive(true);
                but.gemsLabel.UpdateValue(cost.val);
                but.coinsLabel.gameObject.SetActive(false);
                break;
        }
    }

    /// <summary>
    /// One handler serves all five elements plus the MenuSelector. TryPurchase calls Disable and
    /// the alert callbacks call Enable, so these calls must stay paired; an extra Enable would
    /// subscribe twice and run the handler twice per tap.
    /// </summary>
    protected override void Enable()
    {
        Debug.Log("PurchaseItemMenu.Enable()");
        this.backButton.inputAction += this.OnInputAction;
        this.buyButton.inputElement.inputAction += this.OnInputAction;
        this.buyButton1.inputElement.inputAction += this.OnInputAction;
        this.buyButton2.inputElement.inputAction += this.OnInputAction;
        this.getGemsButton.inputAction += this.OnInputAction;
        this.menuSelector.onSelectMenuItem += this.OnSelectMenuItem;
    }

    protected override void Disable()
    {
        this.backButton.inputAction -= this.OnInputAction;
        this.buyButton.inputElement.inputAction -= this.OnInputAction;
        this.buyButton1.inputElement.inputAction -= this.OnInputAction;
        this.buyButton2.inputElement.inputAction -= this.OnInputAction;
        this.getGemsButton.inputAction -= this.OnInputAction;
        this.menuSelector.onSelectMenuItem -= this.OnSelectMenuItem;
    }

    void Update() 
    {
        // Unity also reports the Android back button as Escape, so it behaves like the back
        // button; this check is not affected by Disable.
        if(Input.GetKeyDown(KeyCode.Escape)) {
            this.GoBack();
        }
    }
    
    #region Input & Button Handlers

    /// <summary>
    /// String ids from the MenuSelector map to the same actions as OnInputAction; an unknown id
    /// does nothing.
    /// </summary>
    private void OnSelectMenuItem(string itemId)
    {
        switch(itemId) {
            case "BuyNow":
                this.SelectBuyNow();
                break;
            case "BuyNow1":
                this.SelectBuyNow1();
                break;
            case "BuyNow2":
                this.SelectBuyNow2();
                break;
            case "GetGems":
                this.SelectGetGems();
                break;
            case "Back":
                this.GoBack();
                break;
        }
    }

    private void SelectBuyNow()
    {
        this.TryPurchase(this.buyButton);
    }

    private void SelectBuyNow1()
    {
        this.TryPurchase(this.buyButton1);
    }

    private void SelectBuyNow2()
    {
        this.TryPurchase(this.buyButton2);
    }
    
    private void SelectGetGems()
    {
        WindowManager2.GetInstance().GoToGemsMenu();
    }

    private void GoBack()
    {
        // Without a purchase, the current monkey starts idle animations and shows a reaction
        // before the window returns.
        if(!this.isPurchased) {
            BMonkey monkey = Cave.GetInstance().GetCurrentMonkey();
            monkey.animManager.StartIdleAnims(4, 4);
            int rnd = UnityEngine.Random.Range(0, 10);
            rnd = 0;
            
            switch(rnd) {
                case 0:
                    Cave.GetInstance().GetCurrentMonkey().face.QueueExpression(EyeType.ANGRY_THIN, MouthType.WRY);
                    break;
                case 9:
                    monkey.face.ChangeExpression(EyeType.SCRUNCH, MouthType.WIDE);
                    monkey.animManager.postAnimExpression = new MonkeyFaceExpression(EyeType.ANGRY_THIN, MouthType.FEAR);
                    monkey.animManager.isReturnToIdle = true;
                    monkey.animManager.PlayAnim("BerserkerCave");
            
                    break;
            }

            // ProcessOpen dressed the monkey in an OutfitItem as a preview, so only that item type
            // asks the previous window to refresh.
            WindowManager2.GetInstance().OpenPrevious(new CustomiseMenuParams() {
                isRefresh = (this.targetItem.GetType() == typeof(OutfitItem))
            });
        } else {
            WindowManager2.GetInstance().OpenPrevious(new CustomiseMenuParams());
        }
    }
    
    /// <summary>
    /// Only SELECT counts, and the target is matched by reference against each element, buy buttons
    /// through their inputElement.
    /// </summary>
    private void OnInputAction(InputElement target, InputElement.InputAction action, IInput input)
    {
        if(action != InputElement.InputAction.SELECT) return;
        
        if(target == this.backButton) {
            this.GoBack();
        } else if(target == this.getGemsButton) {
            this.SelectGetGems();
        } else if(target == this.buyButton.inputElement) {
            this.TryPurchase(this.buyButton);
        } else if(target == this.buyButton1.inputElement) {
            this.TryPurchase(this.buyButton1);
        } else if(target == this.buyButton2.inputElement) {
            this.TryPurchase(this.buyButton2);
        }
    }

    private void TryPurchase(BuyButton but)
    {
        // Input stays off while an alert is open; CancelPurchase or ConfirmPurchase turns it back
        // on.
        this.Disable();

        if(but.isValidPurchase) {
            // The prompt is built from the title label; an item named Hat gives "BUY HAT FOR", and
            // the dialog gets the cost to show and the two callbacks.
            WindowManager2.GetInstance("Alerts").OpenWindow(
                "ConfirmPurchaseMenu",
                new ConfirmPurchaseMenuParams {
                    item = this.targetItem,
                    text = "BUY "+this.titleLabel.text+" FOR",
                    cost = but.cost,
                    yesFunc = this.ConfirmPurchase,
                    noFunc = this.CancelPurchase
                }
            );
        } else {
            // A button the player cannot afford opens the alert for that currency; the gems alert
            // also receives the gem price.
            if(but.cost.type == ItemCostType.COINS) {
                WindowManager2.GetInstance("Alerts").OpenWindow(
                    "AlertNotEnoughCoinsMenu",
                    new AlertNotEnoughCoinsMenuParams {
                        okFunc = this.CancelPurchase
                    }
                );
            } else if(but.cost.type == ItemCostType.GEMS) {
                WindowManager2.GetInstance("Alerts").OpenWindow(
                    "AlertNotEnoughGemsMenu",
                    new AlertNotEnoughGemsMenuParams {
                        noFunc = this.CancelPurchase,
                        purchaseAmount = but.cost.val
                    }
                );
            }
        }

    }

    private void CancelPurchase()
    {
        this.Enable();
        
    }

    /// <summary>
    /// The cost comes back from the confirm dialog and decides which currency is spent.
    /// </summary>
    private void ConfirmPurchase(ItemCost cost)
    {
        this.Enable();

        RawplotItem rawplotItem = new RawplotItem();
        // Tracking happens only if the game settings define "Profile_PurchaseItem"; the item's
        // name, id and type name fill the parameters.
        bool isRawplotItem = GameSettings.instance.definition.GetRawplotItem(ref rawplotItem, "Profile_PurchaseItem");
        
        if(isRawplotItem) {
            rawplotItem.stringParamOne = this.targetItem.name;
            rawplotItem.intParamOne = this.targetItem.id.ToString();
            rawplotItem.stringParamTwo = this.targetItem.GetType().ToString();
            
            Rawplot.Track(rawplotItem);
        }

        this.isPurchased = true;

        // AddAvailableCustomisableItems takes a list, so the single item is wrapped in one.
        List<CustomisableItem> targetItemList = new List<CustomisableItem>();
        targetItemList.Add(this.targetItem);

        PlayerProfile.GetInstance().AddAvailableCustomisableItems(targetItemList);
        // The item is unlocked only after it has been added to the profile's available items.
        this.targetItem.isLocked = false;

        // Any cost type other than COINS or GEMS spends nothing.
        switch(cost.type) {
            case ItemCostType.COINS:
                PlayerProfile.GetInstance().coins.SpendAmount(cost.val);
                break;
            case ItemCostType.GEMS:
                PlayerProfile.GetInstance().gems.SpendAmount(cost.val);
                break;
        }
        
        // Prefs are saved and the profile synced only after the item is added and the cost is
        // spent.
        PlayerPrefs.Save();
        PlayerProfile.GetInstance().Sync();
        
        // Hiding every buy button while showing the purchased label leaves nothing in this window
        // that can buy the item again.
        this.purchasedLabel.gameObject.SetActive(true);
        this.buyButton.gameObject.SetActive(false);
        this.buyButton1.gameObject.SetActive(false);
        this.buyButton2.gameObject.SetActive(false);
        this.achPanel.gameObject.SetActive(false);
        this.achTitle.gameObject.SetActive(false);

        BMonkey monkey = Cave.GetInstance().GetCurrentMonkey();
        // The post-animation expression is set before the celebration starts.
        monkey.animManager.postAnimExpression = new MonkeyFaceExpression(EyeType.ANGRY_THIN, MouthType.SMILE);
        monkey.DoSmallCelebrate(1);

        // Outfits are applied through a coroutine; animation items update the current monkey's
        // celebration through BMGameSettings.
        if(this.targetItem.GetType() == typeof(OutfitItem)) {
            this.StartCoroutine(this.ConfirmPurchaseOutfit());
        } else if(this.targetItem.GetType() == typeof(AnimationItem)) {
            BMGameSettings bmgs = BMGameSettings.GetInstance();
            bmgs.GetCurrentMonkey().UpdateCelebration(this.targetItem.id);
        }
    }

    private IEnumerator ConfirmPurchaseOutfit() 
    {
        // The icons are shown, then the coroutine waits 0.1 s of game time so at least one frame
        // draws them before ChangeOutfit runs.
        this.loadingIcon1.SetActive(true);
        this.loadingIcon2.SetActive(true);
        
        yield return new WaitForSeconds(.1F);
        
        // The preview outfit set up in ProcessOpen is cleared before the bought outfit is applied.
        Cave.GetInstance().GetCurrentMonkey().previewOutfit.Clear(true);
        Cave.GetInstance().ChangeOutfit(this.targetItem as OutfitItem, false, true);
        
        this.loadingIcon1.SetActive(false);
        this.loadingIcon2.SetActive(false);
        
        // Item lists are refreshed only after the outfit change has finished.
        Cave.GetInstance().UpdateItemLists();
    }
    
    protected override IEnumerator ProcessOpen(Window2Params parameters)
    {
        Debug.Log("PurchaseItemMenu.ProcessOpen - parameters:" + parameters);
        // A parameter of another type throws InvalidCastException here.
        PurchaseItemMenuParams param = (PurchaseItemMenuParams)parameters;
        this.targetItem = param.item;

        this.titleLabel.text = this.targetItem.name.ToUpper();
        this.titleLabel.Commit();
        
        this.infoLabel.UpdateText(this.targetItem.description.ToUpper());
        this.infoLabel.Commit();

        this.achPanel.gameObject.SetActive(false);
        this.achTitle.gameObject.SetActive(false);
        
        // The costs list grows by the item's costs on every open.
        this.costs.AddRange(this.targetItem.costs);
        // Two costs use buyButton1 and buyButton2 and hide buyButton. One cost uses buyButton, or
        // the achievement panel for ACHIEVEMENT. Any other count leaves the buttons as they were.
        if(this.targetItem.costs.Length == 2) {
            this.buyButton.gameObject.SetActive(false);

            this.ApplyPrice(this.buyButton1, this.targetItem.costs[0]);
            this.ApplyPrice(this.buyButton2, this.targetItem.costs[1]);
        } else if(this.targetItem.costs.Length == 1) {
            this.buyButton1.gameObject.SetActive(false);
            this.buyButton2.gameObject.SetActive(false);
            
            ItemCost cost = this.targetItem.costs[0];
            switch(cost.type) {
                case ItemCostType.ACHIEVEMENT:
                    this.buyButton.gameObject.SetActive(false);
                
                    this.achPanel.gameObject.SetActive(true);
                    this.achTitle.gameObject.SetActive(true);
                    this.achTitle.text = "UNLOCK ACHIEVEMENT";
                    this.achTitle.Commit();
                    
                    // For an ACHIEVEMENT cost, val is an index into the achievements list, not an
                    // amount.
                    this.achPanel.UpdateValue(PlayerProfile.GetInstance().achievementManager.achievements[cost.val].name.ToUpper());
                    break;
                case ItemCostType.COINS:
                    this.ApplyPrice(this.buyButton, cost);
                    break;
                case ItemCostType.GEMS:
                    this.ApplyPrice(this.buyButton, cost);
                    break;
                    
            }
        }

        // The panel finishes sliding in before OnOpenComplete; the item preview below runs only
        // after the window counts as open.
        yield return this.StartCoroutine(this.AnimateIn());

        this.OnOpenComplete();

        // An outfit preview gathers clothing and addon pieces from the wardrobe by id; any addon
        // attached to the HEAD decides which reaction plays.
        if(this.targetItem.GetType() == typeof(OutfitItem)) {
            bool isHeadItem = false;

            Wardrobe wardrobe = Jungle.GetInstance().wardrobe;
            List<WearableItem> outfitItems = new List<WearableItem>();
            int len = (this.targetItem as OutfitItem).clothingItems.Length;
            for(int i=0; i<len; i++) {
                outfitItems.Add(wardrobe.GetWearableItemById((this.targetItem as OutfitItem).clothingItems[i]));
            }

            len = (this.targetItem as OutfitItem).addonItems.Length;
            for(int i=0; i<len; i++) {
                // Each addonItems id must resolve to an AddonItem, because parentNode is read
                // right after the cast.
                AddonItem addon = wardrobe.GetWearableItemById((this.targetItem as OutfitItem).addonItems[i]) as AddonItem;
                outfitItems.Add(addon);
                
                if(addon.parentNode == BodyPart.HEAD) {
                    isHeadItem = true;
                }
            }

            this.loadingIcon1.SetActive(true);
            this.loadingIcon2.SetActive(true);
            
            yield return new WaitForSeconds(.1F);
            
            // The whole gathered list is applied as a preview, with the same loading icons and 0.1
            // s wait as in ConfirmPurchaseOutfit.
            Cave.GetInstance().ChangeOutfit(outfitItems, true, true);

            this.loadingIcon1.SetActive(false);
            this.loadingIcon2.SetActive(false);
            
            BMonkey curMonkey = Cave.GetInstance().GetCurrentMonkey();
            
            if(isHeadItem) {
                // Integer Random.Range excludes its upper bound, so 0 comes up one time in five
                // and plays the longer look-up-and-chuckle reaction; otherwise a short look-up
                // ends in a grin.
                int rnd1 = UnityEngine.Random.Range(0, 5);
                
                if(rnd1 == 0) {
                    curMonkey.animManager.StartIdleAnims(8, 8);
                    curMonkey.face.ChangeExpression(EyeType.LOOK_UP, MouthType.OH);
                    yield return new WaitForSeconds(1.2F);
                    curMonkey.animManager.postAnimExpression = new MonkeyFaceExpression(EyeType.DEFAULT_DIM, MouthType.SMILE);
                    curMonkey.DoChuckle();
                } else {
                    curMonkey.animManager.StartIdleAnims(3, 3);
                    curMonkey.face.ChangeExpression(EyeType.LOOK_UP, MouthType.OH);
                    yield return new WaitForSeconds(1F);
                    curMonkey.face.ChangeExpression(EyeType.DEFAULT, MouthType.GRIN);
                }
            } else {
                int rnd2 = UnityEngine.Random.Range(0, 5);
                
                if(rnd2 == 0) {
                    curMonkey.animManager.StartIdleAnims(4, 4);
                    // The LookDown clip is sped up before the LookDown coroutine plays it, and the
                    // coroutine is awaited before the chuckle.
                    curMonkey.animManager.animation["LookDown"].speed = 1.2F;
                    curMonkey.face.ChangeExpression(EyeType.LOOK_DOWN, MouthType.OH);
                    yield return this.StartCoroutine(curMonkey.LookDown());
                    curMonkey.animManager.postAnimExpression = new MonkeyFaceExpression(EyeType.DEFAULT_DIM, MouthType.SMILE);
                    curMonkey.DoChuckle();
                } else {
                    curMonkey.animManager.StartIdleAnims(3, 3);
                    curMonkey.face.ChangeExpression(EyeType.LOOK_UP, MouthType.OH);
                    yield return new WaitForSeconds(1F);
                    curMonkey.face.ChangeExpression(EyeType.DEFAULT, MouthType.LAUGH);
                }
            }
        } else if(this.targetItem.GetType() == typeof(AnimationItem)) {
            // The clip is looked up by monkey type under the name monkeyName@animName; a monkey
            // named Bo with animName Dance gives "Bo@Dance". It is then added as a victory
            // animation.
            BMonkey curMonkey = Cave.GetInstance().GetCurrentMonkey();
            
            Wardrobe wardrobe = Jungle.GetInstance().wardrobe;
            AnimationClip animClip = wardrobe.GetAnimationByName((int)curMonkey.monkeyType, curMonkey.monkeyName+"@"+(this.targetItem as AnimationItem).animName);
            curMonkey.animManager.AddVictoryAnim((int)curMonkey.monkeyType, animClip, true);
        }
    }
    
    /// <summary>
    /// Tweens the panel to its shown x over 0.4 s and yields frame by frame until no iTween remains
    /// on the panel.
    /// </summary>
    protected IEnumerator AnimateIn()
    {
        iTween.MoveTo(
            this.mainPanel,
            iTween.Hash(
                "x", this.mainPanelInX,
                "islocal", true,
                "time", .4F,
                "easetype", iTween.EaseType.easeOutQuad
            )
        );
        
        while(iTween.Count(this.mainPanel) > 0) {
            yield return null;
        }
    }
    
    protected override IEnumerator ProcessClose()
    {
        yield return this.StartCoroutine(this.AnimateOut());
    }

    protected IEnumerator AnimateOut()
    {
        // The back button is hidden first, so it cannot be pressed while the panel slides out.
        this.backButton.gameObject.SetActive(false);
        
        iTween.MoveTo(
            this.mainPanel,
            iTween.Hash(
                "x", this.mainPanelOutX,
                "islocal", true,
                "time", .4F,
                "easetype", iTween.EaseType.easeOutQuad
            )
        );
        
        while(iTween.Count(this.mainPanel) > 0) {
            yield return null;
        }
        
        // OnCloseComplete is reported only after the slide-out tween has finished.
        this.OnCloseComplete();
    }

    #endregion
}
