/*
 * Drives the first scene from launch to the first game scene. Start prepares sound, quality,
 * settings and the loading spinner, records flags in GameSettings.additionalProperties and then
 * starts GameSettings loading. When the settings arrive, OnGameSettingsUpdated brings up the
 * services and starts the LoadSection2 coroutine. That coroutine loads outfits, applies unlocks
 * and warms shaders. Lite builds then go straight to the next scene. Other builds start
 * DallenexClientAPI and its overlay, and wait for OnClientInit before calling GoToGame.
 */
using System.Timers;
using System.Collections;
using UnityEngine;
using ModalityMenuFramework;
using DallenexAPI;

public class InitLoadScene : MonoBehaviour
{
    public tk2dTextMesh mainLabel;
    public GameObject loadingIcon;
    public GameObject loadingIconShadow;
    public UIMaskQuad progBar;
    public tk2dSprite progBG;

    string debugStr = string.Empty;

    void Start()
    {
        Start2();
    }

    IEnumerator TestCo()
    {
        Debug.Log("BALLS1");
        yield return new WaitForSeconds(1);        
        Debug.Log("BALLS2");

    }

    void Start2()
    {
        Debug.Log("[BM].TestCo");

        GlobalSoundManager.GetInstance();
        BMQualityManager.Init();
        loadingIcon.SetActive(true);
        loadingIconShadow.SetActive(true);
        // The progress bar starts hidden at 0, and the spinner shows until outfit loading.
        progBar.gameObject.SetActive(false);
        progBG.gameObject.SetActive(false);
        progBar.UpdateValue(0);

        BMGameSettings.GetInstance();

		bool isLoaded = false;

        // Both flags are forced to false before they are copied into additionalProperties below.
        Jungle.GetInstance().isFullyLoaded = isLoaded;
        bool isAmazon = false;
		
        Jungle.GetInstance().isAmazon = isAmazon;

		// Values are stored as bool or enum ToString text, so a flag becomes "True" or "False".
		GameSettings.additionalProperties.Add("androidTex", Jungle.GetInstance().androidSubTarget.ToString());
        GameSettings.additionalProperties.Add("androidIsLite", Jungle.GetInstance().isLite.ToString());

		GameSettings.additionalProperties.Add("isFullyLoaded", Jungle.GetInstance().isFullyLoaded.ToString());
		GameSettings.additionalProperties.Add("isAmazon", Jungle.GetInstance().isAmazon.ToString());
		// Reads true only when the stored int is exactly 1. A missing key reads as 0, which gives
		// "False".
		GameSettings.additionalProperties.Add("isFullyLoadedIAP", (PlayerPrefs.GetInt("hasBoughtFullyLoadedInApp") == 1).ToString());

        // The handler is attached before Init, so it is in place for any update that Init raises.
        GameSettings.gameSettingsUpdated += OnGameSettingsUpdated;
        GameSettings.Init();
    }

    void OnDestroy()
    {
        // Removing the handler stops the static event from calling back into this destroyed
        // component.
        GameSettings.gameSettingsUpdated -= OnGameSettingsUpdated;
    }

    /// <summary>
    /// Every firing of the settings event repeats these inits and starts another LoadSection2.
    /// </summary>
    void OnGameSettingsUpdated()
    {
        Debug.Log("[BM].OnGameSettingsUpdated");

        Rawplot.Init();
        // Reports of runs that crashed go to crashLogURL, which the settings give.
        CrashLogger.ReportCrashes();

        // The delegate runs each time the token is resolved, so it gives the monkey current at
        // that moment, not at startup.
        ReflectiveStrings.Add("[Monkey]", delegate
        {
            return BMGameSettings.GetInstance().GetCurrentMonkey().id.ToString();
        });

        Alerts.Init();
        Alerts.AddHandler("Internal", new AlertHandlerBattleMonkeys());

        Notifications.instance.Init();

        PurchaseHandler.instance.Init();
        StoreManager.instance.Init(IAPManager.GetIAPList());
        InitialPayload.Init();

        // When the settings' version differs from the stored "ppVersion" (0 when missing), the new
        // value is written. For example, settings 3 and stored 0 lead to a write of 3. Nothing
        // else changes on a mismatch.
        int playerPrepsVersion = GameSettings.instance.definition.playerPrefsVersion;
        if (playerPrepsVersion != PlayerPrefs.GetInt("ppVersion", 0))
        {
            PlayerPrefs.SetInt("ppVersion", playerPrepsVersion);
        }

        StartCoroutine(LoadSection2());
    }

    IEnumerator LoadSection2()
    {
        Debug.Log("[BM].LoadSection2");

        Debug.Log("InitLoadScene.LoadSection2 A");
        yield return new WaitForSeconds(1);

        Debug.Log("InitLoadScene.LoadSection2 B");
        // Only non-lite builds load outfits. Lite builds skip straight to the unlock step.
        if (!Jungle.GetInstance().isLite)
        {
            mainLabel.text = "GATHERING MONKEYS";
            mainLabel.Commit();

            loadingIcon.SetActive(false);
            loadingIconShadow.SetActive(false);
            progBar.gameObject.SetActive(true);
            progBG.gameObject.SetActive(true);

            float startVal = 0;
            float barFactor = 1.0f;
            progBar.UpdateValue(startVal);

            debugStr += "Init - LoadOutfits()\n";

            loadingIcon.SetActive(true);
            loadingIconShadow.SetActive(true);
            progBar.gameObject.SetActive(false);
            progBG.gameObject.SetActive(false);
            // Yielding on the nested coroutine holds this one until outfit loading ends. It
            // receives progBar, the start value 0 and the factor 1.
            yield return StartCoroutine(Jungle.GetInstance().LoadLocalOutfits(progBar, startVal, barFactor));
            debugStr += "Init - Finish()\n";
        }

        yield return new WaitForSeconds(0.2f);
        // Runs for both build kinds, after outfit loading when that took place.
        Jungle.GetInstance().wardrobe.ApplyUnlockedItems(PlayerProfile.GetInstance().availableCustomisableItemIds);
        Jungle.GetInstance().UpdateItemCosts();

        mainLabel.text = "LOADING";
        mainLabel.Commit();
        loadingIcon.SetActive(true);
        loadingIconShadow.SetActive(true);
        progBar.gameObject.SetActive(false);
        progBG.gameObject.SetActive(false);

        Shader.WarmupAllShaders();

        // Lite builds leave here without starting the client API.
        if (Jungle.GetInstance().isLite)
        {
            GoToLiteGame();
            yield break;
        }

        // Subscribed before Init, so the init callback that leads to GoToGame is not missed.
        DallenexClientAPI.OnClientInit += OnDallenexClientInit;

        BMUserProvider userProvider = new BMUserProvider();
        DallenexClientAPI.Init(2, 2, "YOUR_DALLENEX_AUTH_ID", userProvider);
		DallenexOverlay.Init(new BattleMonkeysDallenexExtension());
		// Each overlay button names its view type, an icon, and a ButtonType that sets when it
		// shows: on logout, on login, always, or only on self.
		DallenexOverlay.AddButton<DallenexOverlayWelcomeView>(new GeekSpriteReference("DallenexGeekSprites", "Icon_Home"), DallenexMenu.ButtonType.ShowOnLogout);
		DallenexOverlay.AddButton<DallenexOverlayBattleMonkeysView>(new GeekSpriteReference("GeekSpriteManager", "IconDallenex"), DallenexMenu.ButtonType.ShowOnLogin);
		DallenexOverlay.AddButton<DallenexOverlayLeaderboardView>(new GeekSpriteReference("DallenexGeekSprites", "Icon_Leaderboard_World"), DallenexMenu.ButtonType.ShowAlways); 
        DallenexOverlay.AddButton<DallenexOverlayDamageLeaderboardView>(new GeekSpriteReference("GeekSpriteManager", "Icon_Leaderboard_World_Damage"), DallenexMenu.ButtonType.ShowAlways);
		DallenexOverlay.AddButton<DallenexOverlayFriendBattleView>(new GeekSpriteReference("GeekSpriteManager", "Icon_Friend_Battle"), DallenexMenu.ButtonType.ShowOnlyOnSelf);
		DallenexOverlay.AddButton<DallenexOverlayAccountView>(new GeekSpriteReference("DallenexGeekSprites", "Icon_Account"), DallenexMenu.ButtonType.ShowOnLogin);
		// The default panel is given as the class name text of one of the views added above.
		DallenexOverlay.instance.defaultPanel = "DallenexOverlayBattleMonkeysView";
    }

    void OnDallenexClientInit()
    {
        Debug.Log("[BM].OnDallenexClientInit");

        // Unsubscribed first, so a repeated callback cannot load the scene twice.
        DallenexClientAPI.OnClientInit -= OnDallenexClientInit;
        GoToGame();
    }

    /// <summary>
    /// A straightToMultiplayer value of 2 wins: it queues "Game" in server tournament mode even if
    /// training is not done. Otherwise "Game" is queued in training mode while "trainingComplete"
    /// is 0 or missing. In any other case queueScene is left as it was before GoToNextScene runs.
    /// </summary>
    void GoToGame()
    {
        if (GameSettings.instance.definition.straightToMultiplayer == 2)
        {
            GameModeSettings.mode = GameMode.SERVER;
            GameModeSettings.serverMode = GameServerMode.TOURNAMENT;
            SceneLoader.GetInstance().queueScene = "Game";   
        }
        else if (PlayerPrefs.GetInt("trainingComplete", 0) == 0)
        {
            GameModeSettings.mode = GameMode.TRAINING;
            SceneLoader.GetInstance().queueScene = "Game";            
        }

        StartCoroutine(SceneLoader.GetInstance().GoToNextScene());      
    }

    /// <summary>
    /// Same as GoToGame without the multiplayer check. Only unfinished training changes the queued
    /// scene.
    /// </summary>
    void GoToLiteGame()
    {
        if (PlayerPrefs.GetInt("trainingComplete", 0) == 0)
        {
            GameModeSettings.mode = GameMode.TRAINING;
            SceneLoader.GetInstance().queueScene = "Game";

        }

        StartCoroutine(SceneLoader.GetInstance().GoToNextScene());
    }

}
