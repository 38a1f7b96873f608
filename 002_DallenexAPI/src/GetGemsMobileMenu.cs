/*
 * Slides a panel in from 37 units to the right when the window opens and back out when it closes;
 * the back button or Escape returns to the previous window. The back button's handler is added in
 * Enable and removed in Disable.
 */
using System;
using UnityEngine;
using System.Collections;

public class GetGemsMobileMenu : Window2
{
    public InputElement backButton;
    
    public GameObject mainPanel;
    private float mainPanelInX;
    private float mainPanelOutX;

    protected override void Start()
    {
        mainPanelInX = mainPanel.transform.localPosition.x;
        // Always 37 local units right of the resting x; a panel at 12 starts at 49.
        mainPanelOutX = mainPanelInX + 37;
        mainPanel.transform.localPosition = new Vector3(mainPanelOutX, mainPanel.transform.localPosition.y, mainPanel.transform.localPosition.z);
        base.Start();
    }
    
    protected override void Enable()
    {
        backButton.inputAction += OnInputAction;
    }
    
    protected override void Disable()
    {
        backButton.inputAction -= OnInputAction;
    }

    void Update()
    {
        if (Input.GetKeyDown(KeyCode.Escape))
        {
            GoBack();
        }
    }

    void GoBack()
    {
        WindowManager2.GetInstance().OpenPrevious();
    }

    void OnInputAction(InputElement target, InputElement.InputAction action, IInput input)
    {
        // Only a SELECT on the back button is handled.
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
        yield return StartCoroutine(AnimateIn());
    }
    
    protected IEnumerator AnimateIn()
    {
        iTween.MoveTo(mainPanel, iTween.Hash("x", mainPanelInX, "islocal", true, "time", 0.4f, "easetype", iTween.EaseType.easeOutQuad));
        // Waits a frame at a time until the tween on the panel ends, then reports that opening has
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
        // Hidden before the slide-out so it can't be pressed mid-move.
        backButton.gameObject.SetActive(false);
        
        iTween.MoveTo(mainPanel, iTween.Hash("x", mainPanelOutX, "islocal", true, "time", 0.4f, "easetype", iTween.EaseType.easeOutQuad));
        while (iTween.Count(mainPanel) > 0)
            yield return null;

        OnCloseComplete();
    }
}
