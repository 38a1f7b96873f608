/*
 * Runs the character customisation screen: a panel that slides in and out, arrow buttons that step
 * through each clothing slot, and two lists of item rows, one for outfits and one for animations,
 * with only one shown at a time. Button presses reach OnInputAction and menuSelector ids reach
 * OnSelectMenuItem, and both routes call the same coroutines and helpers. DrawItems builds each
 * list in its own container and records its scroll bounds. UpdateMode then picks which container,
 * bound and scroll bar state are current. Drag input only sets fields, and FixedUpdate turns them
 * into container movement with rubber-band overshoot, spring-back and fading momentum, keeping the
 * thumb in step through UpdateScrollBar.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;

public class CustomiseMenu : Window2
{
	/// <summary>
	/// Each slot has a left and right pair of buttons. Awake hides them all, and
	/// ToggleCustomiseArrows shows a pair only when its slot has more than one item.
	/// </summary>
	public InputElement headLeftButton;
	public InputElement headRightButton;
	public InputElement torsoLeftButton;
	public InputElement torsoRightButton;
	public InputElement legsLeftButton;
	public InputElement legsRightButton;
	public InputElement feetLeftButton;
	public InputElement feetRightButton;
	public InputElement extraLeftButton;
	public InputElement extraRightButton;
	
	public InputElement getGemsButton;
	public InputElement backButton;
	public InputElement downloadNowButton;
	
	public GameObject loadingIcon1;
	public GameObject loadingIcon2;
	
	public GameObject mainPanel;
	public tk2dTextMesh addonLabel;

	/// <summary>
	/// Local x of the panel when it is shown. Start reads it from the scene and puts the hidden
	/// position 37 units to the right.
	/// </summary>
	private float mainPanelInX;
	private float mainPanelOutX;
	
	public TabButton clothingTabButton;
	public TabButton animationsTabButton;
	public GameObject tabStateClothing;
	public GameObject tabStateAnimations;

	/// <summary>
	/// Holds the rows of both lists in draw order: clothing rows first, then animation rows,
	/// because Start draws them in that order. Rows of the hidden list stay in this list but are
	/// inactive in the hierarchy.
	/// </summary>
	private List<CustomisableItemDisplay> itemDispList = new List<CustomisableItemDisplay>();
	public GameObject customisableItemDisp;
	/// <summary>
	/// Local start position of each list container. Its y becomes minScrollY, the top scroll bound.
	/// </summary>
	private Vector3 itemContainerInitPos = new Vector3(-13.7f, 4.94f, -0.5f);
	
	public GameObject scrollBG;
	public Transform worldScrollMin; // Max and min world space positions of the scroll bar
	public Transform worldScrollMax;
	public InputElement scrollThumb;

	/// <summary>
	/// Top scroll bound as a container local y. The 32 here is replaced by the container's start y
	/// whenever DrawItems or UpdateMode places a container.
	/// </summary>
	private float minScrollY = 32f;
	
	private CustomisationMode mode;
	
	private GameObject curItemContainer;
	
	private GameObject itemContainer1;
	private GameObject itemContainer2;
	
	/// <summary>
	/// Bottom scroll bound of the shown list, copied from maxScrollY1 or maxScrollY2 by UpdateMode.
	/// A larger container y shows rows further down.
	/// </summary>
	private float curMaxScrollY;
	private float maxScrollY1;
	private float maxScrollY2;
	
	/// <summary>
	/// isCheckForDrag is set on a press and stays set until the pointer moves more than one world
	/// unit. hasMoved records that move, so OnItemUp can tell a tap from a drag.
	/// </summary>
	private bool isCheckForDrag = false;
	public bool isDragging = false;
	public bool hasMoved = false;
	
	private Vector2 startDragPos;
	private Vector3 startObjPos;
	private Vector2 targetDragPos;
	
	private bool isClothingScrollOn;
	private bool isAnimationsScrollOn;
	private bool isDraggingThumb;
	
	/// <summary>
	/// Local y range of the scroll thumb, set in Start: 6.29 at the top and 22 units lower at the
	/// bottom.
	/// </summary>
	private float scrollThumbMinY;
	private float scrollThumbMaxY;
	
	/// <summary>
	/// Thumb position as a fraction, 0 at worldScrollMin and 1 at worldScrollMax. OnScrollThumbMove
	/// writes it and FixedUpdate reads it.
	/// </summary>
	private float thumbScrollPer;
	
	private float targetObjPosY;
	private float scrollDiffY;
	
	private float startDragOffsetY;
	
	/// <summary>
	/// Per-step change of the target y while dragging, stored with its sign reversed. afterVel
	/// keeps FixedUpdate applying it as momentum after release.
	/// </summary>
	private float curVelY;
	private bool afterVel;
	
	public ScaleInterface scaleInterface;
	
	public GameObject listLoadingIcon;
	
	public CustomiseMenuSelector menuSelector;
	
	/// <summary>
	/// All arrows and the addon label start hidden. AnimateIn shows the arrows that apply once the
	/// panel has arrived.
	/// </summary>
	protected override void Awake()
	{
		headLeftButton.gameObject.SetActive(false);
		headRightButton.gameObject.SetActive(false);
		torsoLeftButton.gameObject.SetActive(false);
		torsoRightButton.gameObject.SetActive(false);
		legsLeftButton.gameObject.SetActive(false);
		legsRightButton.gameObject.SetActive(false);
		feetLeftButton.gameObject.SetActive(false);
		feetRightButton.gameObject.SetActive(false);
		extraLeftButton.gameObject.SetActive(false);
		extraRightButton.gameObject.SetActive(false);
		
		addonLabel.gameObject.SetActive(false);
		
		base.Awake();
	}
	
	protected override void Start()
	{
		// The panel's scene position is the shown one, so it must be read before the panel is
		// moved to the hidden position.
		mainPanelInX = mainPanel.transform.localPosition.x;
		mainPanelOutX = mainPanelInX + 37;
		
		mainPanel.transform.localPosition = new Vector3(mainPanelOutX, mainPanel.transform.localPosition.y, mainPanel.transform.localPosition.z);
		
		downloadNowButton.gameObject.SetActive(false);
		
		loadingIcon1.SetActive(false);
		loadingIcon2.SetActive(false);
		
		scrollBG.SetActive(false);
		scrollThumb.gameObject.SetActive(false);
		
		scrollThumbMinY = 6.29f;
		scrollThumbMaxY = scrollThumbMinY - 22f;

		// Both lists are built here at the start, and each container is left inactive until
		// UpdateMode shows one.
		DrawItems(CustomisationMode.CLOTHING);
		DrawItems(CustomisationMode.ANIMATIONS);

		clothingTabButton.OnSelected();
		animationsTabButton.OnDeselected();
		tabStateClothing.SetActive(true);
		tabStateAnimations.SetActive(false);
		
		base.Start();
	}

	/// <summary>
	/// Every handler added here is removed in Disable, so enabling the window again gives one
	/// subscription, not two. The mode is reset to clothing each time.
	/// </summary>
	protected override void Enable()
	{
		// Init Input
		headLeftButton.inputAction += OnInputAction;
		headRightButton.inputAction += OnInputAction;
		torsoLeftButton.inputAction += OnInputAction;
		torsoRightButton.inputAction += OnInputAction;
		legsLeftButton.inputAction += OnInputAction;
		legsRightButton.inputAction += OnInputAction;
		feetLeftButton.inputAction += OnInputAction;
		feetRightButton.inputAction += OnInputAction;
		extraLeftButton.inputAction += OnInputAction;
		extraRightButton.inputAction += OnInputAction;

		getGemsButton.inputAction += OnInputAction;
		backButton.inputAction += OnInputAction;
		downloadNowButton.inputAction += OnInputAction;
		clothingTabButton.inputElement.inputAction += OnInputAction;
		animationsTabButton.inputElement.inputAction += OnInputAction;

		scrollThumb.inputAction += OnInputAction;
		
		listLoadingIcon.SetActive(false);
		
		UpdateMode(CustomisationMode.CLOTHING);
		
		menuSelector.onSelectMenuItem += this.OnSelectMenuItem;
	}

	protected override void Disable()
	{
		// Remove Input
		headLeftButton.inputAction -= OnInputAction;
		headRightButton.inputAction -= OnInputAction;
		torsoLeftButton.inputAction -= OnInputAction;
		torsoRightButton.inputAction -= OnInputAction;
		legsLeftButton.inputAction -= OnInputAction;
		legsRightButton.inputAction -= OnInputAction;
		feetLeftButton.inputAction -= OnInputAction;
		feetRightButton.inputAction -= OnInputAction;
		extraLeftButton.inputAction -= OnInputAction;
		extraRightButton.inputAction -= OnInputAction;

		getGemsButton.inputAction -= OnInputAction;
		backButton.inputAction -= OnInputAction;
		downloadNowButton.inputAction -= OnInputAction;
		
		clothingTabButton.inputElement.inputAction -= OnInputAction;
		animationsTabButton.inputElement.inputAction -= OnInputAction;
		
		int i;
		// Every row of both lists also gets OnDisable.
		for(i = 0; i < itemDispList.Count; i++)
		{
			itemDispList[i].OnDisable();
		}
		
		scrollThumb.inputAction -= OnInputAction;
		
		menuSelector.onSelectMenuItem -= this.OnSelectMenuItem;
	}
	
	/// <summary>
	/// Keyboard or pad route: menuSelector passes a point id, which maps to the same actions the
	/// buttons trigger. Ids not listed do nothing.
	/// </summary>
	private void OnSelectMenuItem(string itemId) {
		switch(itemId) {
		case "HeadLeft":
			StartCoroutine(ChangeClothing(headLeftButton));
			break;
		case "HeadRight":
			StartCoroutine(ChangeClothing(headRightButton));
			break;
		case "TorsoLeft":
			StartCoroutine(ChangeClothing(torsoLeftButton));
			break;
		case "TorsoRight":
			StartCoroutine(ChangeClothing(torsoRightButton));
			break;
		case "LegsLeft":
			StartCoroutine(ChangeClothing(legsLeftButton));
			break;
		case "LegsRight":
			StartCoroutine(ChangeClothing(legsRightButton));
			break;
		case "FeetLeft":
			StartCoroutine(ChangeClothing(feetLeftButton));
			break;
		case "FeetRight":
			StartCoroutine(ChangeClothing(feetRightButton));
			break;
		case "ExtraLeft":
			StartCoroutine(ChangeClothing(extraLeftButton));
			break;
		case "ExtraRight":
			StartCoroutine(ChangeClothing(extraRightButton));
			break;
		case "GetGems":
			SelectGetGems();
			break;
		case "Clothing":
			StartCoroutine(SelectClothing());
			break;
		case "Dances":
			StartCoroutine(SelectDances());
        	// The selector moves to the list at once here, and SelectDances moves it again after
        	// its 0.2 s wait.
        	menuSelector.ChangePoint("ItemList");
			break;
		case "DownloadNow":
			SelectDownloadNow();
			break;
		case "ItemList":
			// Get highlighted item
			int i, l = itemDispList.Count;
			// Only the first highlighted row is selected. If no row is highlighted, nothing
			// happens.
			for(i = 0; i < l; i++)
			{
				CustomisableItemDisplay itemDisp = itemDispList[i];
				if(itemDisp.isHighlighted)
				{
					itemDisp.Select();
					break;
				}
			}
			break;
		case "Back":
			GoBack();
			break;
		}
	}
	
	/// <summary>
	/// Passed to UpdateMenu as finishedFunc. It rebuilds both lists and shows the clothing list
	/// again.
	/// </summary>
	private void OnUpdateComplete()
	{
		// Hidden first, so DrawItems shows it again only if a list comes back empty.
		downloadNowButton.gameObject.SetActive(false);
		
		// The lists drawn before go, so only the redrawn rows are shown and listed.
		if(itemContainer1 != null)
		{
			Destroy(itemContainer1);
		}
		if(itemContainer2 != null)
		{
			Destroy(itemContainer2);
		}
		itemDispList.Clear();
		
		DrawItems(CustomisationMode.CLOTHING);
		DrawItems(CustomisationMode.ANIMATIONS);
		
		UpdateMode(CustomisationMode.CLOTHING);
	}
	
	void Update()
	{
		// Escape works like the back button.
		if(Input.GetKeyDown(KeyCode.Escape))
		{
			GoBack();
		}
	}
	
	private void GoBack()
	{
		// Sync Monkey
		PlayerProfile.GetInstance().Sync();
		
		// Close
		WindowManager2.GetInstance().OpenPrevious();
	}
	
	/// <summary>
	/// Switches the mode at once. After 0.2 s it moves the selector to the list and highlights the
	/// first active row from the top.
	/// </summary>
	private IEnumerator SelectClothing()
	{
		UpdateMode(CustomisationMode.CLOTHING);
		
		yield return new WaitForSeconds(0.2f);
			
        menuSelector.ChangePoint("ItemList");
        Highlight(DirectionChange.DOWN);
	}
	
	private IEnumerator SelectDances()
	{
		UpdateMode(CustomisationMode.ANIMATIONS);
		
		yield return new WaitForSeconds(0.2f);
			
        menuSelector.ChangePoint("ItemList");
        Highlight(DirectionChange.DOWN);
	}
	
	private void SelectGetGems()
	{
		WindowManager2.GetInstance().GoToGemsMenu();
	}
	
	private void SelectDownloadNow()
	{
   		// When no network is reachable, an alert opens instead of the update overlay. The overlay
   		// is given OnUpdateComplete as finishedFunc.
   		if(Application.internetReachability != NetworkReachability.NotReachable)
		{
			WindowManager2.GetInstance("Alerts").OpenWindowOverlay("UpdateMenu",new UpdateMenuParams {
					finishedFunc = OnUpdateComplete
				});
		}
		else
		{
			WindowManager2.GetInstance("Alerts").OpenWindow("AlertMenu",new AlertMenuParams {
					text = "Couldn't find any interwebs!"
				});
		}
	}
	
	/// <summary>
	/// UP triggers the action for every button. Only the scroll thumb also uses DOWN and MOVE, to
	/// run a drag: DOWN starts it, MOVE tracks it, UP ends it.
	/// </summary>
	private void OnInputAction(InputElement target, InputElement.InputAction action, IInput input)
    {
		if( action == InputElement.InputAction.UP)
	    {
			if(target == headLeftButton)
			{
				StartCoroutine(ChangeClothing(headLeftButton));
			}
			else if(target == headRightButton)
			{
				StartCoroutine(ChangeClothing(headRightButton));
			}
			else if(target == torsoLeftButton)
			{
				StartCoroutine(ChangeClothing(torsoLeftButton));
			}
			else if(target == torsoRightButton)
			{
				StartCoroutine(ChangeClothing(torsoRightButton));
			}
			else if(target == legsLeftButton)
			{
				StartCoroutine(ChangeClothing(legsLeftButton));
			}
			else if(target == legsRightButton)
			{
				StartCoroutine(ChangeClothing(legsRightButton));
			}
			else if(target == feetLeftButton)
			{
				StartCoroutine(ChangeClothing(feetLeftButton));
			}
			else if(target == feetRightButton)
			{
				StartCoroutine(ChangeClothing(feetRightButton));
			}
			else if(target == extraLeftButton)
			{
				StartCoroutine(ChangeClothing(extraLeftButton));
			}
			else if(target == extraRightButton)
			{
				StartCoroutine(ChangeClothing(extraRightButton));
			}
			else if(target == clothingTabButton.inputElement)
			{
				StartCoroutine(SelectClothing());
			}
			else if(target == animationsTabButton.inputElement)
			{
				StartCoroutine(SelectDances());
			}
			else if(target == getGemsButton)	
			{
				SelectGetGems();
			}
			else if(target == backButton)
			{
				GoBack();
			}
			else if(target == downloadNowButton)
			{
				SelectDownloadNow();
			}
			else if(target == scrollThumb)
			{
				// Clearing isDraggingThumb before OnItemUp lets UpdateScrollBar move the thumb
				// again.
				isDraggingThumb = false;
				OnItemUp(action, input);
			}
		}
		else if(action == InputElement.InputAction.DOWN)
		{
			if(target == scrollThumb)
			{
				isDraggingThumb = true;
				OnItemDown(action, input);
			}
		}
		else if(action == InputElement.InputAction.MOVE)
		{
			if(target == scrollThumb)
			{
				OnScrollThumbMove(action, input);
			}
		}
	}
	
	/// <summary>
	/// Ends a press. It stops the drag check and drag updates, and returns whether the pointer
	/// moved past the one-unit threshold since OnItemDown.
	/// </summary>
	public bool OnItemUp(InputElement.InputAction action, IInput input)
	{
		isCheckForDrag = false;
		isDragging = false;
		return hasMoved;
	}

	/// <summary>
	/// Records the press point in world space and the container's current y, and FixedUpdate adds
	/// the later scrollDiffY to that y. It needs curItemContainer, which UpdateMode sets.
	/// </summary>
	public void OnItemDown(InputElement.InputAction action, IInput input)
	{
		isCheckForDrag = true;
		hasMoved = false;
		
		Vector2 inputPos = input.GetPosition();
		
		startDragPos = (Vector2)scaleInterface.cam.ScreenToWorldPoint(new Vector3(inputPos.x, inputPos.y, 0));
		startDragOffsetY = curItemContainer.transform.localPosition.y;
		scrollDiffY = 0;
	}
	
	/// <summary>
	/// While isCheckForDrag holds, any move marks dragging. A move of more than one world unit from
	/// the start sets hasMoved and ends the check. Example: a start y of 2.0 and a current y of 3.5
	/// give a difference of 1.5, which sets hasMoved.
	/// </summary>
	public void OnItemMove(InputElement.InputAction action, IInput input)
	{
		Vector2 inputPos = input.GetPosition();
		Vector3 flippedPos = scaleInterface.cam.ScreenToWorldPoint(new Vector3(inputPos.x, inputPos.y, 0));
		
		if(isCheckForDrag)
		{
			scrollDiffY = flippedPos.y - startDragPos.y;
			if(scrollDiffY > 1 || scrollDiffY < -1)
			{
				hasMoved = true;
				
				isCheckForDrag = false;
			}
			
			isDragging = true;
		}

		// Updated on every move, even after the check ends, so the drag keeps following the
		// pointer.
		scrollDiffY = flippedPos.y - startDragPos.y;
	}
	
	/// <summary>
	/// Moves the thumb's world y to the pointer, clamped between the two scroll markers, and stores
	/// its fraction for FixedUpdate. The clamp takes worldScrollMax as the lower limit, so max sits
	/// below min in world y.
	/// </summary>
	public void OnScrollThumbMove(InputElement.InputAction action, IInput input)
	{
		isDragging = true;
			
		Vector2 inputPos = input.GetPosition();
		
		float diffY = input.GetPosition().y - startDragPos.y;

		targetDragPos = input.GetPosition();
		targetDragPos.y = startDragPos.y - diffY;
		
		Vector3 targetPos = scrollThumb.gameObject.transform.position;
		targetPos.y = scaleInterface.cam.ScreenToWorldPoint(new Vector3(inputPos.x, inputPos.y, 0)).y;
		targetPos.y = Mathf.Clamp(targetPos.y, worldScrollMax.position.y, worldScrollMin.position.y);

		// Example: min at y 5, max at y -15 and the thumb at -5 give (-5 - 5) / (-15 - 5) = 0.5.
		thumbScrollPer = (targetPos.y - worldScrollMin.position.y) / (worldScrollMax.position.y - worldScrollMin.position.y);
		
		scrollThumb.gameObject.transform.position = targetPos;
	}
	
	/// <summary>
	/// Physics-rate step that handles all container movement. Dragging the thumb maps its fraction
	/// to a position, and dragging the list follows the pointer. With no drag, the list springs
	/// back inside its bounds or coasts on momentum.
	/// </summary>
	private void FixedUpdate()
	{
		if(isDragging)
		{
			if(isDraggingThumb)
			{
				UpdateScrollPos(thumbScrollPer);
			}
			else
			{
				float lastTargetPosY = targetObjPosY;
				targetObjPosY = startDragOffsetY + scrollDiffY;
				
				// The sign is reversed: a drag that raises the target y by 0.5 gives curVelY -0.5,
				// which the coast step below subtracts to keep the list moving upward.
				curVelY = lastTargetPosY - targetObjPosY;
				afterVel = true;
				
				// Uses factor 1 with no hard stop, so past either bound the list only overshoots
				// by the square root of the excess.
				UpdateScrollPos(targetObjPosY, 1, false);
			}
		}
		else
		{
			if(curItemContainer != null)
			{
				// Past a bound, the list eases back by one seventh of the remaining gap each step.
				// For example, 7 units beyond moves back 1 unit, then 6/7 of a unit, and so on.
				if(curItemContainer.transform.localPosition.y < minScrollY)
				{
					UpdatePostScroll(minScrollY, 7);
				}
				else if(curItemContainer.transform.localPosition.y > curMaxScrollY)
				{
					UpdatePostScroll(curMaxScrollY, 7);
				}
				else
				{
					if(afterVel)
					{
						// Momentum shrinks by a fifth each step and stops once it is below 0.03. A
						// start of 1.0 gives 16 moves, since 0.8^16 is about 0.028.
						targetObjPosY = curItemContainer.transform.localPosition.y - curVelY;
						UpdateScrollPos(targetObjPosY, 1, false);
						
						curVelY *= 0.8f;
						
						if(curVelY < 0.03 && curVelY > -0.03)
						{
							curVelY = 0;
							afterVel = false;
						}
					}
				}
			}
		}
		
	}
	
	/// <summary>
	/// Maps a fraction to a y: 0 gives minScrollY and 1 gives curMaxScrollY. Example with bounds
	/// 4.94 and 18.44: 0.5 gives 11.69.
	/// </summary>
	private void UpdateScrollPos(float per)
	{
		Vector3 pos = curItemContainer.transform.localPosition;
		pos.y = minScrollY + (curMaxScrollY-minScrollY)*per;
		curItemContainer.transform.localPosition = pos;
		
		UpdateScrollBar(pos);
	}
	
	/// <summary>
	/// Moves toward targetPosY by a 1/factor share. Inside the bounds the target is used directly.
	/// Past a bound, the list stops at the bound when the thumb is dragged or isStopAtBounds is
	/// set; otherwise it overshoots by the square root of the excess, so 4 units past the top
	/// leaves it 2 units past.
	/// </summary>
	private void UpdateScrollPos(float targetPosY, float factor, bool isStopAtBounds)
	{
		Vector3 pos = curItemContainer.transform.localPosition;
		
		float diffY = (targetPosY-pos.y)/factor;
		float nextY = pos.y + diffY;
		
		if(nextY < minScrollY)
		{
			if(isDraggingThumb || isStopAtBounds)
			{
				pos.y = minScrollY;
			}
			else
			{
				float diff = minScrollY - nextY;
				float rootDiff = Mathf.Sqrt(diff);
				
				pos.y = minScrollY - rootDiff;
			}
		}
		else if(nextY > curMaxScrollY)
		{
			if(isDraggingThumb || isStopAtBounds)
			{
				pos.y = curMaxScrollY;
			}
			else
			{
				float diff = nextY - curMaxScrollY;
				float rootDiff = Mathf.Sqrt(diff);
				
				pos.y = curMaxScrollY + rootDiff;
			}
		}
		else
		{
			pos.y = targetPosY;
		}
		
		curItemContainer.transform.localPosition = pos;
		UpdateScrollBar(pos);
	}
	
	/// <summary>
	/// Moves a 1/factor share of the way to targetPosY with no bound checks. Unlike
	/// UpdateScrollPos, it leaves the thumb where it is.
	/// </summary>
	private void UpdatePostScroll(float targetPosY, float factor)
	{
		Vector3 pos = curItemContainer.transform.localPosition;
		
		float diffY = (targetPosY-pos.y)/factor;
		
		pos.y = pos.y + diffY;
			
		curItemContainer.transform.localPosition = pos;
	}
	
	/// <summary>
	/// Shifts the list by a wheel change and clamps it hard at both bounds, so a wheel never
	/// overshoots.
	/// </summary>
	private void UpdateScrollWheel(float change)
	{
		Vector3 pos = curItemContainer.transform.localPosition;
		pos.y -= change;
		
		if(pos.y < minScrollY)
		{
			pos.y = minScrollY;
		}
		else if(pos.y > curMaxScrollY)
		{
			pos.y = curMaxScrollY;
		}
		
		curItemContainer.transform.localPosition = pos;
		UpdateScrollBar(pos);
	}
	
	/// <summary>
	/// Skipped while the thumb is being dragged, because then the thumb sets the list position, not
	/// the other way round. Example: halfway through the range puts the thumb at 6.29 + (-22) * 0.5
	/// = -4.71.
	/// </summary>
	private void UpdateScrollBar(Vector3 pos)
	{
            if(!isDraggingThumb)
			{
                if(scrollThumb.gameObject.activeInHierarchy) {
                    float per = (pos.y - minScrollY) / (curMaxScrollY - minScrollY);
                    per = Mathf.Clamp(per, 0, 1);

                    Vector3 thumbPos = scrollThumb.gameObject.transform.localPosition;
                    thumbPos.y = scrollThumbMinY + (scrollThumbMaxY - scrollThumbMinY) * per;
                    scrollThumb.gameObject.transform.localPosition = thumbPos;
                }
			}
	}

	/// <summary>
	/// Highlights the first active row, scanning from the end for UP and from the start otherwise,
	/// then scrolls it into view. Rows of the hidden list are inactive, so only the shown list is
	/// reached. If no row is active, nothing is highlighted.
	/// </summary>
	public void Highlight(DirectionChange directionChange)
	{
        int len = itemDispList.Count;

        Debug.Log("directionChange:" + directionChange);

        int start = (directionChange == DirectionChange.UP) ? (len - 1) : 0;
		int end = (directionChange == DirectionChange.UP) ? 0 : (len - 1);
        int direction = (directionChange == DirectionChange.UP) ? -1 : 1;

        if(len > 0) {
            int i;
            // The loop stops at end + direction, so end itself is checked. For 5 rows going UP, i
            // runs from 4 down to 0.
            for(i = start; i != end + direction; i+= direction)
	        {
	            CustomisableItemDisplay itemDisp = itemDispList[i];

                if(itemDisp.gameObject.activeInHierarchy) {
                    itemDisp.Highlight();

                    CheckScrollPos(itemDisp);

                    break;
                }

	        }
        }
	}
	
	/// <summary>
	/// Moves the highlight from the current row to the row one step away in the given direction. It
	/// returns false when there is no neighbour or the neighbour is inactive, as at the seam
	/// between clothing rows and animation rows. In that case the current row has already been
	/// unhighlighted.
	/// </summary>
	public bool NavigateItems(int direction)
	{
        int len = itemDispList.Count;
        int i;

        for(i=0; i<len; i++)
        {
            CustomisableItemDisplay itemDisp = itemDispList[i];
            if(itemDisp.isHighlighted && itemDisp.gameObject.activeInHierarchy) {
                itemDisp.Unhighlight();

                int next = i + direction;

                if(next >= 0 && next < len) {

                    // Find the next item
                    if(itemDispList[next].gameObject.activeInHierarchy) {
                        itemDispList[next].Highlight();

                        CheckScrollPos(itemDispList[next]);

                        return true;


                    } else {
                        return false;
                    }

                }else {

                    return false;
                }
            }
        }

        return false;
	}

	/// <summary>
	/// Keeps the row's y (its local y plus the container's) between -13 and 5 by shifting the
	/// container by the overshoot. Example: a row at -23.4 in a container at 4.94 sits at -18.46,
	/// which is 5.46 too low, so the container moves to 10.4.
	/// </summary>
	private void CheckScrollPos(CustomisableItemDisplay itemDisp)
	{
		if(itemDisp.gameObject.transform.localPosition.y + curItemContainer.transform.localPosition.y < -13f) { // Scroll top
			float diffY = itemDisp.gameObject.transform.localPosition.y + curItemContainer.transform.localPosition.y + 13f;
			
			UpdateScrollPos(curItemContainer.transform.localPosition.y - diffY, 1, false);
		} else if(itemDisp.gameObject.transform.localPosition.y + curItemContainer.transform.localPosition.y > 5f) { // Scroll down
			float diffY = itemDisp.gameObject.transform.localPosition.y + curItemContainer.transform.localPosition.y - 5f;
			
			UpdateScrollPos(curItemContainer.transform.localPosition.y - diffY, 1, false);
		}
	}

	/// <summary>
	/// Shows, in upper case, the name of the current addon in clothing mode or of the stored
	/// celebration animation in animation mode. An id of zero or less, or an id with no matching
	/// item, leaves the label empty. Commit is called after the text is set.
	/// </summary>
	private void UpdateAddonLabel()
	{
		addonLabel.gameObject.SetActive(true);
		
		switch(mode)
		{
		case CustomisationMode.CLOTHING:
			AddonItem currentAddon = BMGameSettings.GetInstance().GetCurrentMonkey().outfit.GetAddon();
		
			if(currentAddon != null)
			{
				addonLabel.text = currentAddon.name.ToUpper();
			}
			else
			{
				addonLabel.text = string.Empty;
			}
			break;
		case CustomisationMode.ANIMATIONS:
			int addonId = BMGameSettings.GetInstance().GetCurrentMonkey().celebration;
			
			if(addonId > 0)
			{
				AnimationItem addon = Jungle.GetInstance().wardrobe.GetAnimationItemById(addonId);
				
				if(addon != null)
				{
					addonLabel.text = addon.name.ToUpper();
				}
				else
				{
					addonLabel.text = string.Empty;
				}
			}
			else
			{
				addonLabel.text = string.Empty;
			}
			break;
		}

		addonLabel.Commit();
	}
	
	private void ShowCustomiseArrows()
	{
		ToggleCustomiseArrows(true, true);
	}
	
	private void HideCustomiseArrows(bool isAll)
	{
		ToggleCustomiseArrows(false, isAll);
	}
	
	/// <summary>
	/// Each pair is shown only if vis is true and its slot in Cave has more than one item. With
	/// isAll false, the extra pair and the addon label keep their current state.
	/// </summary>
	private void ToggleCustomiseArrows(bool vis, bool isAll)
	{
		Cave cave = Cave.GetInstance();
		bool isShow;
		
		isShow = vis;
		if(cave.headItems.Count <= 1)
			isShow = false;
		
		headLeftButton.gameObject.SetActive(isShow);
		headRightButton.gameObject.SetActive(isShow);
		
		isShow = vis;
		if(cave.torsoItems.Count <= 1)
			isShow = false;
		
		torsoLeftButton.gameObject.SetActive(isShow);
		torsoRightButton.gameObject.SetActive(isShow);
		
		isShow = vis;
		if(cave.legsItems.Count <= 1)
			isShow = false;
		
		legsLeftButton.gameObject.SetActive(isShow);
		legsRightButton.gameObject.SetActive(isShow);	
		
		isShow = vis;
		if(cave.feetItems.Count <= 1)
			isShow = false;
		
		feetLeftButton.gameObject.SetActive(isShow);
		feetRightButton.gameObject.SetActive(isShow);	
		
		if(isAll)
		{
			isShow = vis;
			if(cave.addonItems.Count <= 1)
				isShow = false;
			
			extraLeftButton.gameObject.SetActive(isShow);
			extraRightButton.gameObject.SetActive(isShow);

			addonLabel.gameObject.SetActive(isShow);
		}
	}
	
	/// <summary>
	/// The loading icons are shown, and the outfit change runs after a 0.1 s wait. The addon label
	/// is then read again.
	/// </summary>
	public IEnumerator ChangeOutfit(OutfitItem outfit)
	{
		loadingIcon1.SetActive(true);
		loadingIcon2.SetActive(true);
		
		yield return new WaitForSeconds(0.1f);
		
		Cave.GetInstance().ChangeOutfit(outfit, false, true);
		
		loadingIcon1.SetActive(false);
		loadingIcon2.SetActive(false);
		
		UpdateAddonLabel();
	}
	
	/// <summary>
	/// Left buttons pass -1 and right buttons pass +1 to the matching Cave step method. The extra
	/// pair changes the addon only in clothing mode but refreshes the label in either mode.
	/// </summary>
	private IEnumerator ChangeClothing(InputElement target)
	{
		loadingIcon1.SetActive(true);
		loadingIcon2.SetActive(true);	

		yield return new WaitForSeconds(0.1f);
		
		if(target == headLeftButton)
		{
			Cave.GetInstance().ChangeHead(-1);
		}
		else if(target == headRightButton)
		{
			Cave.GetInstance().ChangeHead(1);
		}
		else if(target == torsoLeftButton)
		{
			Cave.GetInstance().ChangeTorso(-1);
		}
		else if(target == torsoRightButton)
		{
			Cave.GetInstance().ChangeTorso(1);
		}
		else if(target == legsLeftButton)
		{
			Cave.GetInstance().ChangeLegs(-1);
		}
		else if(target == legsRightButton)
		{
			Cave.GetInstance().ChangeLegs(1);
		}
		else if(target == feetLeftButton)
		{
			Cave.GetInstance().ChangeFeet(-1);
		}
		else if(target == feetRightButton)
		{
			Cave.GetInstance().ChangeFeet(1);
		}
		else if(target == extraLeftButton)
		{
			if(mode == CustomisationMode.CLOTHING)
			{
				Cave.GetInstance().ChangeAddon(-1);
			}
			
			UpdateAddonLabel();
		}
		else if(target == extraRightButton)
		{
			if(mode == CustomisationMode.CLOTHING)
			{
				Cave.GetInstance().ChangeAddon(1);
			}
			
			UpdateAddonLabel();
		}


		loadingIcon1.SetActive(false);
		loadingIcon2.SetActive(false);
	}

	/// <summary>
	/// Makes one list current. It sets curItemContainer and curMaxScrollY, swaps the tab visuals
	/// and container visibility, refreshes every row, and shows the scroll bar only if that list
	/// scrolls. Clothing mode shows the arrows and animation mode hides them all. Nothing happens
	/// when no rows are drawn.
	/// </summary>
	private void UpdateMode(CustomisationMode newMode)
	{
		mode = newMode;

		int len = itemDispList.Count;
		if(len > 0)
		{
			switch(mode) {
                case CustomisationMode.CLOTHING:
                    curItemContainer = itemContainer1;
                    curMaxScrollY = maxScrollY1;

                    clothingTabButton.OnSelected();
                    animationsTabButton.OnDeselected();
                    tabStateClothing.SetActive(true);
                    tabStateAnimations.SetActive(false);

                    itemContainer1.SetActive(true);
                    if(itemContainer2 != null)
                    {
                        itemContainer2.SetActive(false);
                    }

                    int i;
                    for(i=0; i<len; i++)
                    {
                        itemDispList[i].Refresh();
                    }

                    scrollBG.SetActive(isClothingScrollOn);
                    scrollThumb.gameObject.SetActive(isClothingScrollOn);

                    ShowCustomiseArrows();
                    break;
                case CustomisationMode.ANIMATIONS:
                    curItemContainer = itemContainer2;
                    curMaxScrollY = maxScrollY2;

                    clothingTabButton.OnDeselected();
                    animationsTabButton.OnSelected();
                    tabStateClothing.SetActive(false);
                    tabStateAnimations.SetActive(true);

                    itemContainer1.SetActive(false);
                    if(itemContainer2 != null)
                    {
                        itemContainer2.SetActive(true);
                    }

                    for(i=0; i<len; i++)
                    {
                        itemDispList[i].Refresh();
                    }

                    scrollBG.SetActive(isAnimationsScrollOn);
                    scrollThumb.gameObject.SetActive(isAnimationsScrollOn);

                    HideCustomiseArrows(true);
                    break;
			}

			UpdateAddonLabel();
			
			if(curItemContainer != null)
			{
				// The new list always starts scrolled to the top, and minScrollY is taken again
				// from that position.
				curItemContainer.transform.localPosition = itemContainerInitPos;
				minScrollY = curItemContainer.transform.localPosition.y;
			}
		}
	}
	
	/// <summary>
	/// Builds one list's rows under a new container in mainPanel: one row per item for the current
	/// character type, placed 7.8 units apart going down. It stores the container and its bottom
	/// scroll bound for UpdateMode and leaves the container inactive. An empty list adds no
	/// container and shows the download button instead.
	/// </summary>
	private void DrawItems(CustomisationMode drawMode)
	{
		List<CustomisableItem> outfits = new List<CustomisableItem>();
		
		// The character type comes from the shared settings entry indexed by the current monkey's
		// id.
		MonkeyType type = (MonkeyType)Jungle.GetInstance().allMonkeySettings[BMGameSettings.GetInstance().GetCurrentMonkey().id].characterId;

		switch(drawMode) {
            case CustomisationMode.CLOTHING:
                outfits = Jungle.GetInstance().wardrobe.GetOutfits(type);
                break;
            case CustomisationMode.ANIMATIONS:
                outfits = Jungle.GetInstance().wardrobe.GetAnimations(type);
                break;
		}

		int i, l=outfits.Count;

			float paddingY = 7.8f;

			if(l > 0)
			{
				GameObject itemContainer = new GameObject("CustomisableItems_" + drawMode);
				itemContainer.transform.parent = mainPanel.transform;
				itemContainer.transform.localPosition = itemContainerInitPos;
				minScrollY = itemContainer.transform.localPosition.y;
				
				switch(drawMode)
				{
				case CustomisationMode.CLOTHING:

					itemContainer1 = itemContainer;

					break;
				case CustomisationMode.ANIMATIONS:

					itemContainer2 = itemContainer;
					
					break;
				}

				float posY = 0;
				
				float initSpacingY = 0;
				
				float maxScrollY = 0;
				bool isScrollable = false;
				// Lists with more than three rows scroll. Example: 5 rows give 7.8 * 5 - 25.5 =
				// 13.5 units of travel, so from a top of 4.94 the bottom bound is 18.44.
				if(l > 3)
				{
					maxScrollY = paddingY * l - 25.5f;
					isScrollable = true;
				}
				
				// Lists that do not scroll shift their rows 0.6 to the right, since this value is
				// used as the row's x.
				if(!isScrollable)
				{
					initSpacingY = 0.6f;
				}
				
				for(i=0; i<l; i++)
				{
					GameObject itemObj = GameObject.Instantiate(customisableItemDisp) as GameObject;

					itemObj.transform.parent = itemContainer.transform;
					itemObj.transform.localPosition = new Vector3(initSpacingY, posY, 0);
					
					CustomisableItemDisplay itemDisp = itemObj.GetComponent<CustomisableItemDisplay>();
														
					itemDispList.Add(itemDisp);
					
					// The last argument is true only for the final row.
					itemDisp.InitDisplay(this, outfits[i], (i == l - 1));
					
					posY -= paddingY;
				}

				switch(drawMode)
				{
				case CustomisationMode.CLOTHING:
					maxScrollY1 = minScrollY + maxScrollY;
					isClothingScrollOn = isScrollable;
				
					break;
				case CustomisationMode.ANIMATIONS:
					itemContainer2 = itemContainer;
					
					maxScrollY2 = minScrollY + maxScrollY;
					isAnimationsScrollOn = isScrollable;
				
					break;
				}
				
				itemContainer.SetActive(false);
			}
			else
			{
				// Show Download Now Icon
				downloadNowButton.gameObject.SetActive(true);
			}
	}
	
	/// <summary>
	/// Stores the animation id as the monkey's celebration and refreshes the label. It then loads
	/// the clip named monkeyName@animName for the monkey's type and hands it to the animation
	/// manager as its victory animation.
	/// </summary>
	public void UpdateAnimationItem(AnimationItem item)
	{
		BMGameSettings.GetInstance().GetCurrentMonkey().UpdateCelebration(item.id);
		
		UpdateAddonLabel();
		
		BMonkey monkey = Cave.GetInstance().GetCurrentMonkey();
		AnimationClip newVictoryAnim = Jungle.GetInstance().wardrobe.GetAnimationByName((int)monkey.monkeyType, monkey.monkeyName+"@"+item.animName);
		monkey.animManager.AddVictoryAnim((int)monkey.monkeyType, newVictoryAnim, true);
	}
	
	protected override IEnumerator ProcessOpen(Window2Params parameters)
	{
        CustomiseMenuParams param = parameters as CustomiseMenuParams;

        // With isRefresh set, the outfit is reset while the loading icons show, before the panel
        // slides in. The window finishes opening only when AnimateIn ends.
        if(param.isRefresh) {
            loadingIcon1.SetActive(true);
            loadingIcon2.SetActive(true);

            yield return new WaitForSeconds(0.1f);

            // Change to Last Access Outfit
            Cave.GetInstance().ResetToNormalOutfit();

            loadingIcon1.SetActive(false);
            loadingIcon2.SetActive(false);
        }

		yield return StartCoroutine(AnimateIn());
	}
	
	/// <summary>
	/// Tweens the panel to its shown x over 0.4 s and waits each frame until no tween remains on
	/// it. Only then are the arrows and label shown and OnOpenComplete called.
	/// </summary>
	protected IEnumerator AnimateIn()
	{
		iTween.MoveTo(mainPanel, iTween.Hash("x", mainPanelInX
				, "islocal", true, "time", .4f, "easetype", iTween.EaseType.easeOutQuad));
				
		while(iTween.Count(mainPanel) > 0)
		{
			yield return null;
		}
		
		// Enable Item controls
		ShowCustomiseArrows();
		
		UpdateAddonLabel();
		
		OnOpenComplete();
	}
	
	protected override IEnumerator ProcessClose()
	{
		yield return StartCoroutine(AnimateOut());
	}
	
	/// <summary>
	/// Hides the back button and all arrows, then slides the panel to its hidden x. It reports the
	/// close once no tween remains on the panel.
	/// </summary>
	protected IEnumerator AnimateOut()
	{
		backButton.gameObject.SetActive(false);
		
		HideCustomiseArrows(true);
		
		iTween.MoveTo(mainPanel, iTween.Hash("x", mainPanelOutX, "islocal", true, "time", .4f, "easetype", iTween.EaseType.easeOutQuad));

		while(iTween.Count(mainPanel) > 0)
		{
			yield return null;
		}

		OnCloseComplete();
	}
}
