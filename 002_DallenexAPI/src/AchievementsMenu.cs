/*
 * Drives the main camera through the achievements scene from a horizontal drag, and shows
 * completed/total achievements in the title. Start caches the CameraInputHandler on
 * scaleInterface.cam, and Enable and Disable add and remove the same handlers on the buttons, that
 * camera input and the menu selector. OnInputAction turns camera DOWN and MOVE events into a raw
 * _scrollPosition and ends the drag on CLICK. Update then eases that value back into the 0.05–0.95
 * band, keeps some momentum, and moves the camera along two named iTween paths.
 * AchievementTrophy.isAvailable is set false once a drag passes 0.01 and true again on any click.
 */
using System.Collections;
using UnityEngine;

public class AchievementsMenu : Window2
{
    public InputElement leftSelectButton;

    public InputElement rightSelectButton;

    public InputElement backButton;

    public InputElement listButton;

    public tk2dTextMesh titleAmount;

    public ScaleInterface scaleInterface;

    private CameraInputHandler camInput;

    /// <summary>
    /// Raw scroll parameter. It rests between 0.05 and 0.95 but can go past those ends during a
    /// drag; it starts at the lower end.
    /// </summary>
    private float _scrollPosition = 0.05f;

    public tk2dSprite testBG;

    /// <summary>
    /// Value before the latest MOVE step; Update subtracts it from _scrollPosition to get the drag
    /// velocity.
    /// </summary>
    private float _oldScrollPosition;

    /// <summary>
    /// World-space x of the touch at DOWN; later MOVE events measure their offset from it.
    /// </summary>
    private float startScrollX;

    /// <summary>
    /// _scrollPosition at DOWN. The drag is applied as an offset from this value, not added up step
    /// by step.
    /// </summary>
    private float startScrollPos;

    /// <summary>
    /// True from camera DOWN until camera CLICK. While it is set, Update shows the rubber-band
    /// position and records velocity instead of applying inertia.
    /// </summary>
    private bool isScrollX;

    /// <summary>
    /// Per-frame change of _scrollPosition. It is captured while dragging and then decays after
    /// release.
    /// </summary>
    private float scrollVel;

    public MenuSelector menuSelector;

    public AchievementsMenu()
    {
    }

    protected override void Start()
    {
        // Cleared here and filled with the counts each time ProcessOpen runs.
        titleAmount.text = string.Empty;
        titleAmount.Commit();
        leftSelectButton.gameObject.SetActive(false);
        rightSelectButton.gameObject.SetActive(false);
        // Requires scaleInterface.cam to carry a CameraInputHandler; Enable subscribes to it, so a
        // missing component fails there.
        camInput = scaleInterface.cam.GetComponent<CameraInputHandler>();
        base.Start();
    }

    protected override void Enable()
    {
        backButton.inputAction += new InputElement.OnInputAction(OnInputAction);
        listButton.inputAction += new InputElement.OnInputAction(OnInputAction);
        leftSelectButton.inputAction += new InputElement.OnInputAction(OnInputAction);
        rightSelectButton.inputAction += new InputElement.OnInputAction(OnInputAction);
        camInput.inputAction += new InputElement.OnInputAction(OnInputAction);
        menuSelector.onSelectMenuItem += new MenuSelector.SelectMenuItem(OnSelectMenuItem);
    }

    protected override void Disable()
    {
        backButton.inputAction -= new InputElement.OnInputAction(OnInputAction);
        listButton.inputAction -= new InputElement.OnInputAction(OnInputAction);
        leftSelectButton.inputAction -= new InputElement.OnInputAction(OnInputAction);
        rightSelectButton.inputAction -= new InputElement.OnInputAction(OnInputAction);
        camInput.inputAction -= new InputElement.OnInputAction(OnInputAction);
        menuSelector.onSelectMenuItem -= new MenuSelector.SelectMenuItem(OnSelectMenuItem);
    }

    private void OnSelectMenuItem(string itemId)
    {
        if (itemId == "Back")
        {
            GoBack();
        }
    }

    private void CheckBackKey()
    {
        if (Input.GetKeyDown(KeyCode.Escape))
        {
            GoBack();
        }
    }

    private void GoBack()
    {
        // Switches the scene back before this window closes; the back button, Escape and the
        // "Back" selector item all come here.
        Cave.GetInstance().GoToMonkeys();
        CloseSelf();
    }

    private void OnInputAction(InputElement target, InputElement.InputAction action, IInput input)
    {
        if (action == InputElement.InputAction.CLICK)
        {
            if (target == backButton)
            {
                GoBack();
            }
            else if (target == listButton)
            {
                // Toggles testBG on and off with each click of listButton.
                testBG.gameObject.SetActive(!testBG.gameObject.activeInHierarchy);
            }
            else if ((target == leftSelectButton) || (target == rightSelectButton))
            {
            }
            else if (target == camInput)
            {
                // The drag ends. If the raw position is past an end, it is pulled in to the same
                // quarter-compressed value Update was showing, so the camera does not jump. For
                // example, -0.03 has an overshoot of 0.08, which becomes 0.02, giving 0.03. On the
                // other end, 1.03 becomes 0.97.
                isScrollX = false;
                float damped = _scrollPosition;
                if (_scrollPosition <= 0.05f)
                {
                    float overshoot = 0.05f - _scrollPosition;
                    overshoot /= 4f;
                    damped = 0.05f - overshoot;
                    _scrollPosition = damped;
                }
                else if (_scrollPosition >= 0.95f)
                {
                    float overshoot = 0.95f - _scrollPosition;
                    overshoot /= 4f;
                    damped = 0.95f - overshoot;
                    _scrollPosition = damped;
                }
            }
            // Runs for any click, including back and list, after the target's own handling.
            AchievementTrophy.isAvailable = true;
        }
        else
        {
            if (action == InputElement.InputAction.DOWN)
            {
                if (target == camInput)
                {
                    Vector2 position = input.GetPosition();
                    // Converts the screen touch into camera world space, so the drag distance is
                    // measured in world units.
                    Vector3 touchWorldPos = scaleInterface.cam.ScreenToWorldPoint(new Vector3(position.x, position.y, 0f));
                    startScrollX = touchWorldPos.x;
                    // Old and start are both set to the current position, so the first Update of
                    // the drag sees zero velocity.
                    startScrollPos = _oldScrollPosition = _scrollPosition;
                    scrollVel = 0f;
                    isScrollX = true;
                }
            }
            else if ((action == InputElement.InputAction.MOVE) && (target == camInput))
            {
                if (isScrollX)
                {
                    Vector2 position = input.GetPosition();
                    float x = scaleInterface.cam.ScreenToWorldPoint(new Vector3(position.x, position.y, 0f)).x;
                    // 300 world units equal the whole 0..1 range, and dragging right lowers the
                    // position. For example, from 0.5 a drag 150 units right gives 0.5 - 0.5 =
                    // 0.0.
                    float dragDelta = (x - startScrollX) / 300f;
                    _oldScrollPosition = _scrollPosition;
                    _scrollPosition = startScrollPos - dragDelta;
                    // 0.01 equals a drag of 3 world units from the DOWN point.
                    if (Mathf.Abs(dragDelta) > 0.01f)
                    {
                        AchievementTrophy.isAvailable = false;
                    }
                }
            }
        }
    }

    protected override IEnumerator ProcessOpen(Window2Params parameters)
    {
        titleAmount.text = AchievementManager.GetInstance().GetAchievementsCompleted() + "/" + AchievementManager.GetInstance().GetTotalAchievements();
        titleAmount.Commit();
        OnOpenComplete();
        yield break;
    }

    private void Update()
    {
        CheckBackKey();
        // shownPosition is what the camera uses. It differs from _scrollPosition only while a drag
        // is past an end.
        float shownPosition = _scrollPosition;
        if (isScrollX)
        {
            // While dragging past an end, only a quarter of the overshoot is shown. For example, a
            // raw 1.15 is 0.2 past 0.95 and shows as 1.0.
            if (_scrollPosition <= 0.05f)
            {
                float overshoot = 0.05f - _scrollPosition;
                overshoot /= 4f;
                shownPosition = 0.05f - overshoot;
            }
            else if (_scrollPosition >= 0.95f)
            {
                float overshoot = 0.95f - _scrollPosition;
                overshoot /= 4f;
                shownPosition = 0.95f - overshoot;
            }
            // Velocity is the size of the last MOVE step; it is carried into the coasting branch
            // after release.
            scrollVel = _scrollPosition - _oldScrollPosition;
        }
        else
        {
            // After release, a position outside the band loses its momentum and closes one fifth
            // of the gap each frame. For example, 0.0 goes to 0.01, then 0.018.
            if (_scrollPosition < 0.05f)
            {
                scrollVel = 0f;
                _scrollPosition += (0.05f - _scrollPosition) / 5f;
            }
            else if (_scrollPosition > 0.95f)
            {
                scrollVel = 0f;
                _scrollPosition += (0.95f - _scrollPosition) / 5f;
            }
            else
            {
                // Inside the band the last drag velocity keeps moving the position and shrinks by
                // 8% each frame.
                scrollVel *= 0.92f;
                _scrollPosition += scrollVel;
            }
            shownPosition = _scrollPosition;
        }
        // Keeps the path parameter within 0..1, the range PointOnPath samples from the path's
        // start to its end.
        shownPosition = Mathf.Clamp(shownPosition, 0f, 1f);
        // Position and look-at target come from two separate paths sampled at the same parameter,
        // so they stay in step.
        Cave.GetInstance().mainCam.transform.position = iTween.PointOnPath(iTweenPath.GetPath("AchievementsCamPos"), shownPosition);
        Cave.GetInstance().mainCam.transform.LookAt(iTween.PointOnPath(iTweenPath.GetPath("AchievementsCamLook"), shownPosition));
    }
}
