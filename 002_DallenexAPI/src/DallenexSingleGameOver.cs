/*
 * Drives a single-player game-over button that leads into multiplayer. The button is hidden when
 * multiplayer is disabled in the game settings. A click needs energy above zero. A logged-in
 * player is then sent straight to a tournament server game; otherwise the Cave scene is loaded
 * with the multiplayer menu chosen as the start window. With no energy, an alert offers the energy
 * store instead.
 */
using UnityEngine;
using DallenexAPI;

public class DallenexSingleGameOver : MonoBehaviour
{
    public InputElement regButton;

    void OnEnable()
    {
        regButton.inputAction += OnInputAction;
        // The click handler is attached before the button is hidden, and OnDisable removes it
        // either way.
        if(!GameSettings.instance.definition.isMultiplayerEnabled)
        {
            regButton.gameObject.SetActive(false);        
        }
    }

    void OnDisable()
    {
        regButton.inputAction -= OnInputAction;
    }

    private void OnInputAction(InputElement target, InputElement.InputAction action, IInput input)
    {
        if (action == InputElement.InputAction.CLICK)
        {
            if (target == regButton)
            {
                if (PlayerProfile.GetInstance().energy.GetAmount() > 0)
                {
                    if (DallenexAPI.DallenexClientAPI.instance.isLoggedIn)
                    {
                        // Both static mode settings are set before the scene load.
                        GameModeSettings.mode = GameMode.SERVER;
                        GameModeSettings.serverMode = GameServerMode.TOURNAMENT;                       
                        SceneLoader.GetInstance().LoadScene("Game");
                    }
                    else
                    {
                        // Stores the start-window name in the static setting before loading Cave.
                        GameModeSettings.overrideStartWindow = "MultiplayerMenu";
                        SceneLoader.GetInstance().LoadScene("Cave");
                    }
                }
                else
                {
                    // GoToEnergyStore is passed as the alert's yes callback.
                    WindowManager2.GetInstance("Alerts").OpenWindow("AlertNotEnoughEnergyMenu", new AlertNotEnoughEnergyMenuParams { yesFunc = GoToEnergyStore });
                }
            }
        }
    }

    private void GoToEnergyStore()
    {
        GameModeSettings.overrideStartWindow = "GetEnergyMenu";
        SceneLoader.GetInstance().LoadScene("Cave");
    }
}
