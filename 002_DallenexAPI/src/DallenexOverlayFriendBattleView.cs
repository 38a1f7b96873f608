/*
 * Lists custom multiplayer games and lets the player create one, search by text, or join an open
 * one. Button clicks and menu-selector choices both lead to DoCreateGame, DoSearch or a join
 * through BMSmartFoxManager, which then closes the overlay. Result strings come back through two
 * static BMSmartFoxManager events and are kept in localResults and searchResults. Each time either
 * set arrives, UpdateTabs rebuilds the rows by cloning the hidden scoreLabel template into
 * currentTabs. Highlight and NavigateItems move a highlight through currentTabs for directional
 * input, and the "Results" menu choice joins the highlighted row.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using DallenexAPI;

public class DallenexOverlayFriendBattleView : BaseDallenexView
{
    public tk2dTextMesh searchingText;
    public tk2dTextMesh searchText;
    public DallenexUITextField searchField;
    public GameObject scoreLabel;
    public ScrollArea scrollArea;
    public CameraInputHandler scrollInput;
    public InputElement createButton;
    public InputElement searchButton;


    /// <summary>
    /// Becomes true once search results have arrived; only then does an empty list show "No games
    /// found!".
    /// </summary>
    private bool hasSearched = false;
    public MenuSelector menuSelector;
	/// <summary>
	/// Vertical spacing between result rows in the parent's local units.
	/// </summary>
	public float itemSize = 0.25f;
    /// <summary>
    /// Live row objects, in display order; ClearAll destroys and empties them before every rebuild.
    /// </summary>
    public List<GameObject> currentTabs = new List<GameObject>();
	/// <summary>
	/// Both arrays start empty so UpdateTabs can combine them before either event has fired.
	/// </summary>
	private string[] localResults = new string[0];
	private string[] searchResults = new string[0];
	
	/// <summary>
	/// The event handlers added here are removed again in OnDisable, including the static manager
	/// events.
	/// </summary>
	void OnEnable()
    {
        createButton.inputAction += OnInputAction;
        searchButton.inputAction += OnInputAction;
		
		BMSmartFoxManager.onCustomGameLocalResults	+= OnCustomGameLocalResults;
		BMSmartFoxManager.onCustomGameSearchResults	+= OnCustomGameSearchResults;

        menuSelector.onSelectMenuItem += OnSelectMenuItem;
    }

    void OnDisable()
    {
        createButton.inputAction -= OnInputAction;
        searchButton.inputAction -= OnInputAction;

		BMSmartFoxManager.onCustomGameLocalResults	-= OnCustomGameLocalResults;
		BMSmartFoxManager.onCustomGameSearchResults	-= OnCustomGameSearchResults;

        menuSelector.onSelectMenuItem -= OnSelectMenuItem;
    }
    //---------------------------------
    // EVENT HANDLERS
    //---------------------------------	
    private void OnSelectMenuItem(string itemId)
    {
        switch (itemId)
        {
            case "CreateGameButton":
                DoCreateGame();
                break;
            case "SearchField":
                searchField.StartInput();
                break;
            case "SearchButton":
                DoSearch();
                break;
            case "Results":
				// Joins the first highlighted row; the inner break leaves only the for loop, and
				// the outer break ends the case.
				int len = currentTabs.Count;
				for(int i =0; i < len; i ++)
				{
					CustomGameLabel game = currentTabs[i].GetComponentInChildren<CustomGameLabel>();
					if(game.isHighlighted)
					{
		                BMSmartFoxManager.GetInstance().JoinCustomGame(game.gameId);
		                DallenexOverlay.Close();
						break;
					}
				}
                break;
            default:
                break;
        }
    }

    //---------------------------------
    // PUBLIC METHODS
    //---------------------------------	
    public override void Opened()
    {
        base.Opened();

        // The template row stays hidden and is only used as the source for clones.
        scoreLabel.SetActive(false);
    }

	private void DoCreateGame()
	{
        BMSmartFoxManager.GetInstance().CreateCustomGame();
        DallenexOverlay.Close();
	}

    private void DoSearch()
    {
        // Queries must be at least three characters: "ab" shows "Search too short!" and sends
        // nothing.
        if (searchText.text.Length > 2)
        {
            // Old rows are removed before the request so stale games are not shown while waiting.
            ClearAll();
            BMSmartFoxManager.GetInstance().SearchCustomGame(searchText.text);
            searchingText.gameObject.SetActive(true);
            searchingText.text = "Searching...";
            searchingText.Commit();
        }
        else
        {
            ClearAll();
            searchingText.gameObject.SetActive(true);
            searchingText.text = "Search too short!";
            searchingText.Commit();
        }
    }

    /// <summary>
    /// Shared by both buttons; only CLICK actions are acted on.
    /// </summary>
    private void OnInputAction(InputElement target, InputElement.InputAction action, IInput input)
    {
        if (action == InputElement.InputAction.CLICK)
        {
            if (target == createButton)
            {
                DoCreateGame();
            }
            else if (target == searchButton)
            {
                DoSearch();
            }
        }
    }

	private void ClearAll()
	{
		// Destroy in Unity takes effect at the end of the frame, so the list is cleared straight
		// away to stop rows from being reused.
		for(int i =0; i < currentTabs.Count; i ++)
		{
			Destroy(currentTabs[i]);
		}
	   currentTabs.Clear();
	}
	
	public void OnCustomGameLocalResults(string[] results)
	{
		// Each event replaces only its own array, so the rows always merge the latest local set
		// with the latest search set.
		localResults = results;
		UpdateTabs();
	}
	
	public void OnCustomGameSearchResults(string[] results)
	{
		hasSearched = true;
		searchResults = results;
		UpdateTabs();
	}
	
	private void UpdateTabs()
	{
		ClearAll();
		
        // Local results come first and search results are appended after them.
        string[] allResults = new string[localResults.Length + searchResults.Length];
        System.Array.Copy(localResults, allResults, localResults.Length);
        System.Array.Copy(searchResults, 0, allResults, localResults.Length, searchResults.Length);

        int len = allResults.Length;

        // Rows are laid out downward from the template's y, which drops by itemSize for each row
        // added.
        float yPos = scoreLabel.transform.localPosition.y;

        // When results exist, or no search has completed yet, the status text is hidden.
        if (len == 0 && hasSearched)
        {
            searchingText.text = "No games found!";
            searchingText.Commit();
        }
        else
        {
            searchingText.gameObject.SetActive(false);
        }

        // Game ids already shown; the first occurrence wins, so a local entry takes priority over
        // a search entry with the same id.
        List<int> added = new List<int>();
        for (int d = 0; d < len; d++)
        {
            // Each record is comma-separated: id, user name, score, "true" for the player's own
            // game, and player count. For example, "12,bob,300,false,2" gives game 12 by bob with
            // 300 points and 2 players. Missing trailing fields keep their defaults.
            string[] data = allResults[d].Split(',');
            Debug.Log("---data:" + data);
            // Int32.Parse throws if the id field is not a number.
            int gameId = Int32.Parse(data[0]);
            if (!added.Contains(gameId))
            {
                string userName = string.Empty;
                if (data.Length > 1)
                {
                    userName = data[1];
                }
                int score = 0;
                if (data.Length > 2)
                {
                    score = Int32.Parse(data[2]);
                }
                bool isMe = false;
                if(data.Length > 3)
                {
                    isMe = data[3] == "true";
                }
                int playerCount = 0;
                if (data.Length > 4)
                {
                    playerCount = Int32.Parse(data[4]);
                }
                // Games with no players, including records without a count, are skipped and not
                // marked as added, so a later duplicate of that id can still appear.
                if (playerCount > 0)
                {
                    GameObject itemDisp = GameObject.Instantiate(scoreLabel) as GameObject;
                    itemDisp.SetActive(true);
                    itemDisp.transform.parent = scoreLabel.transform.parent;
                    itemDisp.transform.localScale = new Vector3(1f, 1f, 1f);
                    itemDisp.transform.localPosition = new Vector3(scoreLabel.transform.localPosition.x, yPos, 0);
                    DMoveTween tween = itemDisp.AddComponent<DMoveTween>();
                    tween.easing = DTween.Easing.EASEOUTSINE;
                    // The delay uses the index in the combined array, skipped records included, to
                    // stagger each row by 0.1 seconds.
                    tween.delay = d * 0.1f;
                    // Each row slides up into place from 10 units below its final position.
                    tween.moveFromRelative(new Vector3(0, -10, 0));
                    CustomGameLabel game = itemDisp.GetComponent<CustomGameLabel>();
                    game.SetDetails(gameId, userName, score, playerCount, isMe);
                    yPos -= itemSize;
                    // Only games with fewer than 4 players that are not the player's own get a
                    // click handler, so the rest cannot be joined by clicking.
                    if (playerCount < 4 && !isMe)
                    {
                        itemDisp.GetComponentInChildren<InputElement>().inputAction += HandleInputAction;
                    }
                    currentTabs.Add(itemDisp);
                    added.Add(gameId);
                }
            }
        }
		// Content height is the laid-out height, but never less than the visible area. For
		// example, 5 rows of 0.25 from y 0 leave yPos at -1.25, giving a height of 1.25.
		scrollArea.contentExtents.height = Math.Max(-yPos, scrollArea.boundExtents.height);
		// Setting the content's y to minus its height makes it extend downward from the top.
		scrollArea.contentExtents.y = -scrollArea.contentExtents.height;
	}

    public void Highlight(DirectionChange directionChange)
    {
		Debug.Log("FriendBattleView.Highlight - directionChange:" + directionChange + ", currentTabs.Count:" + currentTabs.Count);
        int len = currentTabs.Count;
        // UP scans from the last row to the first, any other direction from first to last, and the
        // first active row found gets the highlight.
        int start = directionChange == DirectionChange.UP ? len - 1 : 0;
        int end = directionChange == DirectionChange.UP ? -1 : len;
        int inc = directionChange == DirectionChange.UP ? -1 : 1;
        if (len > 0)
        {
            Debug.Log("---start:" + start + "< end:" + end);			
            for (int i = start; i != end; i += inc )
            {
                GameObject itemDisp = currentTabs[i];
                Debug.Log("---itemDisp.activeInHierarchy:" + itemDisp.activeInHierarchy);
                if (itemDisp.activeInHierarchy)
                {
					Debug.Log("YEA HIGHLIGHT!!!");
                    itemDisp.GetComponentInChildren<CustomGameLabel>().Highlight();
                    break;
                }
            }
        }
    }

    /// <summary>
    /// Finds the highlighted active row, unhighlights it, and highlights the row direction steps
    /// away. It returns true only if that row is in range and active. With 3 rows, row 2
    /// highlighted and direction +1, j is 3 and out of range, so it returns false with nothing
    /// highlighted.
    /// </summary>
    public bool NavigateItems(int direction)
    {
        int len = currentTabs.Count;
        for (int i = 0; i < len; i++)
        {
            GameObject itemDisp = currentTabs[i];
            CustomGameLabel label = currentTabs[i].GetComponentInChildren<CustomGameLabel>();
            if (label.isHighlighted && itemDisp.gameObject.activeInHierarchy)
            {
                label.Unhighlight();
                int j = i + direction;
                if (j >= 0 && j < len)
                {
                    if (currentTabs[j].gameObject.activeInHierarchy)
                    {
                        CustomGameLabel nextLabel = currentTabs[j].GetComponentInChildren<CustomGameLabel>();
                        nextLabel.Highlight();
                        return true;
                    }
                    else
                    {
                        return false;
                    }
                }
                else
                {
                    return false;
                }
            }
        }
        return false;
    }

    private void HandleInputAction(InputElement element, InputElement.InputAction action, IInput input)
    {
        // Ignores non-click actions and inputs the input layer does not count as a click.
        if (action != InputElement.InputAction.CLICK || !input.IsConsideredClick())
            return;

        // Reads the label on the same object as the InputElement that UpdateTabs subscribed to.
        CustomGameLabel game = element.GetComponent<CustomGameLabel>();
        BMSmartFoxManager.GetInstance().JoinCustomGame(game.gameId);
        DallenexOverlay.Close();
    }
}
