/*
 * Drives one player character model in Unity. Awake copies the skin texture into a per-instance
 * texture, hides the message and die, and turns off the cameras; the static factory then clones a
 * preset and attaches the player and outfit. Most public coroutines set a clip speed, call
 * animManager.PlayAnim and poll animManager.isAnimating until it clears. The parameterless
 * On-prefixed methods are separate entry points that create or remove items and start effect
 * routines on other classes. Shared fields tie some calls together in order: targetPos is written
 * by JumpTo and read by OnStartJumpMove, and shovee is written by Shove or a punch and read by
 * OnPushedOffTile. RefreshAddon and RefreshOutfit rebuild the outfit look from one of three Outfit
 * objects.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class BMonkey : MonoBehaviour
{
    /// <summary>
    /// Index into Jungle's allMonkeySettings and animManager.InitAnims, and the key for per-type
    /// jump timing, shockwave hand choice and wardrobe texture and clip lookups.
    /// </summary>
    public MonkeyType monkeyType;
    /// <summary>
    /// Forms the skin resource path "MonkeySkins/&lt;name&gt;_Skin_D_Lo" and the custom celebration
    /// clip name "&lt;name&gt;@&lt;anim&gt;" in Celebrate.
    /// </summary>
    public string monkeyName;
    public GameObject mainBody;
    public GameObject shadow;
    public MonkeyFace face;
    public ItemManager itemManager;
    public AnimationManager animManager;
    public Camera personalCamera;
    public Camera introCamera;
    public tk2dTextMesh nameLabel;
    public PlayerInfoLabel introInfoLabel;
    public InGameMessage message;

    /// <summary>
    /// Bottom layer that RefreshOutfit blits before painting items; RefreshOutfit unloads it once
    /// gamePlayer is set.
    /// </summary>
    public Texture2D baseTexture;
    [HideInInspector]
    public Texture2D mainTexture;
    [HideInInspector]
    public Outfit mainOutfit = new Outfit();
    public Outfit previewOutfit = new Outfit();
    public Outfit emptyOutfit = new Outfit();
    public Transform dartPos;
    public GameObject die;
    public tk2dSprite rankIcon;

    [HideInInspector]
    public bool isPreviewingOutfit;
    [HideInInspector]
    public bool isTempOutfit;
    [HideInInspector]
    public bool isEmptyOutfit;
    /// <summary>
    /// Reset to true at the start of each refresh and cleared by any painted item that hides that
    /// face part; the final values go to the face.
    /// </summary>
    private bool isShowEyes = true;
    private bool isShowMouth = true;

    /// <summary>
    /// An empty string selects the default "SmallCelebrate2" clip in Celebrate; GenerateCharacter
    /// fills it from the third parameter unless that is "0".
    /// </summary>
    private string celebrationAnimName = string.Empty;

    //-------------------------------------------------------
    // BodySlap skin item swapping
    //-------------------------------------------------------
    public Transform head;
    /// <summary>
    /// Bone transforms that GetBodyPart returns; addons and the mace are parented to them, and
    /// effects use the hands as build points.
    /// </summary>
    public Transform leftHand;
    public Transform leftForearm;
    public Transform rightHand;
    public Transform rightHand2;
    public Transform rightForearm;
    public Transform spine;
    public Transform pelvis;
    public Transform blowpipeHolder;
    public Transform shieldHolder;
    public Transform shotgunHolder;
    public Transform maceHolder;
    public Transform impactPoint;
    public GameObject floatingHead;

    [HideInInspector]
    public BMonkeySettings settings;
    /// <summary>
    /// Written by JumpTo and read by OnStartJumpMove, so the move must come after a JumpTo; before
    /// that it is Vector3.zero.
    /// </summary>
    private Vector3 targetPos;
    private GameObject queueEffect;
    [HideInInspector]
    public GamePlayer gamePlayer;

    /// <summary>
    /// Opponent set by Shove, PunchLeft or PunchRight and read by OnPushedOffTile; it stays null
    /// until one of those runs.
    /// </summary>
    private GamePlayer shovee;
    public MonkeySoundManager soundManager;
    public float audioPitch = 1f;

    [HideInInspector]
    public RenderTexture rendTex;
    private string debugStr = string.Empty;

    /// <summary>
    /// Runs the texture setup first so mainTexture exists before any outfit refresh, then starts
    /// with the message, die and both cameras hidden.
    /// </summary>
    void Awake()
    {
        SetBaseTexture();

        HideMessage();
        HideDie();

        DisableAllCameras();
    }

    /// <summary>
    /// Looks up this type's settings, loads the base skin from Resources and clones it. Reading
    /// SkinnedMeshRenderer.material gives that renderer its own material instance, so the cloned
    /// texture shows only on this character.
    /// </summary>
    public void SetBaseTexture()
    {
        Jungle jungle = Jungle.GetInstance();
        settings = jungle.allMonkeySettings[(int)monkeyType];

        if (QualitySettings.masterTextureLimit == 0)
        {
            baseTexture = Resources.Load("MonkeySkins/" + monkeyName + "_Skin_D_Lo") as Texture2D;
        }
        else
        {
            baseTexture = Resources.Load("MonkeySkins/" + monkeyName + "_Skin_D_Lo") as Texture2D;
        }

        // RefreshOutfit writes pixels into mainTexture with ReadPixels, so it needs a writable
        // copy here rather than the loaded resource itself.
        mainTexture = Instantiate(baseTexture) as Texture2D;

        if (GetComponentInChildren<SkinnedMeshRenderer>() != null)
        {
            GetComponentInChildren<SkinnedMeshRenderer>().material.mainTexture = mainTexture;
        }
    }

    /// <summary>
    /// Start runs after GenerateCharacter has assigned gamePlayer, so only characters created for a
    /// player start idling and get populated.
    /// </summary>
    void Start()
    {
        animManager.InitAnims((int)monkeyType);

        if (gamePlayer != null)
        {
            // A random start point within the Idle clip keeps characters spawned together from
            // idling in step.
            float ranCycle = UnityEngine.Random.Range(0, animation["Idle"].length);
            animManager.EnableIdles(0.5f, 3f);
            animManager.DoIdle(ranCycle);
            gamePlayer.PopulateCharacter();
        }
    }

    void Update()
    {
        if (nameLabel != null)
        {
            UpdateNameLabel();
        }
    }

    /// <summary>
    /// Turns the label to match the main camera's facing and scales it with distance. At 8.7 units
    /// the scale is 1; at 17.4 units it is 2, so the label keeps roughly the same screen size.
    /// </summary>
    public void UpdateNameLabel()
    {
        nameLabel.transform.forward = Camera.main.transform.forward;

        float dist = (Camera.main.transform.position - nameLabel.transform.position).magnitude;
        float distMulti = dist / 8.7f; //distance within game normally ~8.7
        nameLabel.transform.localScale = Vector3.one * distMulti;
    }

    // =============================================
    // factory methods
    // =============================================

    public static BMonkey GenerateCharacter(GamePlayer p, string[] charParams, BMonkey[] presetMonkeys)
    {
        // charParams[0] is the monkey type index, [1] an optional backtick-separated item list and
        // [2] an optional celebration clip name, where "0" means none. For example,
        // {"2","a`b","0"} gives type 2, items "a" and "b" and the default celebration. The
        // LogEvent calls record how far the build got.
        DebugLogger.GetInstance().LogEvent("BM.GC1");
        // int.Parse throws on a non-numeric first parameter, so nothing is instantiated in that
        // case.
        int monkeyType = int.Parse(charParams[0]);

        DebugLogger.GetInstance().LogEvent("BM.GC2");
        BMonkeySettings settings = Jungle.GetInstance().allMonkeySettings[monkeyType];

        DebugLogger.GetInstance().LogEvent("BM.GC3");
        // The preset is picked by settings.characterId, not by the type index. The clone's Awake
        // has run by the time SetActive returns, so it runs before gamePlayer is assigned below.
        GameObject go = Instantiate(presetMonkeys[settings.characterId].gameObject, Vector3.zero, Quaternion.identity) as GameObject;
        go.SetActive(true);

        DebugLogger.GetInstance().LogEvent("BM.GC4");
        BMonkey c = go.GetComponent<BMonkey>();

        DebugLogger.GetInstance().LogEvent("BM.GC5");
        c.gamePlayer = p;

        //override the outfit

        DebugLogger.GetInstance().LogEvent("BM.GC6");
        // With only one parameter, the preset's own mainOutfit is kept.
        if (charParams.Length > 1)
        {
            string[] charOutfitData = charParams[1].Split('`');
            DebugLogger.GetInstance().LogEvent("BM.GC7");
            c.CreateOutfitFromData(charOutfitData);
        }

        DebugLogger.GetInstance().LogEvent("BM.GC8");
        if (charParams.Length > 2)
        {
            DebugLogger.GetInstance().LogEvent("BM.GC9");
            if (charParams[2] != "0")
            {
                c.celebrationAnimName = charParams[2];
            }
        }

        DebugLogger.GetInstance().LogEvent("BM.GC10");
        return c;
    }

    public void HideForIntro()
    {
        mainBody.SetActive(false);
        face.Hide();
    }

    public void ShowForIntro()
    {
        mainBody.SetActive(true);
        face.Show();
    }

    /// <summary>
    /// Puts every visible part of this character on layer 20 + playerId. In C# addition binds
    /// tighter than a shift, so 1 &lt;&lt; 20 + playerId is 1 &lt;&lt; (20 + playerId). Example:
    /// player 1 gives layer 21, intro camera depth 11, and a mask with bit 21 plus the IntroCube
    /// layer. This way each intro camera draws only its own character.
    /// </summary>
    public void SetCullingLayers(int playerId)
    {
        gameObject.layer = 20 + playerId;
        mainBody.layer = 20 + playerId;
        shadow.layer = 20 + playerId;
        introInfoLabel.gameObject.layer = 20 + playerId;
        rankIcon.gameObject.layer = 20 + playerId;

        face.leftEye.target.layer = 20 + playerId;
        face.rightEye.target.layer = 20 + playerId;
        face.mouth.target.layer = 20 + playerId;

        if (introCamera != null)
        {
            introCamera.depth = 10 + playerId;
            introCamera.cullingMask = 1 << 20 + playerId;
            introCamera.cullingMask |= 1 << LayerMask.NameToLayer("IntroCube");
        }
    }

    /// <summary>
    /// Moves only the root, the body and the face parts; the shadow, labels and rank icon keep the
    /// layers SetCullingLayers gave them.
    /// </summary>
    public void SetToLayer(string layerName)
    {
        int layer = LayerMask.NameToLayer(layerName);

        gameObject.layer = layer;
        mainBody.layer = layer;
        face.leftEye.target.layer = layer;
        face.rightEye.target.layer = layer;
        face.mouth.target.layer = layer;
    }

    /// <summary>
    /// The activeInHierarchy guard makes repeated calls no-ops, so CameraManager is asked to switch
    /// only once. Characters without a gamePlayer just activate their camera object.
    /// </summary>
    public void EnablePersonalCamera()
    {
        if (!personalCamera.gameObject.activeInHierarchy)
        {
            personalCamera.gameObject.SetActive(true);

            if (gamePlayer != null)
            {
                CameraManager.GetInstance().ChangeToCamera(personalCamera);
            }
        }
    }

    /// <summary>
    /// The null check covers a camera already removed by DestroyPersonalCamera, because Unity's ==
    /// null is true for destroyed objects.
    /// </summary>
    public void DisablePersonalCamera()
    {
        if (personalCamera != null)
        {
            personalCamera.gameObject.SetActive(false);

            if (gamePlayer != null)
            {
                CameraManager.GetInstance().ResetCamera();
            }
        }
    }

    public void DestroyPersonalCamera()
    {
        if (personalCamera != null)
        {
            Destroy(personalCamera.gameObject);
        }
    }

    /// <summary>
    /// Splits the screen into quadrants by playerId in viewport coordinates, where y = 0 is the
    /// bottom: 0 is top-left, 1 top-right, 2 bottom-left and 3 bottom-right. Any other id leaves
    /// the rect unchanged. This needs gamePlayer to be set, and the camera's AudioListener is kept
    /// off.
    /// </summary>
    public void EnableIntroCamera(int id)
    {
        introCamera.gameObject.SetActive(true);
        introCamera.GetComponent<AudioListener>().enabled = false;
        introInfoLabel.gameObject.SetActive(true);
        transform.localRotation = Quaternion.identity;

        switch (gamePlayer.playerId)
        {
            case 0:
                introCamera.rect = new Rect(0f, 0.5f, 0.5f, 0.5f);
                break;
            case 1:
                introCamera.rect = new Rect(0.5f, 0.5f, 0.5f, 0.5f);
                break;
            case 2:
                introCamera.rect = new Rect(0f, 0f, 0.5f, 0.5f);
                break;
            case 3:
                introCamera.rect = new Rect(0.5f, 0f, 0.5f, 0.5f);
                break;
        }
    }

    /// <summary>
    /// The rank icon is hidden only when introInfoLabel still exists, and both sit under the
    /// introCamera check.
    /// </summary>
    public void DisableIntroCamera()
    {
        if (introCamera != null)
        {
            introCamera.gameObject.SetActive(false);
            introCamera.GetComponent<AudioListener>().enabled = false;

            if (introInfoLabel != null)
            {
                introInfoLabel.gameObject.SetActive(false);
                rankIcon.gameObject.SetActive(false);
            }
        }
    }

    public void DestroyIntroCamera()
    {
        if (introCamera != null)
        {
            Destroy(introCamera.gameObject);

            if (introInfoLabel != null)
            {
                Destroy(introInfoLabel.gameObject);
                Destroy(rankIcon.gameObject);
            }
        }
    }

    /// <summary>
    /// Called from Awake, so both cameras start off and are only turned on on demand.
    /// </summary>
    public void DisableAllCameras()
    {
        DisableIntroCamera();
        DisablePersonalCamera();
    }

    public void DestroyAllCameras()
    {
        DestroyIntroCamera();
        DestroyPersonalCamera();
    }

    public void DestroyNameLabel()
    {
        if (nameLabel != null)
        {
            Destroy(nameLabel.gameObject);
        }
    }

    // ==========================================================

    // jumps one tile forward

    public IEnumerator JumpTo(Vector3 targetPos)
    {
        // Stores the destination, turns to face it over 0.2 s and waits a random 0–0.3 s so
        // jumpers are out of step. It then sets the Jump clip speed and waits for the clip. The
        // translation itself is started separately by OnStartJumpMove.
        this.targetPos = targetPos;

        iTween.LookTo(gameObject, iTween.Hash(
            "time", 0.2f,
            "looktarget", targetPos,
            "easetype", iTween.EaseType.linear)
        );

        yield return new WaitForSeconds(UnityEngine.Random.Range(0f, 0.3f));

        switch (monkeyType)
        {
            case MonkeyType.ORANGUTAN:
            animation["Jump"].speed = 0.6f;
            break;
            default:
            animation["Jump"].speed = 0.75f;
            break;
        }

        animManager.PlayAnim("Jump");
        while (animManager.isAnimating)
        {
            yield return null;
        }
    }

    /// <summary>
    /// The move duration is a per-type base divided by the clip speed that JumpTo set, so a slower
    /// clip stretches the travel. Example: an orangutan at speed 0.6 takes 0.65 / 0.6 ≈ 1.08 s, and
    /// a chimp at 0.75 takes 0.58 / 0.75 ≈ 0.77 s. Types not listed keep the 0.75 base.
    /// </summary>
    public void OnStartJumpMove()
    {
        float time = 0.75f / animation["Jump"].speed;

        switch (monkeyType)
        {
            case MonkeyType.MONKEY:
            time = 0.8f / animation["Jump"].speed;
            break;
            case MonkeyType.CHIMP:
            time = 0.58f / animation["Jump"].speed;
            break;
            case MonkeyType.ORANGUTAN:
            time = 0.65f / animation["Jump"].speed;
            break;
            case MonkeyType.GORILLA:
            time = 0.7f / animation["Jump"].speed;
            break;
        }

        StartCoroutine(soundManager.OnJump());

        iTween.MoveTo(gameObject, iTween.Hash(
            "time", time,
            "position", this.targetPos,
            "easetype", iTween.EaseType.linear)
        );
    }

    /// <summary>
    /// Raised by OnMoveTiles; the null check in OnMoveTiles avoids a NullReferenceException when
    /// there are no subscribers.
    /// </summary>
    public event Action onMoveTilesDown;

    public void OnMoveTiles()
    {
        if (onMoveTilesDown != null)
        {
            onMoveTilesDown();
        }
    }

    /// <summary>
    /// Single-colour form: no gradient, and Color.clear as the unused second colour.
    /// </summary>
    public void ShowMessage(string text, Color col)
    {
        ShowMessage(text, col, Color.clear, false);
    }

    public void ShowMessage(string text, Color col, Color col2, bool useGradient)
    {
        message.gameObject.SetActive(true);
        message.Play(text, col, col2, useGradient);
    }

    public void HideMessage()
    {
        if (message != null)
        {
            message.gameObject.SetActive(false);
        }
    }

    public IEnumerator Pass()
    {
        EnablePersonalCamera();
        ChangeExpression(EyeType.SURPRISE, MouthType.SAD);
        animManager.PlayAnim("Shrug");
        while (animManager.isAnimating)
        {
            yield return null;
        }
    }

    public void OnChangeExpression()
    {
        ShowQueuedExpression();
    }

    /// <summary>
    /// Returns at once if another clip is playing, so the stumble never cuts into it.
    /// </summary>
    public IEnumerator CaveTapBack()
    {
        if (animManager.isAnimating) yield break;

        ChangeExpression(EyeType.SCRUNCH, MouthType.FEAR);
        animManager.PlayAnim("Stumble");
        while (animManager.isAnimating)
        {
            yield return null;
        }
    }

    /// <summary>
    /// Two phases in sequence: a fearful knockback, then a gritted-teeth GetUp once the first clip
    /// finishes.
    /// </summary>
    public IEnumerator CaveKnockback()
    {
        if (animManager.isAnimating) yield break;

        ChangeExpression(EyeType.SCRUNCH, MouthType.FEAR);
        animManager.PlayAnim("Knockback");
        while (animManager.isAnimating)
        {
            yield return null;
        }

        ChangeExpression(EyeType.ANGRY_THIN, MouthType.GRITTED);
        animManager.PlayAnim("GetUp");
        while (animManager.isAnimating)
        {
            yield return null;
        }
    }

    public IEnumerator LookDown()
    {
        ChangeExpression(EyeType.LOOK_DOWN, MouthType.WRY);
        animManager.PlayAnim("LookDown");
        while (animManager.isAnimating)
        {
            yield return null;
        }
    }

    /// <summary>
    /// Plays the shield sound on this object's AudioSource; the shield object itself is made in
    /// OnCreateShield.
    /// </summary>
    public IEnumerator GainShield()
    {
        audio.clip = BonusManager.GetInstance().shieldSound;
        audio.Play();

        animation["GainShield"].speed = 1.6f;
        animManager.PlayAnim("GainShield");
        while (animManager.isAnimating)
        {
            yield return null;
        }
    }
    public void OnCreateShield()
    {
        itemManager.CreateShield();
    }

    /// <summary>
    /// Clearing isReturnToIdle holds the shield pose after the clip; EndShield and EndShieldAbove
    /// set it back to true. This call does not wait for the clip.
    /// </summary>
    public void DoShieldProtect()
    {
        animManager.isReturnToIdle = false;
        animManager.PlayAnim("ShieldStart");
    }

    public void DoShieldProtectAbove()
    {
        animManager.isReturnToIdle = false;
        animManager.PlayAnim("ShieldAboveStart");
    }

    public IEnumerator DoShieldImpact()
    {
        animManager.isReturnToIdle = false;
        animManager.PlayAnim("ShieldImpact");
        while (animManager.isAnimating)
        {
            yield return null;
        }
    }

    public IEnumerator EndShield()
    {
        animManager.isReturnToIdle = true;
        animManager.PlayAnim("ShieldEnd");
        while (animManager.isAnimating)
        {
            yield return null;
        }
    }

    public IEnumerator EndShieldAbove()
    {
        animManager.isReturnToIdle = true;
        animManager.PlayAnim("ShieldAboveEnd");
        while (animManager.isAnimating)
        {
            yield return null;
        }
    }

    public void ShowBloodSplat()
    {
    }

    /// <summary>
    /// Every Knockback overload ends in the (bool, float, bool, bool) version. A speed of -1 there
    /// means a random speed, the last flag defaults to true, and this form first turns toward
    /// faceDir.
    /// </summary>
    public IEnumerator Knockback(bool isReturnToIdle, Transform faceDir, bool isBloodSplat)
    {
        yield return StartCoroutine(Knockback(isReturnToIdle, faceDir, isBloodSplat, true));
    }

    public IEnumerator Knockback(bool isReturnToIdle, Transform faceDir, bool isBloodSplat, bool isEnablePersonalCam)
    {
        transform.LookAt(faceDir);
        yield return StartCoroutine(Knockback(isReturnToIdle, isBloodSplat, isEnablePersonalCam));
    }

    public IEnumerator Knockback(bool isReturnToIdle)
    {
        yield return StartCoroutine(Knockback(isReturnToIdle, false, true));
    }

    public IEnumerator Knockback(bool isReturnToIdle, bool isBloodSplat)
    {
        // The int -1 converts to float, so this resolves to the speed overload and asks for a
        // random speed.
        yield return StartCoroutine(Knockback(isReturnToIdle, -1, isBloodSplat, true));
    }

    public IEnumerator Knockback(bool isReturnToIdle, bool isBloodSplat, bool isEnablePersonalCam)
    {
        yield return StartCoroutine(Knockback(isReturnToIdle, -1, isBloodSplat, isEnablePersonalCam));
    }

    public IEnumerator Knockback(bool isReturnToIdle, float speed)
    {
        yield return StartCoroutine(Knockback(isReturnToIdle, speed, false, true));
    }

    public IEnumerator Knockback(bool isReturnToIdle, float speed, bool isEnablePersonalCam)
    {
        yield return StartCoroutine(Knockback(isReturnToIdle, speed, false, isEnablePersonalCam));
    }

    /// <summary>
    /// A negative speed picks a random clip speed from 1 to 1.3. For a fatal hit, non-training
    /// players get the death sound and the personal camera, and the whole game drops to 0.3 time
    /// scale until the clip ends. Health is read again afterwards: a dead character closes its eyes
    /// and waits one second at normal time scale before its bonuses are removed.
    /// </summary>
    public IEnumerator Knockback(bool isReturnToIdle, float speed, bool isBloodSplat, bool isEnablePersonalCam)
    {
        animManager.isReturnToIdle = isReturnToIdle;
        ChangeExpression(EyeType.SCRUNCH, MouthType.WIDE);
        animation["Knockback"].speed = speed < 0 ? UnityEngine.Random.Range(1f, 1.3f) : speed;
        animManager.PlayAnim("Knockback");

        if (gamePlayer.health <= 0)
        {
            if (gamePlayer.ai != AIIntelligence.TRAINING)
            {
                soundManager.OnDie();
            }

            if (gamePlayer.ai != AIIntelligence.TRAINING && isEnablePersonalCam)
            {
                EnablePersonalCamera();
            }

            UpdateTimeScale(0.3f);
        }
        else
        {
            soundManager.OnKnockback();
        }

        while (animManager.isAnimating)
        {
            yield return null;
        }

        // The time scale is restored after both the lethal and non-lethal branches; only the
        // lethal branch changed it.
        UpdateTimeScale(1f);

        if (gamePlayer.health <= 0)
        {
            ChangeExpression(EyeType.CLOSED, MouthType.FEAR);
            yield return new WaitForSeconds(1f);
            gamePlayer.RemoveBonuses();
        }
    }

    /// <summary>
    /// Characters below 30 health look afraid and the others look angry. The GetUp speed is 1.3
    /// minus (100 - health) / 200. For a floating health of 40 that gives 1.3 - 0.3 = 1.0; with
    /// integer health the division truncates, so any value from 1 to 100 gives 1.3.
    /// </summary>
    public IEnumerator Getup()
    {
        if (gamePlayer.health < 30)
        {
            ChangeExpression(EyeType.AFRAID, MouthType.FEAR);
        }
        else
        {
            ChangeExpression(EyeType.ANGRY_THIN, MouthType.GRITTED);
        }

        animation["GetUp"].speed = 1.3f - ((100 - gamePlayer.health) / 200);
        animManager.PlayAnim("GetUp");
        while (animManager.isAnimating)
        {
            yield return null;
        }
    }

    public IEnumerator Stumble()
    {
        animation["Stumble"].speed = 1.1f;
        animManager.PlayAnim("Stumble");
        while (animManager.isAnimating)
        {
            yield return null;
        }
    }

    public void OnEndStumbleBack()
    {
        face.ChangeExpression(EyeType.ANGRY_THIN, MouthType.GRITTED);
    }

    /// <summary>
    /// Changes the global time scale for the whole game. The physics step is scaled too, so physics
    /// runs at the same rate per real second: at 0.3 the fixed step becomes 0.006 s.
    /// </summary>
    public void UpdateTimeScale(float timeScale)
    {
        Time.timeScale = timeScale;
        Time.fixedDeltaTime = 0.02f * Time.timeScale;
    }

    // ==========================================================
    // shotgun
    // ==========================================================

    public IEnumerator DoShotgun()
    {
        // isReturnToIdle stays false through reveal, fire and reload so the weapon pose holds
        // between clips; only DoShotgunHolster sets it back to true.
        animManager.isReturnToIdle = false;
        animation["ShotgunReveal"].speed = 1.3f;
        animManager.PlayAnim("ShotgunReveal");
        while (animManager.isAnimating)
        {
            yield return null;
        }
    }

    public IEnumerator DoShotgunFire(float speed)
    {
        animManager.isReturnToIdle = false;
        animManager.PlayAnim("ShotgunShoot");
        while (animManager.isAnimating)
        {
            yield return null;
        }
    }

    public IEnumerator DoShotgunReload()
    {
        itemManager.shotgun.GetComponent<ShotgunObj>().Reload();
        animManager.isReturnToIdle = false;
        animManager.PlayAnim("ShotgunReload");
        while (animManager.isAnimating)
        {
            yield return null;
        }
    }

    public IEnumerator DoShotgunHolster()
    {
        UnityEngine.Debug.Log("BMonkey.DoShotgunHolster");
        animManager.isReturnToIdle = true;
        animation["ShotgunHolster"].speed = 1.2f;
        animManager.PlayAnim("ShotgunHolster");
        while (animManager.isAnimating)
        {
            yield return null;
        }
    }

    public void OnCreateShotgun()
    {
        ShowQueuedExpression();
        itemManager.OnCreateShotgun();
    }

    public void OnPrepShotgun()
    {
        Shotgun.PrepShot();
    }

    /// <summary>
    /// The shot routine runs on this component, so it stops if this character is deactivated or
    /// destroyed. By contrast, OnMaceImpact runs its routine on JobManager.
    /// </summary>
    public void OnFireShotgun()
    {
        StartCoroutine(Shotgun.ApplyShot());
    }

    public void OnFiredShotgun()
    {
        Shotgun.PrepShot();
    }

    public void OnDestroyShotgun()
    {
        itemManager.OnRemoveShotgun();
    }

    // ==========================================================

    public IEnumerator DoBananaBombs()
    {
        animManager.PlayAnim("BananaBombs");
        while (animManager.isAnimating)
        {
            yield return null;
        }
        GetComponent<BananaManager>().DestroyBananas();
    }

    public void OnCreateBananas()
    {
        GetComponent<BananaManager>().CreateBananas();
    }

    public void OnFireBananaBombs()
    {
        StartCoroutine(BananaBombs.Activate());
    }

    // ==========================================================

    public IEnumerator DoGatlingGun()
    {
        animManager.PlayAnim("GatlingGun");
        while (animManager.isAnimating)
        {
            yield return null;
        }
    }

    public void OnCreateGatlingGun()
    {
        ChangeExpression(EyeType.ANGRY_THIN, MouthType.GRIN);
        itemManager.OnCreateGatlingGun();
    }

    /// <summary>
    /// Spins up the gun's own clip at double speed, separate from the character's animation.
    /// </summary>
    public void OnStartGatlingGun()
    {
        itemManager.gatlingGun.animation["Take 001"].speed = 2;
        itemManager.gatlingGun.animation.Play();
        ChangeExpression(EyeType.ANGRY_THIN, MouthType.GRIN);
    }

    public void OnFireGatlingGun()
    {
        ChangeExpression(EyeType.SCRUNCH, MouthType.WIDE);
        // BroadcastMessage sends the call to the gun object and all its children.
        itemManager.gatlingGun.BroadcastMessage("OnFireSpecialWeapon");
        StartCoroutine(GatlingGun.Activate());
    }

    public void OnStopGatlingGun()
    {
        itemManager.gatlingGun.BroadcastMessage("OnStopSpecialWeapon");
        ChangeExpression(EyeType.ANGRY_THIN, MouthType.SMILE);
    }

    public void OnDestroyGatlingGun()
    {
        itemManager.OnDestroyGatlingGun();
    }

    // ==========================================================

    public IEnumerator DoMace(bool hasMace)
    {
        animation["MaceReveal"].speed = 1.7f;
        animManager.PlayAnim("MaceReveal");
        while (animManager.isAnimating)
        {
            yield return null;
        }
    }

    public IEnumerator UnsheathMace()
    {
        // Unsheath runs only when a mace already exists; the unsheath clip plays either way.
        if (itemManager.mace != null)
        {
            itemManager.mace.GetComponent<MaceObj>().Unsheath();
        }

        animManager.isReturnToIdle = false;
        animation["MaceUnsheath"].speed = 1.4f;
        animManager.PlayAnim("MaceUnsheath");
        while (animManager.isAnimating)
        {
            yield return null;
        }
    }

    public IEnumerator SheathMace()
    {
        animManager.isReturnToIdle = true;
        animation["MaceSheath"].speed = 1.4f;
        animManager.PlayAnim("MaceSheath");
        while (animManager.isAnimating)
        {
            yield return null;
        }
    }

    public IEnumerator UseMace()
    {
        animation["MaceHit"].speed = 1f;
        animManager.PlayAnim("MaceHit");
        while (animManager.isAnimating)
        {
            yield return null;
        }
    }

    public IEnumerator UseMaceBlocked()
    {
        animManager.PlayAnim("MaceRebound");
        while (animManager.isAnimating)
        {
            yield return null;
        }
    }

    /// <summary>
    /// Creates the mace, unsheaths it when creation succeeded, and moves it to the second
    /// right-hand bone through OnMaceUnsheath.
    /// </summary>
    public void OnCreateMace()
    {
        UnityEngine.Debug.Log("OnCreateMace");
        ShowQueuedExpression();
        itemManager.OnCreateMace();
        UnityEngine.Debug.Log("---itemManager.mace:" + itemManager.mace);
        if (itemManager.mace != null)
        {
            itemManager.mace.GetComponent<MaceObj>().Unsheath();
        }
        OnMaceUnsheath();
    }

    public void OnMaceSwing()
    {
        itemManager.mace.GetComponent<MaceObj>().Strike();
    }

    public void OnMaceImpact()
    {
        ShowQueuedExpression();

        // Started on JobManager rather than this object, so the impact routine does not depend on
        // this character staying active.
        JobManager.instance.StartCoroutine(Mace.ApplyImpact());
    }

    public void OnMaceSheath()
    {
        // Reparents the mace's grandparent, so the whole pivot that holds the mace moves to the
        // spine bone.
        itemManager.mace.transform.parent.parent = GetBodyPart(BodyPart.SPINE);
    }

    public void OnMaceUnsheath()
    {
        itemManager.mace.transform.parent.parent = GetBodyPart(BodyPart.RIGHT_HAND2);
    }

    public void OnMaceTailToHand()
    {
        itemManager.mace.transform.parent.parent = GetBodyPart(BodyPart.RIGHT_HAND2);
    }

    public IEnumerator DoShockwave()
    {
        animation["Shockwave"].speed = 1;
        animManager.PlayAnim("Shockwave");
        while (animManager.isAnimating)
        {
            yield return null;
        }
    }

    /// <summary>
    /// The orangutan builds the effect on its left hand and every other type on its right hand.
    /// </summary>
    public void OnShockwaveStart()
    {
        if (monkeyType == MonkeyType.ORANGUTAN)
        {
            Shockwave.ShowBuildEffect(this, leftHand);
        }
        else
        {
            Shockwave.ShowBuildEffect(this, rightHand);
        }
    }

    public void OnShockwaveChangeCamera()
    {
        // Changes the speed of the running Shockwave clip mid-play: 1.5 from the camera change and
        // 0.5 from the strike.
        animation["Shockwave"].speed = 1.5f;
        Shockwave.ChangeCamera();
    }

    public void OnShockwaveStrike()
    {
        animation["Shockwave"].speed = 0.5f;
        Shockwave.ShowStrikeEffects();
    }

    // ==========================================================

    public IEnumerator DoSmackdown()
    {
        animation["Smackdown"].speed = 0.7f;
        animManager.PlayAnim("Smackdown");
        while (animManager.isAnimating)
        {
            yield return null;
        }
    }

    public void OnSmackdownStart()
    {

        Smackdown.ShowBuildEffect(this, rightHand);
    }

    public void OnSmackdownStrike()
    {

        Smackdown.ShowStrikeEffects();
    }

    // ==========================================================

    public IEnumerator DoCleanse()
    {
        animation["Cleanse"].speed = 1.2f;
        animManager.PlayAnim("Cleanse");
        while (animManager.isAnimating)
        {
            yield return null;
        }
    }

    public void OnCleanseDo()
    {
        Cleanse.ShowEffect();
    }

    public IEnumerator DoLightning()
    {
        animation["Lightning"].speed = 1.2f;
        animManager.PlayAnim("Lightning");
        while (animManager.isAnimating)
        {
            yield return null;
        }
    }

    public void OnLightningStart()
    {
        ShowQueuedExpression();

        // The build effect is given both hand bones.
        Lightning.ShowBuildEffect(this, GetBodyPart(BodyPart.LEFT_HAND), GetBodyPart(BodyPart.RIGHT_HAND));
    }

    public void OnLightningActivate()
    {
        ShowQueuedExpression();

        StartCoroutine(Lightning.ShowStrikeEffects());
    }


    // ==========================================================

    public IEnumerator DoMeteor()
    {
        animManager.PlayAnim("Meteor");
        while (animManager.isAnimating)
        {
            yield return null;
        }
    }

    public void OnMeteorStart()
    {
        ShowQueuedExpression();

        Meteor.ShowBuildEffect(this, GetBodyPart(BodyPart.LEFT_HAND), GetBodyPart(BodyPart.RIGHT_HAND));
    }

    public void OnMeteorActivate()
    {
        // Goes to the face directly, so unlike ShowQueuedExpression it is not skipped while the
        // SLEEP bonus is active.
        face.ShowQueuedExpression();
        StartCoroutine(Meteor.ShowStrike());
    }

    public IEnumerator DoVanish()
    {
        ChangeExpression(EyeType.ANGRY_THIN, MouthType.WRY);
        animation["Vanish"].speed = 1.1f;
        animManager.PlayAnim("Vanish");
        while (animManager.isAnimating)
        {
            yield return null;
        }
    }

    public void OnVanishSmoke()
    {
        Vanish.ShowEffect(this);
    }

    /// <summary>
    /// Turns off the body and shadow renderers and the addons instead of deactivating the object,
    /// so coroutines on this component keep running.
    /// </summary>
    public void Hide()
    {
        mainBody.renderer.enabled = false;
        shadow.renderer.enabled = false;
        nameLabel.gameObject.SetActive(false);
        message.gameObject.SetActive(true);
        mainOutfit.HideActiveAddons();
        face.Hide();
    }

    public void Show()
    {

        face.Show();
        mainBody.renderer.enabled = true;
        shadow.renderer.enabled = true;
        nameLabel.gameObject.SetActive(true);
        message.gameObject.SetActive(false);
        mainOutfit.ShowActiveAddons();
        // Show also puts the die away, reparenting it under the name label.
        HideDie();
    }


    /// <summary>
    /// Swaps the body shader by the BERSERKER bonus. The body's sharedMaterial is also assigned to
    /// every addon in RefreshAddon, so addons change shader with it. The copy face follows the body
    /// shader only while the player is alive.
    /// </summary>
    public void RefreshShaders()
    {

        if (gamePlayer != null && gamePlayer.HasBonus(BonusType.BERSERKER))
        {
            mainBody.renderer.sharedMaterial.shader = Shader.Find("VertexLit");
        }
        else
        {
            mainBody.renderer.sharedMaterial.shader = Shader.Find("Mobile/Diffuse");
        }

        if (gamePlayer != null)
        {
            if (gamePlayer.health > 0)
            {
                if (face.copyFace.gameObject != null)
                {
                    face.copyFace.gameObject.renderer.sharedMaterial.shader = mainBody.renderer.sharedMaterial.shader;
                }
            }
        }
    }

    public IEnumerator Channel()
    {
        animation["Channel"].speed = 1.2f;
        animManager.PlayAnim("Channel");
        while (animManager.isAnimating)
        {
            yield return null;
        }
    }

    /// <summary>
    /// Only HEALTH and EXTRA_JUMP as the last bonus start an effect; any other bonus does nothing
    /// here.
    /// </summary>
    public void OnChannelStart()
    {
        switch (gamePlayer.lastBonus)
        {
            case BonusType.HEALTH:
                ShowQueuedExpression();
                Health.ShowEffect(gamePlayer);
                break;
            case BonusType.EXTRA_JUMP:
                ShowQueuedExpression();
                ExtraJump.ShowEffect(gamePlayer);
                break;
        }
    }

    public void OnChannelEnd()
    {
        ChangeExpression(EyeType.DEFAULT, MouthType.SMILE);
    }

    public IEnumerator DoBerserker()
    {
        animation["Berserker"].speed = 1.1f;
        animManager.PlayAnim("Berserker");
        while (animManager.isAnimating)
        {
            yield return null;
        }
    }

    public void OnBerserkerStart()
    {
        ShowQueuedExpression();
        Berserker.ShowEffect(this);
    }

    // sleep

    public IEnumerator CastSleep()
    {
        animation["CastSleep"].speed = 1.2f;
        animManager.PlayAnim("CastSleep");
        while (animManager.isAnimating)
        {
            yield return null;
        }
    }

    public void OnCastSleep()
    {
        Sleep.ApplyEffect();
    }

    /// <summary>
    /// Rewinds and plays Sleep at normal speed. OnSleepLoop later sets the speed to 0 to hold the
    /// pose, and CompleteSleepLoop cross-fades to Idle over 0.6 s.
    /// </summary>
    public void ReceiveSleep()
    {
        animation["Sleep"].time = 0;
        animation["Sleep"].speed = 1;
        animManager.PlayAnim("Sleep");
    }

    public void OnSleepLoop()
    {
        UnityEngine.Debug.Log("BMonkey.OnSleepLoop");
        animation["Sleep"].speed = 0;
    }

    public void CompleteSleepLoop()
    {
        animation.Blend("Idle", 1, 0.6f);
    }

    public IEnumerator BlowDart(GamePlayer targetPlayer)
    {
        // ChangeEyes reads gamePlayer without a null check, so this needs a character with a
        // player.
        ChangeEyes(EyeType.ANGRY_THIN);
        transform.LookAt(targetPlayer.character.transform);
        animation["BlowDart"].speed = 1.2f;
        animManager.PlayAnim("BlowDart");
        while (animManager.isAnimating)
        {
            yield return null;
        }
    }

    public void OnCreateBlowPipe()
    {
        itemManager.CreateBlowPipe();
        Poison.DoTargetReaction();
    }

    public void OnStartBlow()
    {
        itemManager.blowPipe.audio.Play();
        ChangeExpression(EyeType.SCRUNCH, MouthType.OH);
    }

    public void OnEndBlow()
    {
        face.ResetLook();
    }

    public void OnCreateDart()
    {
        // The new dart is handed straight to Poison's routine, which runs on this component.
        StartCoroutine(Poison.BlowDart(itemManager.CreateDart()));
    }

    public void OnDestroyBlowPipe()
    {
        itemManager.DestroyBlowPipe();
    }

    public IEnumerator DoFrustration()
    {
        ChangeExpression(EyeType.SCRUNCH, MouthType.GRITTED);
        animManager.PlayAnim("Frustration");
        while (animManager.isAnimating)
        {
            yield return null;
        }
    }

    /// <summary>
    /// Fire-and-forget form; the coroutine form can post OnActionComplete when the clip has
    /// finished, so listeners wait for it.
    /// </summary>
    public void DoChuckle()
    {
        StartCoroutine(DoChuckle(false));
    }

    public IEnumerator DoChuckle(bool isSendMessage)
    {
        soundManager.OnLaugh();
        ChangeExpression(EyeType.CLOSED, MouthType.GRIN);
        animManager.PlayAnim("Chuckle");
        while (animManager.isAnimating)
        {
            yield return null;
        }
        if (isSendMessage)
        {
            Messenger.postMessage(GameMessageType.OnActionComplete);
        }
    }

    public void DoSmallCelebrate(int soundType)
    {
        StartCoroutine(DoSmallCelebrate(soundType, false));
    }

    public IEnumerator DoSmallCelebrate(int soundType, bool isSendMessage)
    {
        // 0 plays the short cheer, 1 the full cheer, and any other value plays no sound.
        if (soundType == 0)
        {
            soundManager.OnCelebrateShort();
        }
        else if (soundType == 1)
        {
            soundManager.OnCelebrate();
        }
        ChangeExpression(EyeType.CLOSED, MouthType.LAUGH);
        animManager.PlayAnim("SmallCelebrate2");
        while (animManager.isAnimating)
        {
            yield return null;
        }
        if (isSendMessage)
        {
            Messenger.postMessage(GameMessageType.OnActionComplete);
        }
    }

    // ==========================================================
    // expressions
    // ==========================================================

    public void ChangeExpression(EyeType eyes, MouthType mouth)
    {
        // Characters without a player always change expression; a character holding the SLEEP
        // bonus keeps its current face.
        if (gamePlayer != null)
        {
            if (!gamePlayer.HasBonus(BonusType.SLEEP))
            {
                face.ChangeExpression(eyes, mouth);
            }
        }
        else
        {
            face.ChangeExpression(eyes, mouth);
        }
    }

    public void ShowQueuedExpression()
    {
        if (gamePlayer != null)
        {
            if (!gamePlayer.HasBonus(BonusType.SLEEP))
            {
                face.ShowQueuedExpression();
            }
        }
        else
        {
            face.ShowQueuedExpression();
        }
    }

    /// <summary>
    /// Same sleep rule as ChangeExpression, but with no null check, so gamePlayer must be set.
    /// </summary>
    public void ChangeEyes(EyeType eyes)
    {
        if (!gamePlayer.HasBonus(BonusType.SLEEP))
        {
            face.ChangeEyes(eyes);
        }
    }

    public void ChangeMouth(MouthType mouth)
    {
        if (!gamePlayer.HasBonus(BonusType.SLEEP))
        {
            face.ChangeMouth(mouth);
        }
    }

    //======================================================================
    //intro
    //======================================================================

    public IEnumerator FaceDir(Transform target)
    {
        animManager.PlayAnim("ShuffleRight");
        iTween.LookTo(gameObject, iTween.Hash(
            "looktarget", target,
            "time", 2f,
            "easetype", iTween.EaseType.linear)
        );

        // iTween.Count counts every tween on this object, so the wait also lasts through any move
        // tween running at the same time.
        while (iTween.Count(gameObject) > 0)
        {
            yield return null;
        }
    }


    //======================================================================
    //die roll
    //======================================================================

    public IEnumerator RollDie(int targetNum)
    {
        // The die is attached to the character, turned to face the main camera, and then given a
        // fixed extra rotation for targetNum 0–5. RotateFrom starts it at a random offset and
        // turns it back to that orientation, so the spin always settles on the chosen pose. Values
        // outside 0–5 settle facing the camera.
        die.transform.localScale = Vector3.one * 2;
        die.transform.parent = gameObject.transform;

        die.SetActive(true);
        die.transform.forward = Camera.main.transform.forward;

        switch (targetNum)
        {
            case 0: die.transform.Rotate(new Vector3(0, 270, 0)); break;
            case 1: die.transform.Rotate(new Vector3(0, 270, 270)); break;
            case 2: die.transform.Rotate(new Vector3(0, 0, 0)); break;
            case 3: die.transform.Rotate(new Vector3(0, 180, 0)); break;
            case 4: die.transform.Rotate(new Vector3(0, 270, 90)); break;
            case 5: die.transform.Rotate(new Vector3(0, 90, 0)); break;
        }

        soundManager.PlayClip(BonusManager.GetInstance().diceSound);

        iTween.PunchScale(die, Vector3.one * 1.4f, 0.6f);
        iTween.RotateFrom(die, iTween.Hash(
            "time", 0.8f,
            "islocal", true,
            "x", UnityEngine.Random.Range(-360, 360),
            "y", UnityEngine.Random.Range(-360, 360),
            "z", UnityEngine.Random.Range(-360, 360))
        );

        while (iTween.Count(die) > 0)
        {
            yield return null;
        }
    }

    public void HideDie()
    {
        if (die != null)
        {
            // Parked under the name label, so nameLabel must exist when die does.
            die.transform.parent = nameLabel.transform;
            die.SetActive(false);
        }
    }

    // ==========================================================
    // Punch Monkeys off tile
    // ==========================================================

    public IEnumerator Shove(GamePlayer opp)
    {
        // The opponent is stored so that OnPushedOffTile, called later, knows whom to move and
        // damage.
        shovee = opp;
        ChangeExpression(EyeType.DEFAULT, MouthType.GRITTED);
        opp.character.ChangeExpression(EyeType.AFRAID, MouthType.OH);
        animation["Shove"].speed = 1.2f;
        animManager.PlayAnim("Shove");
        while (animManager.isAnimating)
        {
            yield return null;
        }
    }

    public IEnumerator PunchLeft(GamePlayer opp)
    {
        shovee = opp;
        ChangeExpression(EyeType.LOOK_LEFT, MouthType.GRITTED);
        opp.character.ChangeExpression(EyeType.LOOK_RIGHT, MouthType.OH);
        animation["PunchToLeft"].speed = 1.2f;
        animManager.PlayAnim("PunchToLeft");
        while (animManager.isAnimating)
        {
            yield return null;
        }
    }

    public IEnumerator PunchRight(GamePlayer opp)
    {
        shovee = opp;
        ChangeExpression(EyeType.LOOK_RIGHT, MouthType.GRITTED);
        opp.character.ChangeExpression(EyeType.LOOK_LEFT, MouthType.OH);
        animation["PunchToRight"].speed = 1.2f;
        animManager.PlayAnim("PunchToRight");
        while (animManager.isAnimating)
        {
            yield return null;
        }
    }

    public IEnumerator WalkToCentreOfTile()
    {
        animation["Hop"].speed = 1.2f;
        animManager.PlayAnim("Hop");
        ChangeExpression(EyeType.ANGRY_THIN, MouthType.GRIN);

        // The tile position is read before the hop, and the character snaps there once the clip
        // ends, keeping its height.
        Vector2 tilePos = Arena.GetInstance().GetTilePosition(gamePlayer.x, gamePlayer.y);

        while (animManager.isAnimating)
        {
            yield return null;
        }

        transform.position = new Vector3(tilePos.x, gameObject.transform.position.y, tilePos.y);
        animManager.PlayAnim("Idle");
    }

    public IEnumerator OnPushedOffTile()
    {
        soundManager.OnPunched();

        // The shovee's facing picks the grid step: 0 is y - 1, 90 is x + 1, 180 is y + 1 and 270
        // is x - 1. Any other value leaves the shovee in place.
        switch (shovee.dir)
        {
            case 0: shovee.y--; break;
            case 90: shovee.x++; break;
            case 180: shovee.y++; break;
            case 270: shovee.x--; break;
        }

        bool isDead;

        // Leaving the board costs 100 health; staying on it costs 10 and slides the shovee to the
        // new tile over 0.8 s. RemoveHealth's result decides whether a GetUp follows the
        // knockback.
        if (shovee.CheckOutOfBounds())
        {
            isDead = shovee.RemoveHealth(100, gamePlayer.playerId);
        }
        else
        {
            isDead = shovee.RemoveHealth(10, gamePlayer.playerId);

            Vector2 tilePos = Arena.GetInstance().GetTilePosition(shovee.x, shovee.y);
            iTween.MoveTo(shovee.character.gameObject, new Vector3(tilePos.x, shovee.character.transform.position.y, tilePos.y), 0.8f);
        }

        // Run on JobManager, so the shovee's reaction does not depend on this character's
        // component.
        yield return JobManager.instance.StartCoroutine(shovee.character.Knockback(false));
        if (!isDead)
        {
            yield return JobManager.instance.StartCoroutine(shovee.character.Getup());
        }
    }

    public IEnumerator Celebrate()
    {
        UnityEngine.Debug.Log("Celebrate");
        ChangeExpression(EyeType.CLOSED, MouthType.LAUGH);
        animManager.isReturnToIdle = false;

        string anim = string.Empty;
        UnityEngine.Debug.Log("---celebrationAnimName:" + celebrationAnimName);
        // A custom clip is looked up as "<monkeyName>@<anim>"; for example, monkeyName "X" with
        // "Dance" looks up "X@Dance". It is registered only when found, and the clip is then
        // played by its plain name.
        if (celebrationAnimName != string.Empty)
        {
            anim = celebrationAnimName;

            AnimationClip animClip = Jungle.GetInstance().wardrobe.GetAnimationByName((int)monkeyType, monkeyName + "@" + anim);
            UnityEngine.Debug.Log("---animClip:" + animClip);

            if (animClip != null)
            {
                animManager.AddVictoryAnim((int)monkeyType, animClip, false);
            }
        }
        else
        {
            anim = "SmallCelebrate2";
        }

        UnityEngine.Debug.Log("---anim:" + anim);
        animManager.PlayAnim(anim);
        EnablePersonalCamera();
        personalCamera.fieldOfView = 37;
        // The camera orbit lasts as long as the clip. The extra 0.4 s wait below lets it run on
        // briefly before it is stopped.
        personalCamera.GetComponent<PersonalCamera>().RotateAroundPlayer(4, 4, animation[anim].length, Vector3.up);

        while (animManager.isAnimating)
        {
            yield return null;
        }

        yield return new WaitForSeconds(0.4f);
        personalCamera.GetComponent<PersonalCamera>().StopMovement();
    }

    public void UpdateToTilePosition()
    {
        Vector2 tilePos = Arena.GetInstance().GetTilePosition(gamePlayer.x, gamePlayer.y);
        transform.position = new Vector3(tilePos.x, transform.position.y, tilePos.y);
    }

    public void OnUpdateMatColour(Color col)
    {
        mainBody.renderer.sharedMaterial.color = col;
    }

    // ==========================================================
    // body parts
    // ==========================================================

    public Transform GetBodyPart(BodyPart parent)
    {
        // Any part not listed returns null, and parenting to null puts an addon at the scene root.
        switch (parent)
        {
            case BodyPart.HEAD: return head;
            case BodyPart.LEFT_FOREARM: return leftForearm;
            case BodyPart.RIGHT_FOREARM: return rightForearm;
            case BodyPart.LEFT_HAND: return leftHand;
            case BodyPart.RIGHT_HAND: return rightHand;
            case BodyPart.RIGHT_HAND2: return rightHand2;
            case BodyPart.SPINE: return spine;
            case BodyPart.PELVIS: return pelvis;
        }
        return null;
    }

    // ==========================================================
    // texture
    // ==========================================================

    public void SetOutfit(Outfit outfit)
    {
        // Stores the given reference without copying, so later changes to that Outfit also change
        // this character.
        mainOutfit = outfit;
    }

    public void CreateOutfitFromData(string[] itemList)
    {
        mainOutfit = new Outfit();
        mainOutfit.LoadData(itemList);
    }

    public void ResetPreviewOutfit()
    {
        isPreviewingOutfit = false;
        previewOutfit.Clear(true);
    }

    // ==========================================================
    // outfits
    // ==========================================================

    public void RefreshCharacter()
    {
        RefreshCharacter(false);
    }

    /// <summary>
    /// Order matters here. The flags are reset, then addons and the painted outfit are rebuilt, and
    /// painting may clear the flags. The default eyes and mouth then follow the final flags. An
    /// empty outfit that is not forced keeps both flags true.
    /// </summary>
    public void RefreshCharacter(bool isForce)
    {
        isShowEyes = true;
        isShowMouth = true;
        RefreshAddon();
        RefreshOutfit(isForce);

        face.SetDefaultEyes(isShowEyes);
        face.SetDefaultMouth(isShowMouth);
    }

    public void RefreshAddon()
    {
        if (isPreviewingOutfit)
        {
            RefreshAddon(previewOutfit);
        }
        else if (isEmptyOutfit)
        {
            RefreshAddon(emptyOutfit);
        }
        else
        {
            RefreshAddon(mainOutfit);
        }
    }

    /// <summary>
    /// Destroys the outfit's previous addons, then makes one object for each item whose id is not
    /// -1. Each is parented to its bone at zero local offset and given the body's shared material,
    /// so colour and shader changes reach it. Only the root object gets the player's layer.
    /// </summary>
    public void RefreshAddon(Outfit outfit)
    {
        outfit.DestroyActiveAddons();

        for (int i = 0; i < outfit.addons.Count; i++)
        {
            AddonItem item = outfit.addons[i];
            if (item.id != -1)
            {
                GameObject go = Instantiate(item.prefab) as GameObject;
                if (gamePlayer != null)
                {
                    go.layer = gamePlayer.playerId + 20;
                }
                go.transform.parent = GetBodyPart(item.parentNode);
                go.transform.localPosition = Vector3.zero;
                go.transform.localRotation = Quaternion.identity;

                go.renderer.sharedMaterial = mainBody.renderer.sharedMaterial;
                go.renderer.useLightProbes = true;
                outfit.AddActiveAddon(go);
            }
        }
    }

    public void RefreshOutfit()
    {
        RefreshOutfit(false);
    }

    public void RefreshOutfit(bool isForce)
    {
        if (isPreviewingOutfit)
        {
            RefreshOutfit(previewOutfit, isForce);
        }
        else if (isEmptyOutfit)
        {
            RefreshOutfit(emptyOutfit, isForce);
        }
        else
        {
            RefreshOutfit(mainOutfit, isForce);
        }
    }

    public void RefreshOutfit(Outfit outfit)
    {
        RefreshOutfit(outfit, false);
    }

    /// <summary>
    /// Composites the outfit into mainTexture on the GPU and skips empty outfits unless forced. The
    /// ortho matrix uses texture pixels with y growing downward (bottom = texH, top = 0), which
    /// Graphics.DrawTexture outside OnGUI needs. The base skin is blitted into a temporary target,
    /// items are drawn on top, and then the result is read back into mainTexture.
    /// </summary>
    public void RefreshOutfit(Outfit outfit, bool isForce)
    {
        if (!outfit.isEmpty || isForce)
        {
            if (true)
            {
                isShowEyes = true;
                isShowMouth = true;
                Wardrobe wardrobe = Jungle.GetInstance().wardrobe;
                int texW = mainTexture.width;
                int texH = mainTexture.height;

                Matrix4x4 matrix = Matrix4x4.Ortho(0, texW, texH, 0, -1, 1);
                GL.LoadIdentity();
                GL.LoadProjectionMatrix(matrix);

                UnityEngine.Debug.Log("---texW:" + texW + ", texH:" + texH);


                this.debugStr += "texW:" + texW + "\n";
                this.debugStr += "texH:" + texH + "\n";
                this.debugStr += "mainTexture:" + mainTexture + "\n";
                this.debugStr += "mainTexture.width:" + mainTexture.width + "\n";
                this.debugStr += "mainTexture.height:" + mainTexture.height + "\n";

                rendTex = RenderTexture.GetTemporary(texW, texH, 16);
                RenderTexture.active = rendTex;

                Graphics.Blit(baseTexture, rendTex);

                float bW = (float)texW;
                float bH = (float)texH;

                this.debugStr += "bW:" + bW + ", bH:" + bH + "\n";

                List<WearableItem> allItems = outfit.GetAllWearableItems();
                // Ascending weight order means heavier items are drawn later and end up on top.
                allItems.Sort(delegate(WearableItem p1, WearableItem p2)
                {
                    return p1.weight.CompareTo(p2.weight);
                });

                Shader shader = Jungle.GetInstance().wardrobe.shader;

                this.debugStr += "allItems.Count:" + allItems.Count + ", outfit.addons.Count:" + outfit.addons.Count + "\n";

                foreach (WearableItem item in allItems)
                {
                    if (item.id != -1)
                    {
                        Material mat = new Material(shader);

                        // Items with a zero-alpha colour keep the material's default colour
                        // instead of a transparent tint.
                        if (item.colour.a > 0)
                        {
                            mat.color = item.colour;
                        }

                        Texture2D tex1 = wardrobe.GetTextureByName((int)monkeyType, item.textureName);
                        if (item.isHideEyes)
                        {
                            isShowEyes = false;
                        }
                        if (item.isHideMouth)
                        {
                            isShowMouth = false;
                        }
                        this.debugStr += "item.textureName:" + item.textureName + ", tex1:" + tex1 + ", item.isTextureLo:" + item.isTextureLo + "\n";
                        if (tex1 != null)
                        {
                            // Size scale depends on the item's source resolution, while positions
                            // always use 1024-pixel coordinates. Example with texW 512: a normal
                            // item gets tS = 0.5 and a Lo item tS = 1. Coordinates (200, 100) land
                            // at (100, 50), and a 256-pixel-wide Lo texture is drawn 256 pixels
                            // wide.
                            float tS = (float)texW / (!item.isTextureLo ? 1024f : 512f);
                            float pS = (float)texW / 1024f;
                            this.debugStr += "tS:" + tS + ", pS:" + pS + ", tex1.w:" + tex1.width + ", tex1.h:" + tex1.height + ", c.x:" + item.coords.x + ", c.y:" + item.coords.y + "\n";
                            Rect pasteRect = new Rect((item.coords.x * pS), (item.coords.y * pS), (float)tex1.width * tS, (float)tex1.height * tS);
                            Graphics.DrawTexture(pasteRect, tex1, mat);
                        }

                        if (item.name.Contains("Tabard"))
                        {
                            Texture2D tex2 = wardrobe.clanIcons[1];

                            float tS = (float)texW / (!item.isTextureLo ? 1024f : 512f);
                            float pS = (float)texW / 1024f;
                            this.debugStr += "tS:" + tS + ", pS:" + pS + ", tex2.w:" + tex2.width + ", tex2.h:" + tex2.height + ", c.x:" + item.coords.x + ", c.y:" + item.coords.y + "\n";
                            // The clan icon position is fixed and scaled by pS, and its size is
                            // scaled by both tS and pS. With texW 512 and a normal item, it is
                            // placed at (230.5, 435) and drawn at a quarter of its pixel size.
                            Rect pasteRect = new Rect(461f * pS, 870f * pS, (float)tex2.width * tS * pS, (float)tex2.height * tS * pS);
                            Graphics.DrawTexture(pasteRect, tex2, mat);
                        }
                    }
                }

                // ReadPixels copies from RenderTexture.active, the target filled above; Apply then
                // uploads the result so the mesh shows the new skin.
                mainTexture.ReadPixels(new Rect(0, 0, texW, texH), 0, 0);

                mainTexture.Apply();

                rendTex.DiscardContents();
                RenderTexture.ReleaseTemporary(rendTex);

                Resources.UnloadUnusedAssets();



                face.ToggleEyes(isShowEyes);
                face.ToggleMouth(isShowMouth);


                if (gamePlayer != null)
                {
                    // Only characters with a player drop the base skin after compositing.
                    Resources.UnloadAsset(baseTexture);
                }
            }
        }
    }

    /// <summary>
    /// Shifts every UV of the target's mesh down by 0.125. Reading MeshFilter.mesh gives an
    /// instance copy, so other users of the shared mesh are not changed.
    /// </summary>
    private void UpdateFaceItem(Transform target)
    {
        Mesh mesh = target.GetComponent<MeshFilter>().mesh;
        Vector2[] uvs = mesh.uv;
        for (int j = 0; j < uvs.Length; j++)
        {
            Vector2 uv = uvs[j];
            uv.y -= 0.125f;
            uvs[j] = uv;
        }
        mesh.uv = uvs;
    }

    public void OnGUI()
    {
    }
}
