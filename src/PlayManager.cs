/*
 * Drives a truck game across its menu scenes ("Home", "garage") and its driving scenes ("PlayOne",
 * "PlayTwo"). It restores saved progress from PlayerPrefs, binds the chosen truck and its
 * components, switches UI panels, runs the per-physics-step driving checks, and loads the next
 * scene. Awake publishes the singleton. Start restores the truck index and runs GameStart, which
 * must place and bind the truck before it sets controls and panels; FixedUpdate then calls
 * GameUpdate, which branches on the active scene name. Most buttons go through PanelSettings,
 * which hides every panel before showing one set. Choices carry across scene loads through
 * PlayerPrefs keys such as ThisTruck, SpawnPoint, ThisScene, ControlsSet and MyMoney, and mission
 * data comes from NewGameManager's current city and mission indexes.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine.SceneManagement;
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;
using GooglePlayGames;
using GooglePlayGames.BasicApi;

public class PlayManager : MonoBehaviour
{
    /// <summary>
    /// Assigned in Awake; if more than one PlayManager wakes in a scene, the one whose Awake ran
    /// last is the one held here.
    /// </summary>
    public static PlayManager instance;

    [Header("UI Settings")]
    public GameObject JobPanel;
    public GameObject TimerPanel, MiniMap, PlayPanel, CompletePanel, PausePanel,
    ExitPanel, SettingPanel, InfoPanel, StorePanel, HomeGarage, GarageMiddlePanel, GoodsPanel,
    TimeOutPanel, ProfileTopPanel, ProfileBottomPanel, TruckPanel, TrailerPanel, GearBack, GearForward, GBI, GFI, SettingBack,
    FinePanel, GoodsInfoPanel;
    public bool cangoreverse;
    public GameObject PassLightOB;
    public Sprite PassLightOn, PassLightOff;
    public GameObject CityMapPanel, LoadingScreen;
    public Slider EffectSlider, MusicSlider;
    public GameObject LeftIn, RightIn,
    HeadLight_On_UI, EngineStart_UI, HandBrake_UI;
    /// <summary>
    /// GetFuel raises this slider during a mission, and PanelSettings case 22 adds half its
    /// maximum.
    /// </summary>
    public Slider FuelSlider;
    public GameObject SteerOn, TouchOn, AccelerometerOn;
    public Text SteerText, TouchText, AccelerometerText;
    public Color ControlColor;
    public GameObject Meter1, Meter2, Meter3, Meter4, Meter5,
    MinMapObj, MapTransform;
    public Text VersionText;
    public Button DoubleClaim;

    [Header("Map Settings")]
    public GameObject[] Mission;
    public GameObject[] PickPoints;

    [Header("PlayerXP Settings")]
    public float xp;
    /// <summary>
    /// GoodsDamage is written by GetDamageFine and capped at 1000. NewDistace holds the last
    /// converted distance number from GetDistance.
    /// </summary>
    public float GoodsDamage, NewDistace;
    public Image PlayerImage;
    public Sprite PlayerGuestImage;
    public Text PlayerNameText, NameText, PriceText, DistaceText, SpeedText,
    GoldText, SpeedFineText, GoodsFineText, GoodsInfoText;
    public string PlayerName;
    /// <summary>
    /// TruckName, TruckPriceString and TruckPrice are parallel arrays indexed by CurrentTruck. A
    /// price of 0 marks a truck as owned, and both CheckTruckPrice and BuyTruck rely on that.
    /// </summary>
    public string[] TruckName;
    public string[] TruckPriceString;
    public int[] TruckPrice;
    public float speed;
    /// <summary>
    /// These limits appear only in the fine message text; the bands that are actually charged in
    /// GetSpeedFine are fixed at above 100 and above 110.
    /// </summary>
    public float InCityLimit, OutCityLimit;
    public GameObject BuyInGarage, PriceTextButton, QualityPanel;
    public Button DriveButton;
    public Slider GoodsDamageSlider;
    /// <summary>
    /// AcceptMission resets the goods slider to MaxHealth, so GetDamageFine measures damage as the
    /// gap below this value.
    /// </summary>
    public float MaxHealth, MinDamage;

    /// <summary>
    /// Anchors the minimap had when GameStart began; MapClick and MiniMapCall restore them when
    /// fullscreen is off.
    /// </summary>
    private Vector2 MapMin, MapMax;

    [Header("Real Time Settings")]
    public GameObject SpawnPoint;
    public GameObject[] SpawnPoints;
    public GameObject currentMissionTrigger;
    /// <summary>
    /// In PlayOne the playerTruck entries are scene objects that are shown by index; in PlayTwo the
    /// chosen entry is instantiated as a new copy. PlayerTrailer is indexed by city number, not by
    /// trailer type.
    /// </summary>
    public GameObject[] playerTruck, PlayerTrailer;
    /// <summary>
    /// CurrentTrailer indexes TrailerM.PlayerLoader and wraps in TrailerNext and TrailerPre.
    /// CurrentTruck indexes playerTruck and is saved as "ThisTruck".
    /// </summary>
    public int CurrentTrailer, CurrentTruck, MissionNum;
    /// <summary>
    /// MissionActive gates fines and fuel in CheckMissionStatus and the distance readout in
    /// GetDistance. PauseGame is set by PanelSettings case 4 and cleared by GameContinue.
    /// </summary>
    public bool MissionActive, PauseGame;
    /// <summary>
    /// Turn-signal flags read by the IndecatorOn loops; each loop keeps blinking while its own flag
    /// stays true.
    /// </summary>
    private bool turnLeftOn, turnRightOn, turnBothOn;
    /// <summary>
    /// CameraCount is compared with 1 in StartCameraUI and with 6 in CheckCamView. dropCount
    /// mirrors the stored "DropCount" after each delivery.
    /// </summary>
    public int CameraCount, dropCount;
    /// <summary>
    /// AccelActive makes the accelerator tutorial step fire only once per GameStart. InfoPanelON
    /// keeps the info panel's toggle state between PanelSettings(11) calls.
    /// </summary>
    private bool EngineStartOn, InfoPanelON, AccelActive;
    /// <summary>
    /// Mirrors the stored "ThisScene" value, which the scene-loading methods write before leaving.
    /// </summary>
    private int ActiveScene;
    /// <summary>
    /// Band flags for GetSpeedFine. Once a fine is charged in a band, its flag stays set, and no
    /// further fine is charged until the speed falls to 100 or less and both flags clear.
    /// </summary>
    private bool SpeedLimitFifty, SpeedLimitEighty;

    [Header("Tutorial Settings")]
    public GameObject TutorialPanel;
    public GameObject StartTut, AcceleratorTut, TrailerTut, MapTut, NewTut;

    [Header("Achievements Setup")]
    public bool firstCargoKey;
    public bool FirstSpeedKey, FiveKey, TenKey, TwoCargoKey, FiveCargoKey, FourCityKey,
 FirstPerchaseKey, ThreeNoDamageKey, TwoCityCargo, SecondSpeedKey;

    [Header("Job Settings")]
    public Text[] CourierCompany;
    public Text[] CourierName, CourierType, TypeName, CourierDest, CourierTime, CostText;
    public Text CityNameText;
    public string CityName;
    public string[] CurCityName;
    public Image[] TrailerImage;
    public Sprite[] TrailerSprite;

    [Header("Start Camera Setup")]
    public Transform[] T1;
    public Transform[] T2, T3, T4;

    [Header("Purchase Setup")]
    public GameObject SpacialOfferButton;
    public GameObject SpacialOfferPanel;
    public Text SpacialOfferTimer;
    public GameObject unclockTrucksButton;
    public GameObject unclockJobsButton;
    public Button unclockJobsButton2, unclockTrucksButton1, unclockTrucksButton2, unclockTrucksButton3, unclockTrucksButton4;
    public GameObject NoCoinPromptPanel, IAPSuccesPrompt, IAPSuccesPromptCoin
    , IAPSuccesPromptSpacial, IAPSuccesPromptOther, IAPSuccesPromptJobs, IAPSuccesPromptTrucks;
    public Button[] PurchaseButton;
    /// <summary>
    /// SteeringGet decides, on every PlayOne step in GameUpdate, whether the steering wheel is
    /// enabled; the wheel is still switched off while the pause panel is open.
    /// </summary>
    public bool AdAvailable, SteeringGet;

    [Header("Player Reference")]
    public GameObject playerIns;
    public Rigidbody PlayerRB;
    /// <summary>
    /// These component references belong to the current truck and are rebound by PlayerReference
    /// whenever a truck is chosen or spawned.
    /// </summary>
    public ManagerOnTruck PlayerManager;
    public TrailerManager TrailerM;
    public RCCCarControllerV2 Controls;
    public LightManager LightMan;
    public TotalRevenueBonus TotalRev;
    public JobMoneyBonus JobBonus;
    public DistanceBonus DistBonus;
    public TotalTImeBonus TimeBonus;

    [Header("Offroad Camera")]
    public RCCCamManager CamManager;
    public RCCCarCamera CarSelect;
    /// <summary>
    /// Set in GameStart: true in PlayTwo, false in PlayOne, and left unchanged in other scenes.
    /// </summary>
    public bool OffroadActive;

    [Header("Oil City Free Mode")]
    public bool IsFreeMode;
    public GameObject[] FreeModeObject;
    public GameObject NoAdNotifi;
    /// <summary>
    /// When true, LoadSceneWithProgress logs the load progress once, right after starting the load.
    /// </summary>
    public bool debugOn;

    private void Awake()
    {
        instance = this;
        // GearUp starts true on every scene load, whatever value was serialized.
        GearUp = true;
    }

    /// <summary>
    /// Restores the truck index first because GameStart and PlayerReference index playerTruck with
    /// it. A missing key is seeded with 0.
    /// </summary>
    void Start()
    {

        if (!PlayerPrefs.HasKey("ThisTruck"))
        {
            CurrentTruck = 0; PlayerPrefs.SetInt("ThisTruck", CurrentTruck);
            CurrentTruck = PlayerPrefs.GetInt("ThisTruck");
        }
        else CurrentTruck = PlayerPrefs.GetInt("ThisTruck");

        // Only the exception message is logged. The setup steps after a failing one in GameStart
        // are skipped, while the scene keeps running.
        try
        {
            GameStart();
        }
        catch(Exception e)
        {
            Debug.Log(e.Message);
        }
    }

    /// <summary>
    /// GameUpdate runs on the physics step, so the fuel gain and the fine checks it drives follow
    /// fixed time, not frame rate.
    /// </summary>
    void FixedUpdate()
    {
        GameUpdate();
    }

    /// <summary>
    /// Binds playerIns and its components for the current scene. PlayOne uses the truck already in
    /// the scene at CurrentTruck. PlayTwo saves the index, instantiates a copy at SpawnPoint,
    /// starts play through PlayGame, applies wheel steering when ControlsSet is 1, and notifies
    /// OffroadManager. Other scenes set only playerIns.
    /// </summary>
    public void PlayerReference()
    {
        playerIns = playerTruck[CurrentTruck];
        if (SceneManager.GetActiveScene().name == "PlayOne")
        {
            PlayerRB = playerTruck[CurrentTruck].GetComponent<Rigidbody>();
            PlayerManager = playerTruck[CurrentTruck].GetComponent<ManagerOnTruck>();
            TrailerM = playerTruck[CurrentTruck].GetComponent<TrailerManager>();
            Controls = playerTruck[CurrentTruck].GetComponent<RCCCarControllerV2>();
            LightMan = playerIns.GetComponent<LightManager>();
            CarSelect.playerCar = playerIns.transform;
            playerIns.SetActive(true);
            Controls.canControl = true; Controls.engineRunning = true;
        }

        if (SceneManager.GetActiveScene().name == "PlayTwo")
        {
            PlayerPrefs.SetInt("ThisTruck", CurrentTruck);
            // The instantiated copy, not the playerTruck entry, becomes playerIns; that is why
            // CurrentSelectTruck and SpawnOnStart leave playerIns alone in PlayTwo.
            playerIns = Instantiate(playerTruck[CurrentTruck], SpawnPoint.transform.position, SpawnPoint.transform.rotation);
            PlayerRB = playerIns.GetComponent<Rigidbody>();
            PlayerManager = playerIns.GetComponent<ManagerOnTruck>();
            TrailerM = playerIns.GetComponent<TrailerManager>();
            Controls = playerIns.GetComponent<RCCCarControllerV2>();
            LightMan = playerIns.GetComponent<LightManager>();
            Controls.engineRunning = true; Controls.canControl = true;
            CarSelect.playerCar = playerIns.transform;
            playerIns.SetActive(true);
            PlayGame();
            if (PlayerPrefs.GetInt("ControlsSet") == 1)
            {
                Controls.steeringWheelControl = true;
            }

            OffroadManager.Instance.OnLevelStart();
        }
    }

    /// <summary>
    /// The order matters. Free-mode objects are set first, then the saved spawn point, which
    /// PlayerReference places the PlayTwo truck at, then player references, then controls.
    /// CheckControls and the PlayOne block below both use Controls, which PlayerReference assigns.
    /// </summary>
    public void GameStart()
    {
        // Captured before any panel change, so MapClick can later restore the minimap's original
        // anchors.
        MapMin = MiniMap.GetComponent<RectTransform>().anchorMin; MapMax = MiniMap.GetComponent<RectTransform>().anchorMax;
        // Free mode is only switched on here, never off; HideFreeModeObjects then applies it in
        // both play scenes.
        if (PlayerPrefs.GetInt("IsFreeMode") == 1)
        {
            IsFreeMode = true;
        }
        if (SceneManager.GetActiveScene().name == "PlayOne")
        {
            OffroadActive = false;
            HideFreeModeObjects();
        }
        else if (SceneManager.GetActiveScene().name == "PlayTwo")
        {
            OffroadActive = true;
            HideFreeModeObjects();
        }
        // A missing spawn index defaults to 0 and is stored, so SpawnOnStart and the PlayOne block
        // below can read it without a check.
        if (!PlayerPrefs.HasKey("SpawnPoint"))
        {
            SpawnPoint = SpawnPoints[0];
            PlayerPrefs.SetInt("SpawnPoint", 0);
        }
        else
        {
            int num = PlayerPrefs.GetInt("SpawnPoint");
            SpawnPoint = SpawnPoints[num];
        }

        PlayerReference();
        CurrentSelectTruck();
        CheckControls();
        SpacialPurchaseCheck();
        ExitPanel.SetActive(false);
        LoadingScreen.SetActive(false);
        // The handbrake object is forced active with its image off, because HandBreackButton uses
        // the image's enabled state as the brake state; the first press then engages the brake.
        if (!HandBrake_UI.activeInHierarchy)
        {
            HandBrake_UI.SetActive(true);
            HandBrake_UI.GetComponent<Image>().enabled = false;
        }
        // The stored ThisScene chooses the first panel set: 1 gives case 1, 2 gives case 16, and
        // any other value gives case 0.
        if (!PlayerPrefs.HasKey("ThisScene")) { ActiveScene = 0; PlayerPrefs.SetInt("ThisScene", ActiveScene); }
        else ActiveScene = PlayerPrefs.GetInt("ThisScene");

        if (ActiveScene == 1) PanelSettings(1);
        else if (ActiveScene == 2) PanelSettings(16);
        else PanelSettings(0);
        #region ActivePanelCheck
        // The scene-name check runs afterwards and calls PanelSettings again. Because
        // PanelSettings hides everything first, this second call decides what stays visible, but
        // side effects of the first call, such as banner and tutorial calls, have already run.
        if (SceneManager.GetActiveScene().name == "Home")
        {
            GetPlayerProfile();
            PanelSettings(16);
        }
        else if (SceneManager.GetActiveScene().name == "garage")
        {
            GetPlayerProfile(); VersionText.text = "Version V" + Application.version;
            PanelSettings(0);
        }
        else { GetGold(); PanelSettings(1); }
        #endregion
        // On the first run the current TutorialOn value is stored as "Tutorial"; after that, the
        // stored value wins.
        if (!PlayerPrefs.HasKey("Tutorial")) PlayerPrefs.SetInt("Tutorial", TutorialOn);
        else TutorialOn = PlayerPrefs.GetInt("Tutorial");
        // Time.timeScale persists across scene loads, and several PanelSettings cases set it to 0,
        // so it is reset to 1 here.
        GameContinue();
        PlayerUpdate();

        #region Check Social
        // The signed-in name is copied into the "name" key, which the sign-in failure branch and
        // AchivementCheck fall back on.
        if (Social.localUser.authenticated)
        {
            PlayerPrefs.SetString("name", Social.localUser.userName);
            PlayerName = PlayerPrefs.GetString("name");
            PlayerNameText.text = PlayerName;
        }
        else
        {
            // This callback runs when sign-in finishes. On failure it shows the stored name, or
            // "Guest" when the stored name is empty.
            Social.localUser.Authenticate((bool success) =>
            {
                if (Social.localUser.authenticated)
                {
                    PlayerPrefs.SetString("name", Social.localUser.userName);
                    PlayerName = PlayerPrefs.GetString("name");
                    PlayerNameText.text = PlayerName;
                }
                else
                {
                    PlayerName = PlayerPrefs.GetString("name");
                    PlayerNameText.text = PlayerName;
                    if (PlayerPrefs.GetString("name") == string.Empty || PlayerPrefs.GetString("name") == null)
                    {
                        PlayerName = "Guest"; PlayerNameText.text = PlayerName;
                    }
                    else
                    {
                        PlayerName = PlayerPrefs.GetString("name");
                        PlayerNameText.text = PlayerName;
                    }
                }

            });
        }
        #endregion

        // When the user is not signed in, the coroutine reaches no yield and sets the guest sprite
        // immediately.
        StartCoroutine(downloadImg());

        // Clears the once-per-load tutorial latch and both speed-fine band flags.
        AccelActive = false;
        SpeedLimitFifty = false; SpeedLimitEighty = false;
        // PlayOne moves the truck to the saved spawn point, shows all pick points, fills the job
        // list and points the minimap at the truck; this needs playerIns from PlayerReference
        // above.
        if (SceneManager.GetActiveScene().name == "PlayOne")
        {
            PickPointActive(0, 1);
            int num = PlayerPrefs.GetInt("SpawnPoint");
            playerIns.transform.position = SpawnPoints[num].transform.position;
            playerIns.transform.rotation = SpawnPoints[num].transform.rotation;
            JobStatus();
            GetMapTartget();
        }

    }

    /// <summary>
    /// Called every physics step. Outside PlayTwo it refreshes the truck price while the truck
    /// panel is open. PlayTwo copies the speed and runs the mission checks. PlayOne also mirrors
    /// the engine state to its icon, raises the accelerator tutorial once, keeps wheel steering in
    /// step with SteeringGet and pause, and checks the camera view.
    /// </summary>
    public void GameUpdate()
    {
        if (SceneManager.GetActiveScene().name != "PlayTwo")
        {
            if (TruckPanel.activeInHierarchy) CheckTruckPrice();
        }
        if (SceneManager.GetActiveScene().name == "PlayTwo")
        {
            if (playerIns != null) speed = Controls.speed;
            CheckMissionStatus();
        }
        if (SceneManager.GetActiveScene().name == "PlayOne")
        {
            if (playerIns != null) EngineStartOn = Controls.engineRunning;
            if (EngineStartOn)
            {
                if (PausePanel.activeInHierarchy)
                {
                    EngineStart_UI.GetComponent<Image>().enabled = false;
                }
                else
                {
                    EngineStart_UI.SetActive(true);
                    EngineStart_UI.GetComponent<Image>().enabled = true;
                }
                // AccelActive latches, so TutorialSetting(2) runs on the first step with the
                // engine on rather than on every step.
                if (TutorialOn == 1 && !AccelActive)
                {
                    AccelActive = true;
                    TutorialSetting(2);
                }
            }
            else EngineStart_UI.GetComponent<Image>().enabled = false;
            if (playerIns != null)
                speed = Controls.speed;
            // For players who chose the wheel, it is off while the pause panel is open and back on
            // afterwards; for everyone else it stays off.
            if (SteeringGet)
            {
                if (!PausePanel.activeInHierarchy)
                {
                    Controls.steeringWheelControl = true;
                }
                else
                {
                    Controls.steeringWheelControl = false;
                }
            }
            else Controls.steeringWheelControl = false;
            CheckMissionStatus();
            CheckCamView();
        }
    }

    public void getDirection()
    {
        cangoreverse = !cangoreverse;
    }

    /// <summary>
    /// Applies the stored control choice to the settings highlight and, in PlayOne, to Controls: 1
    /// is steering wheel, 2 is touch, 3 is accelerometer. When no choice is stored it saves 2 and
    /// leaves all three labels white on this call.
    /// </summary>
    public void CheckControls()
    {
        SteerText.color = Color.white; AccelerometerText.color = Color.white; TouchText.color = Color.white;
        if (PlayerPrefs.HasKey("ControlsSet"))
        {
            int control = PlayerPrefs.GetInt("ControlsSet");
            if (control == 1)
            {
                SteerOn.SetActive(true); TouchOn.SetActive(false); AccelerometerOn.SetActive(false);
                SteerText.color = ControlColor;
                if (SceneManager.GetActiveScene().name == "PlayOne")
                {
                    Controls.steeringWheelControl = true; Controls.useAccelerometerForSteer = false;
                    SteeringGet = true;
                }
            }
            if (control == 2)
            {
                SteerOn.SetActive(false); TouchOn.SetActive(true); AccelerometerOn.SetActive(false);
                TouchText.color = ControlColor;
                if (SceneManager.GetActiveScene().name == "PlayOne")
                {
                    Controls.steeringWheelControl = false; Controls.useAccelerometerForSteer = false;
                    SteeringGet = false;
                }
            }
            if (control == 3)
            {
                SteerOn.SetActive(false); TouchOn.SetActive(false); AccelerometerOn.SetActive(true);
                AccelerometerText.color = ControlColor;
                if (SceneManager.GetActiveScene().name == "PlayOne")
                {
                    Controls.steeringWheelControl = false; Controls.useAccelerometerForSteer = true;
                    SteeringGet = false;
                }
            }

        }
        else PlayerPrefs.SetInt("ControlsSet", 2);
    }

    void AchivementCheck()
    {
        // Configures Google Play Games with saved games, email and an ID token, then makes it the
        // active Social platform before reading the signed-in user.
        PlayGamesClientConfiguration config = new PlayGamesClientConfiguration.Builder().EnableSavedGames().RequestEmail().RequestServerAuthCode(false).RequestIdToken().Build();

        PlayGamesPlatform.InitializeInstance(config);

        PlayGamesPlatform.DebugLogEnabled = true;

        PlayGamesPlatform.Activate();

        // Shows the signed-in name, otherwise the stored name, or "Guest" when the stored name is
        // empty.
        if (Social.localUser.authenticated)
        {
            PlayerPrefs.SetString("name", Social.localUser.userName);
            PlayerNameText.text = PlayerPrefs.GetString("name");
        }
        else if (PlayerPrefs.GetString("name") == string.Empty || PlayerPrefs.GetString("name") == null)
        {
            PlayerName = "Guest";
            PlayerNameText.text = PlayerName;
        }
        else PlayerNameText.text = PlayerPrefs.GetString("name");

        StartCoroutine(downloadImg());
        // Applies the two sliders to the horn and music sources of the player's SoundManager, or
        // of the first SoundManager found when there is no player.
        if (playerIns)
        {
            if (playerIns.GetComponent<SoundManager>().Horn)
                playerIns.GetComponent<SoundManager>().Horn.volume = EffectSlider.value;
            if (playerIns.GetComponent<SoundManager>().BGMusic)
                playerIns.GetComponent<SoundManager>().BGMusic.volume = MusicSlider.value;
        }
        else
        {
            if (FindObjectOfType<SoundManager>().Horn)
                FindObjectOfType<SoundManager>().Horn.volume = EffectSlider.value;
            FindObjectOfType<SoundManager>().BGMusic.volume = MusicSlider.value;
        }
    }

    /// <summary>
    /// If the user is not signed in, it signs in first; on success it calls itself again, so the
    /// achievements UI opens through the signed-in branch.
    /// </summary>
    public void showMyAchievement()
    {
        if (Social.localUser.authenticated) Social.ShowAchievementsUI();
        else
        {
            Social.localUser.Authenticate((bool success) =>
            {
                if (Social.localUser.authenticated)
                {
                    showMyAchievement();
                    PlayerPrefs.SetString("name", Social.localUser.userName);
                    PlayerName = PlayerPrefs.GetString("name");
                    PlayerNameText.text = PlayerName;
                }
                else
                {
                    PlayerName = PlayerPrefs.GetString("name");
                    PlayerNameText.text = PlayerName;
                }
                StartCoroutine(downloadImg());
            });
        }
    }

    /// <summary>
    /// Fetches the signed-in user's avatar URL with WWW, waits for the download, loads the image
    /// into a 1x1 texture that LoadImageIntoTexture resizes, and wraps it in a centred sprite.
    /// </summary>
    IEnumerator downloadImg()
    {
        if (Social.localUser.authenticated)
        {
            Texture2D texture = new Texture2D(1, 1);
            WWW www = new WWW(PlayGamesPlatform.Activate().GetUserImageUrl());
            yield return www;
            // Sign-in is checked again after the wait, so a sign-out during the download ends with
            // the guest sprite.
            if (www != null && Social.localUser.authenticated) www.LoadImageIntoTexture(texture);
            www.Dispose();
            if (texture != null) _myImage = Sprite.Create(texture, new Rect(0, 0, texture.width, texture.height), new Vector2(0.5f, 0.5f));
            if (_myImage != null && Social.localUser.authenticated) PlayerImage.sprite = _myImage;
            else PlayerImage.sprite = PlayerGuestImage;
        }
        else PlayerImage.sprite = PlayerGuestImage;
        StopCoroutine(downloadImg());
    }

    /// <summary>
    /// Deletes every PlayerPrefs key, so all the seeding defaults in this class (money 500, truck
    /// 0, spawn 0, controls 2) apply again on the next load.
    /// </summary>
    public void ResetSaveData() { PlayerPrefs.DeleteAll(); Debug.Log("Data Reset Done"); }

    /// <summary>
    /// Opens the store page built from this app's own identifier.
    /// </summary>
    public void GetGameLink()
    {
        Application.OpenURL("https://play.google.com/store/apps/details?id=" + Application.identifier);
    }

    public void MoreGames(string AppLink) { Application.OpenURL(AppLink); }

    #region Scene OneTwoThree
    /// <summary>
    /// Only sets the main camera to clear to solid black; no scene is loaded.
    /// </summary>
    public void SceneOne()
    {
        Camera.main.clearFlags = CameraClearFlags.SolidColor;
        Camera.main.backgroundColor = Color.black;
    }
    /// <summary>
    /// Loads build index 1. LoadSceneWithProgress maps 1 to "Home", so build index 1 and "Home"
    /// must stay the same scene.
    /// </summary>
    public void SceneTwo()
    {
        // The next GameStart reads ThisScene 1 to choose its first panel set.
        PlayerPrefs.SetInt("ThisScene", 1); ActiveScene = PlayerPrefs.GetInt("ThisScene");
        LoadingScreen.SetActive(true);
        if (SceneManager.GetActiveScene().name == "garage")
        {
            // In the garage, the exit interstitial is shown only when the garage home panel is the
            // open one.
            if (HomeGarage.activeInHierarchy) adMobManager.instance.ShowInterAdExit();
            ShowPreview = 1;
            PlayerPrefs.SetInt("Preview", ShowPreview);
        }
        else if (SceneManager.GetActiveScene().name == "Home")
        {
            ShowPreview = 1;
            PlayerPrefs.SetInt("Preview", ShowPreview);
        }
        if (!UseLoadProgress)SceneManager.LoadScene(1);
        else LoadSceneAt(1);
    }

    /// <summary>
    /// Stored as "Preview" before a load: 1 when SceneTwo runs or when SceneThree leaves Home or
    /// garage, 0 when SceneThree leaves any other scene.
    /// </summary>
    public int ShowPreview = 1;

    /// <summary>
    /// Loads load index 2 (PlayOne) with ThisScene 2. Leaving a play scene stores Preview 0 and
    /// calls RetryChartboost, which chooses ad calls by the panels that are open.
    /// </summary>
    public void SceneThree()
    {
        PlayerPrefs.SetInt("ThisScene", 2); ActiveScene = PlayerPrefs.GetInt("ThisScene");
        if (SceneManager.GetActiveScene().name == "PlayOne") MissionActive = false;
        LoadingScreen.SetActive(true);

        if (SceneManager.GetActiveScene().name == "Home" || SceneManager.GetActiveScene().name == "garage")
        {
            ShowPreview = 1;
            PlayerPrefs.SetInt("Preview", ShowPreview);
        }
        else
        {
            ShowPreview = 0;
            PlayerPrefs.SetInt("Preview", ShowPreview);
            RetryChartboost();
        }
        if (!UseLoadProgress)SceneManager.LoadScene(2);
        else LoadSceneAt(2);
    }

    /// <summary>
    /// Checks the pause, goods, time-out and fuel game-over panels and makes an ad call for the
    /// ones that are open. The goods panel uses the play interstitial instead when free mode is on.
    /// </summary>
    void RetryChartboost()
    {
        if (PausePanel.activeInHierarchy)
            ChartBoostOnE.instance.RetryChartBoost();

        if (GoodsPanel.activeInHierarchy)
            if (IsFreeMode)
            {
                adMobManager.instance.ShowInterAdPlay();
            }
            else
            ChartBoostOnE.instance.CheckChartBoost();
        if (TimeOutPanel.activeInHierarchy)
            ChartBoostOnE.instance.CheckChartBoost();
        if (TimeOutPanel.activeInHierarchy)
            ChartBoostOnE.instance.CheckChartBoost();
        if (FuelSystem.instance.FuelGameOver.activeInHierarchy)
            ChartBoostOnE.instance.CheckChartBoost();
    }
    /// <summary>
    /// Loads load index 3 (PlayTwo) with ThisScene 3; leaving PlayTwo ends the mission first.
    /// </summary>
    public void SceneFour()
    {
        PlayerPrefs.SetInt("ThisScene", 3); ActiveScene = PlayerPrefs.GetInt("ThisScene");
        if (SceneManager.GetActiveScene().name == "PlayTwo")
        {
            MissionActive = false;
            if (PausePanel.activeInHierarchy) ChartBoostOnE.instance.RetryChartBoost();
        }
        LoadingScreen.SetActive(true);
        if (!UseLoadProgress)SceneManager.LoadScene(3);
        else LoadSceneAt(3);
    }
    #endregion

    /// <summary>
    /// Retry goes to load index 1 through SceneTwo, not back to the current scene.
    /// </summary>
    public void Retry() { SceneTwo(); }

    /// <summary>
    /// Returns from the completion screen to driving. It shows the minimap and the mission trigger
    /// again, releases the truck, unloads the trailer, shows every pick point, toggles the goods
    /// info panel and shows an interstitial; PlayerHoltGo needs PlayerRB from PlayerReference.
    /// </summary>
    public void MissionContinue()
    {
        UIAnimation.instance.CompleteToGame();
        QualityPanel.SetActive(false);
        MiniMap.SetActive(true);
        currentMissionTrigger.SetActive(true);
        PlayerHoltGo();
        TrailerUnload();
        if (TutorialOn == 1) TutorialSetting(5);
        PickPointActive(0, 1);
        GetGoodsInfo();
        adMobManager.instance.ShowInterAdPlay();
    }
    /// <summary>
    /// Runs on a completed delivery. It shows the completion UI, hides the minimap, detaches the
    /// trailer, disables the accept button, ends the mission, counts the drop and reports the drop
    /// achievements. Each achievement flag is stored only inside the report callback, so nothing is
    /// stored while the user is signed out.
    /// </summary>
    public void MissionUiTrigger()
    {
        UIAnimation.instance.CompleteJob();
        SpacialPurchaseCheck();
        MiniMap.SetActive(false);
        TrailerM.TrailerOff();
        NewAcceptButtonScript.instance.ThisButton.interactable = false;
        MissionActive = false;

        // Each delivery grows both stored counters by one.
        dropCount = PlayerPrefs.GetInt("DropCount") + 1; PlayerPrefs.SetInt("DropCount", dropCount);
        PlayerPrefs.SetInt("DropCountCity", PlayerPrefs.GetInt("DropCountCity") + 1);

        if (!PlayerPrefs.HasKey("FirstJobDone") || PlayerPrefs.GetInt("FirstJobDone") == 0)
        { if (Social.localUser.authenticated) Social.ReportProgress("YOUR_ACHIEVEMENT_ID_FIRST_JOB", 100.0f, (bool success) => { PlayerPrefs.SetInt("FirstJobDone", 1); }); }
        // drop2 is reported only on a call where FirstJobDone is already stored, which depends on
        // the first-job report's callback having run.
        if (PlayerPrefs.GetInt("FirstJobDone") == 1)
        {
            if (!PlayerPrefs.HasKey("drop2") || PlayerPrefs.GetInt("drop2") == 0)
            { if (Social.localUser.authenticated) Social.ReportProgress("YOUR_ACHIEVEMENT_ID_DROP_2", 100.0f, (bool success) => { PlayerPrefs.SetInt("drop2", 1); }); }
        }
        // The thresholds compare the stored counters exactly.
        if (PlayerPrefs.GetInt("DropCountCity") == 4)
        {
            if (!PlayerPrefs.HasKey("dropcity4") || PlayerPrefs.GetInt("dropcity4") == 0)
            { if (Social.localUser.authenticated) Social.ReportProgress("YOUR_ACHIEVEMENT_ID_DROP_CITY_4", 100.0f, (bool success) => { PlayerPrefs.SetInt("dropcity4", 1); }); }
        }
        if (PlayerPrefs.GetInt("DropCount") == 5)
        {
            if (!PlayerPrefs.HasKey("drop5") || PlayerPrefs.GetInt("drop5") == 0)
            { if (Social.localUser.authenticated) Social.ReportProgress("YOUR_ACHIEVEMENT_ID_DROP_5", 100.0f, (bool success) => { PlayerPrefs.SetInt("drop5", 1); }); }
        }
        if (PlayerPrefs.GetInt("DropCount") == 3)
        {
            if (!PlayerPrefs.HasKey("twin") || PlayerPrefs.GetInt("twin") == 0)
            { if (Social.localUser.authenticated) Social.ReportProgress("YOUR_ACHIEVEMENT_ID_TWIN", 100.0f, (bool success) => { PlayerPrefs.SetInt("twin", 1); }); }
        }
    }

    public void RetryTransform() { SpawnOnStart(); }

    #region MainMenuButton
    /// <summary>
    /// Resumes time and clears PauseGame. PanelSettings cases 4, 6 and 7 set timeScale to 0, and
    /// cases 19 and 20 can set it to 0.
    /// </summary>
    public void GameContinue() { Time.timeScale = 1; PauseGame = false; }

    /// <summary>
    /// Goes back to build index 0. Before loading it makes the ad check, clears free mode,
    /// unpauses, stores ThisScene 0 and reverses the fade panel. With UseLoadProgress off, it loads
    /// index 0 asynchronously without the progress bar.
    /// </summary>
    public void HomeCall()
    {
        ChartBoostOnE.instance.CheckChartBoost();
        ActiveFreeMode(0);
        GameContinue();
        PlayerPrefs.SetInt("ThisScene", 0);
        ActiveScene = PlayerPrefs.GetInt("ThisScene");
        UIAnimation.instance.FadePanel.DOPlayBackwards();
        if (ActiveScene == 1 && TutorialOn == 0) TutorialSetting(6);
        LoadingScreen.SetActive(true);
        if (!UseLoadProgress)SceneManager.LoadSceneAsync(0);
        else LoadSceneAt(0);
    }

    public void QuitGame()
    {
        // Stores ChartBoostOn as 1 before the application quits.
        PlayerPrefs.SetInt("ChartBoostOn", 1);
        Application.Quit();
    }

    /// <summary>
    /// Closes the exit prompt and replays the transition for the screen recorded in
    /// UIAnimation.screenNum (0 to 5). It also reverses the settings fade and exit-menu tweens,
    /// restores wheel steering in PlayOne when the wheel is the chosen control, shows the gameplay
    /// banner in either play scene and unpauses.
    /// </summary>
    public void ExitToGame()
    {
        ExitPanel.SetActive(false);
        UIAnimation.instance.DoReset();
        if (UIAnimation.instance.screenNum == 0) UIAnimation.instance.StoreToGarage();
        else if (UIAnimation.instance.screenNum == 1) UIAnimation.instance.GarageToStore();
        else if (UIAnimation.instance.screenNum == 2) UIAnimation.instance.StoreToGarage();
        else if (UIAnimation.instance.screenNum == 3) UIAnimation.instance.GarageToCityMap();
        else if (UIAnimation.instance.screenNum == 4) UIAnimation.instance.GameToJobPage();
        else if (UIAnimation.instance.screenNum == 5) UIAnimation.instance.CompleteJob();
        UIAnimation.instance.FadeSettingPanel.gameObject.SetActive(false);
        UIAnimation.instance.FadeSettingPanel.DOPlayBackwards();
        foreach (DOTweenAnimation Tween in UIAnimation.instance.ExitMenu) Tween.DOPlayBackwards();
        if (SceneManager.GetActiveScene().name == "PlayOne")
        {
            if (PlayerPrefs.GetInt("ControlsSet") == 1) SteeringGet = true;
            adMobManager.instance.BannerGamePlay();
        }
        else if (SceneManager.GetActiveScene().name == "PlayTwo") adMobManager.instance.BannerGamePlay();
        GameContinue();
    }
    #endregion

    /// <summary>
    /// Reads the "PlayerName" key, which is a different key from the "name" key the sign-in code
    /// writes; when it is missing the name is "Guest". Gold is refreshed afterwards.
    /// </summary>
    private void GetPlayerProfile()
    {
        if (!PlayerPrefs.HasKey("PlayerName"))
        {
            PlayerName = "Guest";
            PlayerNameText.text = PlayerName;
        }
        else
        {
            PlayerName = PlayerPrefs.GetString("PlayerName");
            PlayerNameText.text = PlayerName;
        }
        GetGold();
    }

    /// <summary>
    /// The 200 here does not survive loading: GetGold replaces it, and a missing "MyMoney" key
    /// seeds 500.
    /// </summary>
    public int Gold = 200;
    public void GetGold()
    {
        if (!PlayerPrefs.HasKey("MyMoney"))
        {
            Gold = 500;
            PlayerPrefs.SetInt("MyMoney", Gold);
            Gold = PlayerPrefs.GetInt("MyMoney");
            GoldText.text = Gold.ToString();
        }
        else
        {
            Gold = PlayerPrefs.GetInt("MyMoney");
            GoldText.text = Gold.ToString();
        }
    }

    /// <summary>
    /// Adds to the in-memory Gold, saves it, then reloads it from the key so Gold and the label
    /// match the stored value. Example: Gold 500 plus 250 stores and shows 750.
    /// </summary>
    public void GetMoreGold(int money)
    {
        Gold += money;
        PlayerPrefs.SetInt("MyMoney", Gold);
        GetGold();
    }

    public void SetGold()
    {
        PlayerPrefs.SetInt("MyMoney", Gold);
        GoldText.text = Gold.ToString();
    }

    /// <summary>
    /// Runs every physics step while the truck panel is open outside PlayTwo. It reloads gold and
    /// saved prices, shows the name and price for CurrentTruck, and enables Drive only for an owned
    /// truck (price 0).
    /// </summary>
    private void CheckTruckPrice()
    {
        if (TruckPanel.activeInHierarchy)
        {
            GetGold();
            CheckTruckPrefs(false);
            NameText.text = TruckName[CurrentTruck];
            PriceText.text = TruckPriceString[CurrentTruck];
            if (TruckPrice[CurrentTruck] != 0)
            {
                BuyInGarage.SetActive(true);
                PriceTextButton.SetActive(true);
                DriveButton.interactable = false;
            }
            else
            {
                BuyInGarage.SetActive(false);
                PriceTextButton.SetActive(false);
                DriveButton.interactable = true;
            }
            // Index 6 counts as owned when AdRemove is 1, and every truck counts as owned when
            // UnlockAllTruck is 1, whatever its stored price.
            if (PlayerPrefs.GetInt("AdRemove") == 1)
            {
                if (CurrentTruck == 6)
                {
                    BuyInGarage.SetActive(false);
                    PriceTextButton.SetActive(false);
                    DriveButton.interactable = true;
                }
            }
            if (PlayerPrefs.GetInt("UnlockAllTruck") == 1)
            {
                BuyInGarage.SetActive(false);
                PriceTextButton.SetActive(false);
                DriveButton.interactable = true;
            }
            // Prev is disabled at index 0 and Next at index 6 or above; only indexes 1 to 5
            // re-enable both.
            if (CurrentTruck <= 0) UIAnimation.instance.Prev.interactable = false;
            else if (CurrentTruck >= 6) UIAnimation.instance.Next.interactable = false;
            else
            {
                UIAnimation.instance.Prev.interactable = true;
                UIAnimation.instance.Next.interactable = true;
            }
        }
    }

    public void BuyTruck()
    {
        // Charges the price and marks the truck owned by setting its price to 0, then saves both.
        // Example: Gold 1000 and a price of 800 leave 200 and a stored price of 0. Too little gold
        // opens the no-coin prompt and changes nothing.
        if (Gold >= TruckPrice[CurrentTruck])
        {
            Gold = Gold - TruckPrice[CurrentTruck];
            TruckPrice[CurrentTruck] = 0;
            SetGold();
            CheckTruckPrefs(true);
        }
        else NoCoinPromptPanel.SetActive(true);
    }

    /// <summary>
    /// With CheckOn, every TruckPrice entry is written to its key. Without it, existing keys
    /// overwrite TruckPrice and missing keys are seeded from TruckPrice. The index-to-key mapping
    /// is fixed and out of order (index 0 uses Truck4, index 2 uses Truck0), so indexes and key
    /// names must change together.
    /// </summary>
    private void CheckTruckPrefs(bool CheckOn)
    {
        if (CheckOn)
        {
            for (int i = 0; i < TruckPrice.Length; i++)
            {
                String Key = string.Empty;
                if (i == 0) Key = "Truck4";
                else if (i == 1) Key = "Truck3";
                else if (i == 2) Key = "Truck0";
                else if (i == 3) Key = "Truck1";
                else if (i == 4) Key = "Truck2";
                else if (i == 5) Key = "Truck5";
                else if (i == 6) Key = "Truck6";

                if (!PlayerPrefs.HasKey(Key)) PlayerPrefs.SetInt(Key, TruckPrice[i]);
                else
                {
                    PlayerPrefs.SetInt(Key, TruckPrice[i]);
                }
            }
        }
        else
        {
            for (int i = 0; i < TruckPrice.Length; i++)
            {
                String Key = string.Empty;
                if (i == 0) Key = "Truck4";
                else if (i == 1) Key = "Truck3";
                else if (i == 2) Key = "Truck0";
                else if (i == 3) Key = "Truck1";
                else if (i == 4) Key = "Truck2";
                else if (i == 5) Key = "Truck5";
                else if (i == 6) Key = "Truck6";

                if (!PlayerPrefs.HasKey(Key)) PlayerPrefs.SetInt(Key, TruckPrice[i]);
                else
                {
                    TruckPrice[i] = PlayerPrefs.GetInt(Key);
                }
            }
        }
        // Reports a first purchase when the stored price is 0 (bought) for Truck0, Truck1 or
        // Truck2.
        if (!PlayerPrefs.HasKey("FirstBuy") || PlayerPrefs.GetInt("FirstBuy") == 0)
        {
            if (PlayerPrefs.GetInt("FirstBuy") == 0 || !PlayerPrefs.HasKey("FirstBuy"))
            {
                if (PlayerPrefs.GetInt("Truck0") == 0)
                {
                    if (Social.localUser.authenticated)
                        Social.ReportProgress("YOUR_ACHIEVEMENT_ID_FIRST_BUY", 100.0f, (bool success) => { PlayerPrefs.SetInt("FirstBuy", 1); });
                }
                else if (PlayerPrefs.GetInt("Truck1") == 0)
                {
                    if (Social.localUser.authenticated)
                        Social.ReportProgress("YOUR_ACHIEVEMENT_ID_FIRST_BUY_ALT", 100.0f, (bool success) => { PlayerPrefs.SetInt("FirstBuy", 1); });
                }
                else if (PlayerPrefs.GetInt("Truck2") == 0)
                {
                    if (Social.localUser.authenticated)
                        Social.ReportProgress("YOUR_ACHIEVEMENT_ID_FIRST_BUY_ALT", 100.0f, (bool success) => { PlayerPrefs.SetInt("FirstBuy", 1); });
                }
            }
        }
    }

    public void GetMapTartget()
    {
        // Points the minimap at the playerTruck entry at CurrentTruck; in PlayOne that entry is
        // the scene truck itself.
        bl_MiniMap.instance.m_Target = playerTruck[CurrentTruck];
    }

    public void PlayGame() { RCCCarChange.instance.SelectClick(); }

    /// <summary>
    /// Fullscreen centres the anchors. Otherwise MapMin/MapMax, the anchors the minimap had at
    /// start, are restored.
    /// </summary>
    public void MapClick()
    {
        if (bl_MiniMap.isFullScreen)
        {
            MiniMap.GetComponent<RectTransform>().anchorMin = new Vector2(0.5f, 0.5f);
            MiniMap.GetComponent<RectTransform>().anchorMax = new Vector2(0.5f, 0.5f);
        }
        else
        {
            MiniMap.GetComponent<RectTransform>().anchorMin = MapMin;
            MiniMap.GetComponent<RectTransform>().anchorMax = MapMax;
        }
    }

    /// <summary>
    /// GearUp tracks which indicator GearChange left on: true with GFI shown, false with GBI shown.
    /// </summary>
    public bool GearUp = true; public float MapHight_T = 1f;

    /// <summary>
    /// The toggle is decided by whether GFI is active, so each call swaps the two indicators and
    /// GearUp follows.
    /// </summary>
    public void GearChange()
    {
        if (GFI.activeInHierarchy)
        {
            GBI.SetActive(true); GFI.SetActive(false);
            GearUp = false;
        }
        else
        {
            GBI.SetActive(false); GFI.SetActive(true);
            GearUp = true;
        }
    }

    /// <summary>
    /// Leaves the job page: unpauses and releases the truck. When the job panel was open, it shows
    /// the minimap and the mission trigger returns ten seconds later through MissionTriggerActive.
    /// </summary>
    public void DeclineMission()
    {
        Time.timeScale = 1;
        PlayerHoltGo();
        if (JobPanel.gameObject.activeInHierarchy)
        {
            MiniMap.SetActive(true);
            StartCoroutine(MissionTriggerActive());
        }
        if (PlayerPrefs.GetInt("ControlsSet") == 1) SteeringGet = true;
        UIAnimation.instance.JobPageToGame();
    }

    private IEnumerator MissionTriggerActive()
    {
        // WaitForSeconds uses scaled time, so a pause during these ten seconds delays the trigger.
        yield return new WaitForSeconds(10f);
        currentMissionTrigger.SetActive(true);
        StopCoroutine(MissionTriggerActive());
    }

    /// <summary>
    /// Starts the current mission. It resets the goods slider, clears the timer's complete flag,
    /// shows the gameplay panels, shows this mission's trailer, clears the double-reward flags and
    /// page counters, and notifies the fuel system. The trailer reads NewGameManager's current city
    /// and mission index, so both must be set before this call.
    /// </summary>
    public void AcceptMission()
    {
        MissionActive = true;
        if (PlayerPrefs.GetInt("ControlsSet") == 1) SteeringGet = true;
        TutorialSetting(3);
        // The maximum is set before the value, so the full health value is not clamped by an
        // older, smaller maximum.
        GoodsDamageSlider.maxValue = MaxHealth;
        GoodsDamageSlider.value = MaxHealth;
        TImerScript.instance.levelComplete = false;
        QualityPanel.SetActive(true);
        if (JobPanel.gameObject.activeInHierarchy)
        {
            JobPanel.SetActive(false);
            MiniMap.SetActive(true);
            PlayPanel.SetActive(true);
            MinMapObj.SetActive(true);
        }
        ActiveOnMissionTrailer();

        UIAnimation.instance.JobPageToGame();

        TotalRev.doubleReward = false; JobBonus.doubleReward = false; TimeBonus.doubleReward = false; DistBonus.doubleReward = false;
        // The stored page counters reset to 0 for the new mission, matching the UIAnimation
        // counters reset on the next line.
        PlayerPrefs.SetInt("FallPageSave", 0); PlayerPrefs.SetInt("HealthPageSave", 0); PlayerPrefs.SetInt("TimeOutPageSave", 0);
        PlayerPrefs.SetInt("WorkerPageSave", 0);
        UIAnimation.instance.FallNum = 0; UIAnimation.instance.HealthNum = 0; UIAnimation.instance.TimeNum = 0; UIAnimation.instance.KillNum = 0;

        FuelSystem.instance.NotiFiFuelFillCity(true);
    }

    /// <summary>
    /// Turns wheel steering off, then opens the job page only when it is not already open, and
    /// reports the first-job achievement at that moment.
    /// </summary>
    public void MissionPanelActivate()
    {
        SteeringGet = false;
        if (!JobPanel.gameObject.activeInHierarchy)
        {
            MiniMap.SetActive(false);
            UIAnimation.instance.GameToJobPage();
            if (!PlayerPrefs.HasKey("FirstJobDone") || PlayerPrefs.GetInt("FirstJobDone") == 0)
            { if (Social.localUser.authenticated) Social.ReportProgress("YOUR_ACHIEVEMENT_ID_FIRST_JOB", 100.0f, (bool success) => { PlayerPrefs.SetInt("FirstJobDone", 1); }); }
        }
    }

    /// <summary>
    /// Each city has one trailer object in PlayerTrailer, and its look is chosen by the mission's
    /// _trailerIndex. Example: city 2 with a mission whose _trailerIndex is 3 shows
    /// PlayerTrailer[2] with trailer 3.
    /// </summary>
    private void ActiveOnMissionTrailer()
    {
        int CityNo = NewGameManager.instance._currentCityNo;
        int TrailType = NewGameManager.instance._gmMissionsLevels[CityNo]._missions[NewGameManager.instance._currMissionIndex]._trailerIndex;
        PlayerTrailer[CityNo].SetActive(true);
        PlayerTrailer[CityNo].GetComponent<TrailerManager>().GetTrailer(TrailType);
    }

    #region Tutorial Setting
    /// <summary>
    /// Every num gives the same result here: the tutorial panel and all five step objects are
    /// hidden.
    /// </summary>
    public void TutorialSetting(int num)
    {
        TutorialPanel.SetActive(false);
        StartTut.SetActive(false); AcceleratorTut.SetActive(false); TrailerTut.SetActive(false); MapTut.SetActive(false); NewTut.SetActive(false);
    }
    #endregion
    /// <summary>
    /// Hides the banner and every managed panel, then shows the set for Num: 0 garage, 1 gameplay,
    /// 4 pause with settings, 6 and 7 paused fail screens, 9 jobs, 10 store, 11 info toggle, 13 to
    /// 15 control choices, 16 truck panel, 19 to 23 ways back to driving, 24 city map, 25 and 26
    /// close the banner. Cases 3, 12 and 17 and unlisted values leave only SettingBack on.
    /// </summary>
    public void PanelSettings(int Num)
    {
        adMobManager.instance.HideBanner();
        PlayPanel.SetActive(false); TimerPanel.SetActive(false); MiniMap.SetActive(false);
        GoodsPanel.SetActive(false); TimeOutPanel.SetActive(false);
        PausePanel.SetActive(false); SettingPanel.SetActive(false); InfoPanel.SetActive(false);
        StorePanel.SetActive(false); CompletePanel.SetActive(false); HomeGarage.SetActive(false);
        GarageMiddlePanel.SetActive(false); JobPanel.SetActive(false); ProfileTopPanel.SetActive(false);
        ProfileBottomPanel.SetActive(false); FinePanel.SetActive(false); GoodsInfoPanel.SetActive(false);
        CityMapPanel.SetActive(false); LoadingScreen.SetActive(false);
        // SettingBack is the one object the reset turns on; the pause and control cases turn it
        // off again when the game is paused.
        MinMapObj.SetActive(false); SettingBack.SetActive(true);
        TruckPanel.SetActive(false); TrailerPanel.SetActive(false);
        switch (Num)
        {
            case 0:
                HomeGarage.SetActive(true); GarageMiddlePanel.SetActive(true);
                ProfileTopPanel.SetActive(true); ProfileBottomPanel.SetActive(true);
                break;
            case 1:
                if (TutorialOn == 1) TutorialSetting(1);
                if (MissionActive) QualityPanel.SetActive(true);
                else QualityPanel.SetActive(false);
                MinMapObj.SetActive(true);
                PlayPanel.SetActive(true); TimerPanel.SetActive(true); MiniMap.SetActive(true);
                adMobManager.instance.BannerGamePlay();
                break;
            case 3:
                break;
            case 4:
                Time.timeScale = 0; PauseGame = true;
                SettingPanel.SetActive(true); SettingBack.SetActive(false); PausePanel.SetActive(true);
                break;
            case 5:
                SettingPanel.SetActive(true);
                break;
            case 6:
                Time.timeScale = 0; TimeOutPanel.SetActive(true);
                break;
            case 7:
                Time.timeScale = 0; GoodsPanel.SetActive(true);
                break;
            case 8:
                UIAnimation.instance.CompleteJob();
                break;
            case 9:
                JobPanel.SetActive(true);
                break;
            case 10:
                StorePanel.SetActive(true);
                break;
            case 11:
                // InfoPanelON survives between calls, so case 11 alternates between showing and
                // hiding the info panel while the garage set stays on.
                if (!InfoPanelON)
                {
                    InfoPanelON = true; InfoPanel.SetActive(true);
                }
                else
                {
                    InfoPanelON = false; InfoPanel.SetActive(false);
                }
                GarageMiddlePanel.SetActive(true); HomeGarage.SetActive(true);
                ProfileTopPanel.SetActive(true); ProfileBottomPanel.SetActive(true);
                break;
            case 12:
                break;
            case 13:
                // Choosing the wheel enables it and SteeringGet in PlayOne, while in PlayTwo this
                // case clears the wheel flag on Controls.
                PlayerPrefs.SetInt("ControlsSet", 1);
                SettingPanel.SetActive(true);
                // The pause panel stays under settings only when the choice is made from the
                // paused state.
                if (PauseGame) { SettingBack.SetActive(false); PausePanel.SetActive(true); }
                else { SettingBack.SetActive(true); PausePanel.SetActive(false); }
                SteerOn.SetActive(true); TouchOn.SetActive(false); AccelerometerOn.SetActive(false);
                SteerText.color = ControlColor;
                AccelerometerText.color = Color.white; TouchText.color = Color.white;
                if (SceneManager.GetActiveScene().name == "PlayOne")
                {
                    Controls.useAccelerometerForSteer = false;
                    Controls.steeringWheelControl = true;
                    SteeringGet = true;
                }
                if (SceneManager.GetActiveScene().name == "PlayTwo")
                {
                    Controls.steeringWheelControl = false; Controls.useAccelerometerForSteer = false;
                }
                break;
            case 14:
                PlayerPrefs.SetInt("ControlsSet", 2);
                SettingPanel.SetActive(true);
                if (PauseGame) { SettingBack.SetActive(false); PausePanel.SetActive(true); }
                else { SettingBack.SetActive(true); PausePanel.SetActive(false); }
                SteerOn.SetActive(false); TouchOn.SetActive(true); AccelerometerOn.SetActive(false);
                SteerText.color = Color.white;
                AccelerometerText.color = Color.white; TouchText.color = ControlColor;
                if (SceneManager.GetActiveScene().name == "PlayOne")
                {
                    Controls.steeringWheelControl = false; Controls.useAccelerometerForSteer = false;
                }
                if (SceneManager.GetActiveScene().name == "PlayTwo")
                {
                    Controls.steeringWheelControl = false; Controls.useAccelerometerForSteer = false;
                }
                SteeringGet = false;
                break;
            case 15:
                PlayerPrefs.SetInt("ControlsSet", 3);
                SettingPanel.SetActive(true);
                if (PauseGame) { SettingBack.SetActive(false); PausePanel.SetActive(true); }
                else { SettingBack.SetActive(true); PausePanel.SetActive(false); }
                SteerOn.SetActive(false); TouchOn.SetActive(false); AccelerometerOn.SetActive(true);
                SteerText.color = Color.white;
                AccelerometerText.color = ControlColor; TouchText.color = Color.white;
                if (SceneManager.GetActiveScene().name == "PlayOne")
                {
                    Controls.steeringWheelControl = false; Controls.useAccelerometerForSteer = true;
                }
                if (SceneManager.GetActiveScene().name == "PlayTwo")
                {
                    Controls.steeringWheelControl = false; Controls.useAccelerometerForSteer = true;
                }
                break;
            case 16:
                ProfileTopPanel.SetActive(true);
                TruckPanelC();
                break;
            case 17:
                break;
            case 18:
                SettingPanel.SetActive(true);
                break;
            case 19:
                // During a mission, time stops only when the goods slider has reached 0; with no
                // mission, time resumes. In both cases the goods panel and play panels come back.
                if (MissionActive)
                {
                    if (GoodsDamageSlider.value <= 0)
                    {
                        Time.timeScale = 0; SteeringGet = false;
                        QualityPanel.SetActive(true);
                    }
                }
                else
                {
                    Time.timeScale = 1;
                    QualityPanel.SetActive(false);
                }
                SpacialPurchaseCheck();
                GoodsPanel.SetActive(true);
                PlayPanel.SetActive(true); TimerPanel.SetActive(true); MiniMap.SetActive(true);
                MinMapObj.SetActive(true);
                break;
            case 20:
                // Time-out screen over the play panels; time stops during a mission and resumes
                // otherwise.
                if (MissionActive)
                {
                    Time.timeScale = 0; QualityPanel.SetActive(true);
                }
                else
                {
                    Time.timeScale = 1;
                    QualityPanel.SetActive(false);
                }
                SpacialPurchaseCheck();
                TimeOutPanel.SetActive(true);
                PlayPanel.SetActive(true); MinMapObj.SetActive(true); TimerPanel.SetActive(true);
                MiniMap.SetActive(true);
                break;
            case 21:
                if (MissionActive) QualityPanel.SetActive(true);
                else QualityPanel.SetActive(false);
                PlayPanel.SetActive(true); MinMapObj.SetActive(true);
                TimerPanel.SetActive(true); MiniMap.SetActive(true);
                break;
            case 22:
                // Adds half the tank: with a maximum of 100, a value of 30 becomes 80, and the
                // Slider clamps anything above its maximum.
                Time.timeScale = 1;
                float val = FuelSlider.maxValue / 2;
                FuelSlider.value = FuelSlider.value + val;
                if (MissionActive) QualityPanel.SetActive(true);
                else QualityPanel.SetActive(false);
                PlayPanel.SetActive(true); MinMapObj.SetActive(true); TimerPanel.SetActive(true);
                MiniMap.SetActive(true);
                break;
            case 23:
                Time.timeScale = 1;
                // Restarts the timer with a quarter of the mission's _timers: 20 gives 5.
                float Sec = NewGameManager.instance._gmMissionsLevels[NewGameManager.instance._currentCityNo]._missions[NewGameManager.instance._currMissionIndex]._timers;
                Sec = Sec / 4;
                TImerScript.instance.minutes = Sec;
                if (MissionActive) QualityPanel.SetActive(true);
                else QualityPanel.SetActive(false);
                PlayPanel.SetActive(true); TimerPanel.SetActive(true); MinMapObj.SetActive(true);
                MiniMap.SetActive(true);
                break;
            case 24:
                CityMapPanel.SetActive(true);
                break;
            case 25:
                adMobManager.instance.CloseBanner();
                break;
            case 26:
                adMobManager.instance.CloseBanner();
                LoadingScreen.SetActive(true);
                break;
            default:
                break;
        }
    }

    /// <summary>
    /// Called from FixedUpdate through CheckMissionStatus, where Time.deltaTime is the fixed step,
    /// so during a mission the slider gains one unit per second of game time.
    /// </summary>
    public void GetFuel()
    {
        if (MissionActive)
        {
            if (FuelSlider.value <= FuelSlider.maxValue) FuelSlider.value += Time.deltaTime;
            else FuelSlider.value = FuelSlider.maxValue;
        }
    }

    /// <summary>
    /// Converts the straight-line distance to the mission drop point into display units. At 250
    /// world units or more it divides by 250 and shows km; below that it divides by 4 and shows m.
    /// The fraction is dropped before dividing. Example: 1300 gives 5.2, shown as "5 km"; 100 gives
    /// "25 m".
    /// </summary>
    private void GetDistance()
    {
        if (MissionActive)
        {
            Transform player = playerIns.transform;
            Transform target = NewGameManager.instance._gmMissionsLevels[NewGameManager.instance._currentCityNo]._missions[NewGameManager.instance._currMissionIndex]._dropPoint;
            float distance = Vector3.Distance(player.position, target.position);
            NewDistace = distance;
            if (distance >= 250f)
            {
                NewDistace = (int)distance / 250f;
                DistaceText.text = Mathf.Round(NewDistace) + " km";
            }
            else
            {
                NewDistace = (int)distance / 4f;
                DistaceText.text = Mathf.Round(NewDistace) + " m";
            }
        }
        // The speed text updates on every call, with or without a mission.
        SpeedText.text = Mathf.Round(speed) + " Km/h";
    }

    /// <summary>
    /// Fines and fuel run only during a mission; GetDistance runs either way and skips the distance
    /// part itself when no mission is active.
    /// </summary>
    private void CheckMissionStatus()
    {
        if (MissionActive) { GetSpeedFine(); GetDistance(); GetFuel(); }
        else GetDistance();
    }

    /// <summary>
    /// The fine is ten per point of goods health lost, capped at 1000. Example: maximum 100 and
    /// value 40 give 600; value 0 gives 1000.
    /// </summary>
    public void GetDamageFine()
    {
        float val = GoodsDamageSlider.maxValue - GoodsDamageSlider.value;
        val *= 10;
        if (val < 1000) GoodsDamage = val;
        else GoodsDamage = 1000;
    }

    /// <summary>
    /// Checked at most once per OnceInSec seconds: OnceInFiveSec is set at a check and cleared by
    /// the Invoke OnceInSec seconds later.
    /// </summary>
    private void GetSpeedFine()
    {
        if (!OnceInFiveSec)
        {
            if (MissionActive)
            {
                // The latch is set before any branch, so the speed is sampled once per interval
                // even when no fine results.
                OnceInFiveSec = true;
                // Above 100 up to 110 is fined 100; above 110 takes the else-if below.
                if (speed > 100 && speed <= 110)
                {
                    // While the fine panel is already open, nothing in this band changes.
                    if (!FinePanel.activeInHierarchy)
                    {
                        // A fine is charged only when neither band flag is set, so staying above
                        // 100 charges once. Moving between bands without dropping to 100 or below
                        // charges nothing, and the message shows the last CurruntFine.
                        if (!SpeedLimitFifty && !SpeedLimitEighty)
                        {
                            CurruntFine = 100;
                            // Gold never goes below 0: with 60 gold, a fine of 100 leaves 0.
                            if (Gold >= CurruntFine) Gold -= (int)CurruntFine;
                            else Gold = 0;
                            PlayerPrefs.SetInt("MyMoney", Gold);
                            if (speed > 70)
                            {
                                if (!PlayerPrefs.HasKey("whizz") || PlayerPrefs.GetInt("whizz") == 0)
                                { if (Social.localUser.authenticated) Social.ReportProgress("YOUR_ACHIEVEMENT_ID_WHIZZ", 100.0f, (bool success) => { PlayerPrefs.SetInt("whizz", 1); }); }
                            }
                        }
                        // The band flag is set even when no fine was charged, which keeps later
                        // checks in this band from charging.
                        SpeedLimitFifty = true; SpeedLimitEighty = false;
                        FinePanel.SetActive(true);
                        SpeedFineText.text = "Regular speed limit = " + InCityLimit + " KMPH\nTotal Fine = " + CurruntFine + " $";
                    }

                }
                else if (speed > 110)
                {
                    if (!FinePanel.activeInHierarchy)
                    {
                        if (!SpeedLimitEighty && !SpeedLimitFifty)
                        {
                            // Above 110 the fine is 500, with the same rule that Gold stops at 0.
                            CurruntFine = 500;
                            if (Gold >= CurruntFine) Gold -= (int)CurruntFine;
                            else Gold = 0;
                            PlayerPrefs.SetInt("MyMoney", Gold);
                        }
                        SpeedLimitFifty = false; SpeedLimitEighty = true;
                        FinePanel.SetActive(true);
                        SpeedFineText.text = "Regular speed limit = " + OutCityLimit + " KMPH\nTotal Fine = " + CurruntFine + " $";
                    }

                }
                else
                {
                    // At 100 or below both bands clear and the panel closes, so the next time the
                    // speed goes above 100 a fine is charged again.
                    SpeedLimitFifty = false; SpeedLimitEighty = false;
                    FinePanel.SetActive(false);
                    SpeedFineText.text = "No Mission Active Now";
                }
            }
            if (speed >= 100)
                if (!PlayerPrefs.HasKey("expert") || PlayerPrefs.GetInt("expert") == 0)
                { if (Social.localUser.authenticated) Social.ReportProgress("YOUR_ACHIEVEMENT_ID_EXPERT", 100.0f, (bool success) => { PlayerPrefs.SetInt("expert", 1); }); }
            // InvokeOnceInFiveSec clears the latch after OnceInSec seconds of scaled time; while
            // the game is paused the latch stays set.
            Invoke("InvokeOnceInFiveSec", OnceInSec);
        }
    }

    private void InvokeOnceInFiveSec()
    {
        OnceInFiveSec = false;
    }

    /// <summary>
    /// Toggles the goods info panel. During a mission it fills the panel from the current mission's
    /// data; otherwise it makes sure the panel ends up hidden.
    /// </summary>
    public void GetGoodsInfo()
    {
        if (!GoodsInfoPanel.activeInHierarchy) GoodsInfoPanel.SetActive(true);
        else GoodsInfoPanel.SetActive(false);
        if (MissionActive)
        {
            string Company = NewGameManager.instance._gmMissionsLevels[NewGameManager.instance._currentCityNo]._missions[NewGameManager.instance._currMissionIndex].CouriorCompany;
            string Product = NewGameManager.instance._gmMissionsLevels[NewGameManager.instance._currentCityNo]._missions[NewGameManager.instance._currMissionIndex].CouriorType;
            string Destination = NewGameManager.instance._gmMissionsLevels[NewGameManager.instance._currentCityNo]._missions[NewGameManager.instance._currMissionIndex].CouriorCity;
            string Money = NewGameManager.instance._gmMissionsLevels[NewGameManager.instance._currentCityNo]._missions[NewGameManager.instance._currMissionIndex]._cashPoints.ToString();
            string Dist = NewGameManager.instance._gmMissionsLevels[NewGameManager.instance._currentCityNo]._missions[NewGameManager.instance._currMissionIndex].ShowDistance;
            string TravelTime = NewGameManager.instance._gmMissionsLevels[NewGameManager.instance._currentCityNo]._missions[NewGameManager.instance._currMissionIndex].ShowTime;
            GoodsInfoText.text = "Logistics = " + Company + "\nProduct = " + Product + "\nDestination = " + Destination + "\nEarnings = " + Money + " $\nTravel Distance = " + Dist + "\n" + TravelTime;
        }
        else if (GoodsInfoPanel.activeInHierarchy) GoodsInfoPanel.SetActive(false);
    }

    /// <summary>
    /// Flips the controller's headlight flag and mirrors it on the icon image.
    /// </summary>
    public void HeadLightON()
    {
        Controls.headLightsOn = !Controls.headLightsOn;
        if (Controls.headLightsOn)
        {
            HeadLight_On_UI.GetComponent<Image>().enabled = true;
        }
        else
        {
            HeadLight_On_UI.GetComponent<Image>().enabled = false;
        }
    }
    /// <summary>
    /// Each press toggles left, clears right and hazard, and starts a new blink coroutine; an
    /// earlier loop ends at its next check once its flag is false.
    /// </summary>
    public void TurnLeft()
    {
        turnLeftOn = !turnLeftOn; turnRightOn = false; turnBothOn = false;
        StartCoroutine(IndecatorOn());
    }
    public void TurnRight()
    {
        turnRightOn = !turnRightOn; turnLeftOn = false; turnBothOn = false;
        StartCoroutine(IndecatorOn());
    }
    /// <summary>
    /// Hazard sets or clears both sides together, along with its own flag.
    /// </summary>
    public void TurnBothOn()
    {
        if (!turnBothOn)
        {
            turnBothOn = true;
            turnLeftOn = true; turnRightOn = true;
        }
        else
        {
            turnBothOn = false; turnLeftOn = false; turnRightOn = false;
        }
        StartCoroutine(IndecatorOn());
    }

    /// <summary>
    /// Chooses a branch once, from the flags at start, then blinks that side's lights and icons:
    /// 0.5 s off, then 0.5 s on, per cycle. Each loop checks its flag only at the end of a cycle,
    /// so the lights always finish in the off state. The hazard branch keeps running while the left
    /// flag is set.
    /// </summary>
    IEnumerator IndecatorOn()
    {
        if (turnLeftOn && turnRightOn)
        {
            do
            {
                yield return new WaitForSeconds(0.5f);
                foreach (Light L in LightMan.LightLeft) { L.enabled = true; }
                LeftIn.GetComponent<Image>().enabled = true;
                        foreach (Light L in LightMan.LightRight) { L.enabled = true; }
                RightIn.GetComponent<Image>().enabled = true;
                    yield return new WaitForSeconds(0.5f);
                foreach (Light L in LightMan.LightLeft) { L.enabled = false; }
                LeftIn.GetComponent<Image>().enabled = false;
                        foreach (Light L in LightMan.LightRight) { L.enabled = false; }
                RightIn.GetComponent<Image>().enabled = false;
            } while (turnLeftOn);
        }
        else if (turnLeftOn && !turnRightOn)
        {
            do
            {
                yield return new WaitForSeconds(0.5f);
                foreach (Light L in LightMan.LightLeft) { L.enabled = true; }
                LeftIn.GetComponent<Image>().enabled = true;
                    yield return new WaitForSeconds(0.5f);
                foreach (Light L in LightMan.LightLeft) { L.enabled = false; }
                LeftIn.GetComponent<Image>().enabled = false;
            } while (turnLeftOn);
        }
        else if (turnRightOn && !turnLeftOn)
        {
            do
            {
                yield return new WaitForSeconds(0.5f);
                foreach (Light L in LightMan.LightRight) { L.enabled = true; }
                RightIn.GetComponent<Image>().enabled = true;
                    yield return new WaitForSeconds(0.5f);
                foreach (Light L in LightMan.LightRight) { L.enabled = false; }
                RightIn.GetComponent<Image>().enabled = false;
            } while (turnRightOn);
        }
    }

    /// <summary>
    /// Stores the spawn index that GameStart and SpawnOnStart read later; num must be a valid
    /// SpawnPoints index.
    /// </summary>
    public void CitySelected(int num)
    {
        SpawnPoint = SpawnPoints[num];
        PlayerPrefs.SetInt("SpawnPoint", num);
    }

    /// <summary>
    /// Uses the same anchor switch as MapClick: centred anchors in fullscreen, the saved start
    /// anchors otherwise.
    /// </summary>
    public void MiniMapCall()
    {
        if (bl_MiniMap.isFullScreen)
        {
            MiniMap.GetComponent<RectTransform>().anchorMin = new Vector2(0.5f, 0.5f);
            MiniMap.GetComponent<RectTransform>().anchorMax = new Vector2(0.5f, 0.5f);
        }
        else
        {
            MiniMap.GetComponent<RectTransform>().anchorMin = MapMin;
            MiniMap.GetComponent<RectTransform>().anchorMax = MapMax;
        }
    }

    /// <summary>
    /// In PlayOne it rebinds playerIns, the minimap and the camera to the scene truck at
    /// CurrentTruck. It then reports the cash achievements when Gold reaches 5000 or 10000 and the
    /// matching flag is not yet stored.
    /// </summary>
    public void PlayerUpdate()
    {
        if (SceneManager.GetActiveScene().name == "PlayOne")
        {
            playerIns = playerTruck[CurrentTruck];
            bl_MiniMap.instance.m_Target = playerIns;
            RCCCarCamera.instance.playerCar = playerIns.transform;
        }

        if (!PlayerPrefs.HasKey("cash1") || PlayerPrefs.GetInt("cash1") == 0)
        { if (Gold >= 5000) Social.ReportProgress("YOUR_ACHIEVEMENT_ID_CASH_1", 100.0f, (bool success) => { PlayerPrefs.SetInt("cash1", 1); }); }
        if (!PlayerPrefs.HasKey("cash2") || PlayerPrefs.GetInt("cash2") == 0)
        { if (Gold >= 10000) Social.ReportProgress("YOUR_ACHIEVEMENT_ID_CASH_2", 100.0f, (bool success) => { PlayerPrefs.SetInt("cash2", 1); }); }
    }

    public void PlayerHolt()
    {
        // A kinematic body is not moved by physics, so the truck stays put until PlayerHoltGo.
        PlayerRB.isKinematic = true;
    }
    public void PlayerHoltGo()
    {
        PlayerRB.isKinematic = false;
    }

    /// <summary>
    /// The icon's enabled state is the brake state. Engaging freezes the body's position; releasing
    /// sets the constraints to None, which also clears any rotation freezes.
    /// </summary>
    public void HandBreackButton()
    {
        if (!HandBrake_UI.GetComponent<Image>().enabled)
        {
            HandBrake_UI.GetComponent<Image>().enabled = true;
            PlayerRB.constraints = RigidbodyConstraints.FreezePosition;
        }
        else
        {
            HandBrake_UI.GetComponent<Image>().enabled = false;
            PlayerRB.constraints = RigidbodyConstraints.None;

        }
    }

    #region TrailerManagage
    /// <summary>
    /// Copies the current truck's pose onto playerTruck[CurrentTruck] after PlayerUpdate rebinds,
    /// holds it kinematic, resets the trailer in PlayTwo, and releases it after 0.5 s of scaled
    /// time through HoltGo.
    /// </summary>
    public void TrailerLoad()
    {
        // TruckHolder keeps the truck from before the rebind, so its pose can still be copied
        // after PlayerUpdate changes playerIns.
        GameObject TruckHolder = playerIns;
        PlayerUpdate();
        PlayerHolt();
        playerTruck[CurrentTruck].transform.position = TruckHolder.transform.position;
        playerTruck[CurrentTruck].transform.rotation = TruckHolder.transform.rotation;
        if (TutorialOn == 1) TutorialSetting(4);
        if (SceneManager.GetActiveScene().name == "PlayTwo")
            TrailerM.ResetTrailerTransform();
        Invoke("HoltGo", 0.5f);
    }
    void HoltGo() { PlayerHoltGo(); }

    /// <summary>
    /// Performs the same pose copy as TrailerLoad without the hold, then hides the current city's
    /// trailer.
    /// </summary>
    public void TrailerUnload()
    {
        GameObject TruckHolder = playerIns;
        PlayerUpdate();
        playerTruck[CurrentTruck].transform.position = TruckHolder.transform.position;
        playerTruck[CurrentTruck].transform.rotation = TruckHolder.transform.rotation;
        PlayerTrailer[NewGameManager.instance._currentCityNo].SetActive(false);
    }
    /// <summary>
    /// Wraps past the last loader: setting -1 and calling again increments to 0.
    /// </summary>
    public void TrailerNext()
    {
        if (CurrentTrailer < TrailerM.PlayerLoader.Length - 1) { CurrentTrailer++; TrailerM.GetTrailer(CurrentTrailer); }
        else { CurrentTrailer = -1; TrailerNext(); }
    }
    /// <summary>
    /// Wraps below 0: setting Length and calling again decrements to Length - 1.
    /// </summary>
    public void TrailerPre()
    {
        if (CurrentTrailer > 0) { CurrentTrailer--; TrailerM.GetTrailer(CurrentTrailer); }
        else { CurrentTrailer = TrailerM.PlayerLoader.Length; TrailerPre(); }
    }

    /// <summary>
    /// Switches the trailer on before loading the chosen index into it.
    /// </summary>
    public void TrailerSet(int Num)
    {
        CurrentTrailer = Num;
        TrailerM.TrailerOn();
        TrailerM.GetTrailer(CurrentTrailer);
    }
    #endregion

    #region TruckManage
    /// <summary>
    /// With 7 trucks, index 6 wraps to 0 by way of -1 and the recursive call.
    /// </summary>
    public void TruckNext()
    {
        if (CurrentTruck < playerTruck.Length - 1) { CurrentTruck++; CurrentSelectTruck(); }
        else { CurrentTruck = -1; TruckNext(); }
    }
    /// <summary>
    /// Index 0 wraps to Length - 1 the same way, by way of Length.
    /// </summary>
    public void TruckPrev()
    {
        if (CurrentTruck > 0) { CurrentTruck--; CurrentSelectTruck(); }
        else { CurrentTruck = playerTruck.Length; TruckPrev(); }
    }
    /// <summary>
    /// Outside PlayTwo, all trucks are hidden so only the selected one shows. In PlayTwo, the
    /// prefabs are left alone and playerIns stays the truck that PlayerReference created.
    /// </summary>
    public void CurrentSelectTruck()
    {
        if (SceneManager.GetActiveScene().name != "PlayTwo")
            foreach (GameObject Truck in playerTruck) { Truck.SetActive(false); }
        // The choice is saved immediately, so Start in the next scene restores it.
        PlayerPrefs.SetInt("ThisTruck", CurrentTruck);
        playerTruck[CurrentTruck].SetActive(true);
        if (SceneManager.GetActiveScene().name != "PlayTwo") playerIns = playerTruck[CurrentTruck];
        // PlayOne reloads the trailer through TrailerM, which still refers to the truck that
        // PlayerReference bound.
        if (SceneManager.GetActiveScene().name == "PlayOne")
            TrailerM.GetTrailer(CurrentTrailer);
        if (SceneManager.GetActiveScene().name == "Home")
        {
            UIAnimation.instance.VehicleBar(CurrentTruck);
        }
    }
    #endregion

    #region PanelActive
    /// <summary>
    /// Toggles the truck panel. Closing goes through PanelSettings(1) to the gameplay set; opening
    /// outside Home first puts the truck back at its saved spawn point.
    /// </summary>
    public void TruckPanelC()
    {
        if (TruckPanel.activeInHierarchy) PanelSettings(1);
        else
        {
            if (SceneManager.GetActiveScene().name != "Home")
                SpawnOnStart();
            TruckPanel.SetActive(true);
        }
    }

    public void TrailerPanelC()
    {
        TrailerPanel.SetActive(true);

    }
    /// <summary>
    /// Hides the truck and trailer panels, brings back the play panel and minimap, and rebinds the
    /// player through PlayerUpdate.
    /// </summary>
    public void TruckPanelDone()
    {
        TruckPanel.SetActive(false);
        PlayPanel.SetActive(true); MiniMap.SetActive(true);
        TrailerPanel.SetActive(false);
        PlayerUpdate();
    }
    /// <summary>
    /// With done equal to 0, only PickPoints[num] and its minimap icon are shown; any other value
    /// shows them all and ignores num.
    /// </summary>
    public void PickPointActive(int num, int done)
    {
        if (done == 0)
        {
            foreach (GameObject GO in PickPoints)
            {
                GO.SetActive(false);
                GO.GetComponentInChildren<bl_MiniMapItem>().HideItem();
            }
            PickPoints[num].SetActive(true);
            PickPoints[num].GetComponentInChildren<bl_MiniMapItem>().ShowItem();
        }
        else
        {
            foreach (GameObject GO in PickPoints)
            {
                GO.SetActive(true);
                GO.GetComponentInChildren<bl_MiniMapItem>().ShowItem();
            }
        }
    }

    /// <summary>
    /// Moves playerIns to the saved spawn point. In PlayOne it also holds the truck kinematic,
    /// unpauses, shows the gameplay set and releases the truck after one second of scaled time.
    /// </summary>
    public void SpawnOnStart()
    {
        // In PlayTwo, playerIns stays the instantiated copy.
        if (playerIns && SceneManager.GetActiveScene().name != "PlayTwo") playerIns = playerTruck[CurrentTruck];
        // When a SpawnPoint is already assigned, it is refreshed from the saved index.
        if (SpawnPoint) { int Num = PlayerPrefs.GetInt("SpawnPoint"); SpawnPoint = SpawnPoints[Num]; }

        if (SceneManager.GetActiveScene().name == "PlayOne")
        {
            int Num = PlayerPrefs.GetInt("SpawnPoint");
            playerIns.transform.position = SpawnPoints[Num].transform.position;
            playerIns.transform.rotation = SpawnPoints[Num].transform.rotation;
            PlayerHolt();
            Time.timeScale = 1;
            PanelSettings(1);
            Invoke("PlayerHoltGo", 1);
        }
        else
        {
            int Num = PlayerPrefs.GetInt("SpawnPoint");
            playerIns.transform.position = SpawnPoints[Num].transform.position;
            playerIns.transform.rotation = SpawnPoints[Num].transform.rotation;
        }
    }

    public void PickPointsActive()
    {
        foreach (GameObject GO in PickPoints)
        {
            GO.SetActive(true);
        }
    }

    public void HornPlay()
    {
        // The horn plays only when UIAnimation reports audio as active.
        if (UIAnimation.instance.AudioActive)
            playerIns.GetComponent<SoundManager>().PlayHorn();
    }

    /// <summary>
    /// CameraCount 6 hides the five meters and the driver. Any other count shows them and the
    /// minimap again, but only while the game is not paused and the play panel is open.
    /// </summary>
    public void CheckCamView()
    {
        if (CameraCount == 6)
        {
            Meter1.SetActive(false); Meter2.SetActive(false); Meter3.SetActive(false); Meter4.SetActive(false); Meter5.SetActive(false);
            if (PlayerManager.Driver.activeInHierarchy) PlayerManager.Driver.SetActive(false);
        }
        else if (!PauseGame && PlayPanel.activeInHierarchy)
        {
            MiniMap.SetActive(true);
            Meter1.SetActive(true); Meter2.SetActive(true); Meter3.SetActive(true); Meter4.SetActive(true); Meter5.SetActive(true);
            if (!PlayerManager.Driver.activeInHierarchy) PlayerManager.Driver.SetActive(true);
        }
    }

    /// <summary>
    /// CameraCount 1 only closes the banner; every other count restores the gameplay set.
    /// </summary>
    public void StartCameraUI()
    {
        if (CameraCount == 1) PanelSettings(25);
        else PanelSettings(1);
    }

    #endregion
    /// <summary>
    /// Fills one job row per CourierCompany entry from the current city's missions, with mission i
    /// feeding row i. Every row array and the city's mission list need at least that many entries.
    /// Each row's trailer picture is TrailerSprite at that mission's _trailerIndex.
    /// </summary>
    public void JobStatus()
    {
        int CityNo = NewGameManager.instance._currentCityNo;
        int TrailType = NewGameManager.instance._gmMissionsLevels[CityNo]._missions[NewGameManager.instance._currMissionIndex]._trailerIndex;
        for (int i = 0; i < CourierCompany.Length; i++)
        {
            TrailerImage[i].sprite = TrailerSprite[NewGameManager.instance._gmMissionsLevels[CityNo]._missions[i]._trailerIndex];
        }

        for (int i = 0; i < CourierCompany.Length; i++)
        {
            CourierCompany[i].text = NewGameManager.instance._gmMissionsLevels[CityNo]._missions[i].CouriorCompany;
            CourierName[i].text = NewGameManager.instance._gmMissionsLevels[CityNo]._missions[i].CityName;
            CourierType[i].text = NewGameManager.instance._gmMissionsLevels[CityNo]._missions[i].CouriorType;
            TypeName[i].text = NewGameManager.instance._gmMissionsLevels[CityNo]._missions[i].CouriorCity;
            CourierDest[i].text = NewGameManager.instance._gmMissionsLevels[CityNo]._missions[i].ShowDistance;
            CourierTime[i].text = NewGameManager.instance._gmMissionsLevels[CityNo]._missions[i].ShowTime;
            CostText[i].text = "$" + NewGameManager.instance._gmMissionsLevels[CityNo]._missions[i]._cashPoints;
        }
        CityName = CurCityName[NewGameManager.instance._currentCityNo];
        CityNameText.text = "Selected City " + CityName;
    }

    /// <summary>
    /// Reads stored purchase flags and disables the matching purchase and unlock buttons for the
    /// active scene. A missing AdRemove, UnlockAllTruck, unlockAllJobs or UnlockAllLevel key is
    /// seeded with 0, and its button stays available. The menu scenes use PurchaseButton indexes 0
    /// to 5, and PlayOne uses only index 0.
    /// </summary>
    public void SpacialPurchaseCheck()
    {
        if (SceneManager.GetActiveScene().name == "garage")
        {
            if (PlayerPrefs.HasKey("AdRemove"))
            {
                if (PlayerPrefs.GetInt("AdRemove") == 1) { SpacialOfferButton.SetActive(false); PurchaseButton[4].interactable = false; }
                else SpacialOfferButton.SetActive(true);
            }
            else { PlayerPrefs.SetInt("AdRemove", 0); SpacialOfferButton.SetActive(true); }
            if (PlayerPrefs.GetInt("AdRemove") == 1) { SpacialOfferButton.SetActive(false); PurchaseButton[4].interactable = false; }
            // Flags here only ever switch buttons off, so owning several bundles leaves the union
            // of their buttons disabled.
            if (PlayerPrefs.GetInt("getall") == 1)
            {
                PurchaseButton[0].interactable = false; PurchaseButton[1].interactable = false; PurchaseButton[2].interactable = false;
                PurchaseButton[3].interactable = false; PurchaseButton[4].interactable = false; PurchaseButton[5].interactable = false;
            }
            if (PlayerPrefs.GetInt("3in1") == 1)
            {
                PurchaseButton[1].interactable = false; PurchaseButton[2].interactable = false; PurchaseButton[4].interactable = false;
            }
            if (PlayerPrefs.GetInt("2in1") == 1) PurchaseButton[2].interactable = false;
            if (PlayerPrefs.GetInt("twoex") == 1) PurchaseButton[3].interactable = false;
            if (PlayerPrefs.GetInt("adoff") == 1) PurchaseButton[4].interactable = false;
            if (PlayerPrefs.GetInt("twoexadoff") == 1) { PurchaseButton[3].interactable = false; PurchaseButton[4].interactable = false; PurchaseButton[5].interactable = false; }
        }
        if (SceneManager.GetActiveScene().name == "Home")
        {
            #region Unclock Truck
            if (PlayerPrefs.HasKey("UnlockAllTruck"))
            {
                if (PlayerPrefs.GetInt("UnlockAllTruck") == 1)
                {
                    unclockTrucksButton.SetActive(false);
                }
                else unclockTrucksButton.SetActive(true);
            }
            else { PlayerPrefs.SetInt("UnlockAllTruck", 0); unclockTrucksButton.SetActive(true); }
            if (PlayerPrefs.GetInt("AdRemove") == 1) { PurchaseButton[4].interactable = false; }
            if (PlayerPrefs.GetInt("getall") == 1)
            {
                PurchaseButton[0].interactable = false; PurchaseButton[1].interactable = false; PurchaseButton[2].interactable = false;
                PurchaseButton[3].interactable = false; PurchaseButton[4].interactable = false; PurchaseButton[5].interactable = false;
            }
            if (PlayerPrefs.GetInt("3in1") == 1)
            {
                PurchaseButton[1].interactable = false; PurchaseButton[2].interactable = false; PurchaseButton[4].interactable = false;
            }
            if (PlayerPrefs.GetInt("2in1") == 1) PurchaseButton[2].interactable = false;
            if (PlayerPrefs.GetInt("twoex") == 1) PurchaseButton[3].interactable = false;
            if (PlayerPrefs.GetInt("adoff") == 1) PurchaseButton[4].interactable = false;
            if (PlayerPrefs.GetInt("twoexadoff") == 1) { PurchaseButton[3].interactable = false; PurchaseButton[4].interactable = false; PurchaseButton[5].interactable = false; }
            #endregion
            #region Unclock Jobs
            if (PlayerPrefs.HasKey("unlockAllJobs"))
            {
                if (PlayerPrefs.GetInt("unlockAllJobs") == 1)
                {
                    unclockJobsButton.SetActive(false);
                }
                else
                {
                    unclockJobsButton.SetActive(true);
                }
            }
            else { PlayerPrefs.SetInt("unlockAllJobs", 0); unclockJobsButton.SetActive(true); }
            // UnlockLevel runs before the flag check and again when the flag is 0 or missing.
            UIAnimation.instance.UnlockLevel();
            if (PlayerPrefs.HasKey("UnlockAllLevel"))
            {
                if (PlayerPrefs.GetInt("UnlockAllLevel") == 1)
                {
                    unclockJobsButton.SetActive(false);
                }
                else
                {
                    unclockJobsButton.SetActive(true);
                    UIAnimation.instance.UnlockLevel();
                }
            }
            else { PlayerPrefs.SetInt("UnlockAllLevel", 0); unclockJobsButton.SetActive(true); UIAnimation.instance.UnlockLevel(); }
            #endregion
        }
        if (SceneManager.GetActiveScene().name == "PlayOne")
        {
            #region Unclock Jobs
            if (PlayerPrefs.HasKey("unlockAllJobs"))
            {
                if (PlayerPrefs.GetInt("unlockAllJobs") == 1)
                {
                    unclockJobsButton.SetActive(false);
                    unclockJobsButton2.interactable = false;
                }
                else
                {
                    unclockJobsButton.SetActive(true);
                    unclockJobsButton2.interactable = true;
                }
            }
            else { PlayerPrefs.SetInt("unlockAllJobs", 0); unclockJobsButton.SetActive(true); unclockJobsButton2.enabled = true; }
            #endregion
            #region Unclock Truck
            if (PlayerPrefs.HasKey("UnlockAllTruck"))
            {
                if (PlayerPrefs.GetInt("UnlockAllTruck") == 1)
                {
                    if (unclockTrucksButton1) unclockTrucksButton1.interactable = false;
                    unclockTrucksButton2.interactable = false;
                    unclockTrucksButton3.interactable = false;
                    if (unclockTrucksButton4) unclockTrucksButton4.interactable = false;
                }
                else
                {
                    if (unclockTrucksButton1) unclockTrucksButton1.interactable = true;
                    unclockTrucksButton2.interactable = true;
                    unclockTrucksButton3.interactable = true;
                    if (unclockTrucksButton4) unclockTrucksButton4.interactable = true;
                }
            }
            else { PlayerPrefs.SetInt("UnlockAllTruck", 0); if (unclockTrucksButton1) unclockTrucksButton1.enabled = true; if (unclockTrucksButton4) unclockTrucksButton4.enabled = true; unclockTrucksButton2.enabled = true; unclockTrucksButton3.enabled = true; }
            if (PlayerPrefs.GetInt("twoexadoff") == 1)
            {
                PurchaseButton[0].interactable = false;
            }
            #endregion
            // UnlockAll on UIAnimation turns the jobs unlock button back on after the checks
            // above.
            if (UIAnimation.instance.UnlockAll)
            {
                unclockJobsButton.SetActive(true);
                unclockJobsButton2.interactable = true;
            }
        }
        if (SceneManager.GetActiveScene().name == "PlayTwo")
        {
            #region Unclock Jobs
            UIAnimation.instance.UnlockLevel();
            if (PlayerPrefs.HasKey("UnlockAllLevel"))
            {
                if (PlayerPrefs.GetInt("UnlockAllLevel") == 1)
                {
                    unclockJobsButton.SetActive(false);
                    unclockJobsButton2.interactable = false;
                    UIAnimation.instance.IAPDone();
                }
                else
                {
                    unclockJobsButton.SetActive(true);
                    unclockJobsButton2.interactable = true;
                }
            }
            else { PlayerPrefs.SetInt("UnlockAllLevel", 0); unclockJobsButton.SetActive(true); unclockJobsButton2.enabled = true; }
            #endregion
            #region Unclock Truck
            if (PlayerPrefs.HasKey("UnlockAllTruck"))
            {
                if (PlayerPrefs.GetInt("UnlockAllTruck") == 1)
                {
                    if (unclockTrucksButton1) unclockTrucksButton1.interactable = false;
                    if (unclockTrucksButton4) unclockTrucksButton4.interactable = false;
                    unclockTrucksButton2.interactable = false;
                    unclockTrucksButton3.interactable = false;
                }
                else
                {
                    if (unclockTrucksButton1) unclockTrucksButton1.interactable = true;
                    if (unclockTrucksButton4) unclockTrucksButton4.interactable = true;
                    unclockTrucksButton2.interactable = true;
                    unclockTrucksButton3.interactable = true;
                }
            }
            else { PlayerPrefs.SetInt("UnlockAllTruck", 0); unclockTrucksButton2.enabled = true; unclockTrucksButton3.enabled = true; }
            #endregion
        }
    }

    public void spacialOfferCall()
    {
        if (SpacialOfferPanel.activeInHierarchy) SpacialOfferPanel.SetActive(false);
        else SpacialOfferPanel.SetActive(true);
    }

    /// <summary>
    /// Lets every mission button in the scene refresh its own lock first. Any button that is still
    /// locked is forced open: child 3 is hidden, the button becomes clickable, the title and cost
    /// are filled from its mission data, and the lock image is swapped and hidden.
    /// </summary>
    public void UnclockAllJobs()
    {
        foreach (MissionButtonScript MissionButton in FindObjectsOfType<MissionButtonScript>())
        {
            MissionButton.LockUnlockMission();
            if (MissionButton.LockImage.enabled)
            {
                MissionButton.clickableTrue = true;
                MissionButton.gameObject.transform.GetChild(3).gameObject.SetActive(false);
                MissionButton.gameObject.GetComponent<Button>().interactable = true;
                MissionButton._shipmentTitles.text = MissionButton._gmInstance._gmMissionsLevels[MissionButton._currentCity]._missions[MissionButton._missionIndex]._shipMentTitle;
                MissionButton._costs.text = MissionButton._gmInstance._gmMissionsLevels[MissionButton._currentCity]._missions[MissionButton._missionIndex]._cashPoints.ToString();
                MissionButton.LockImage.sprite = MissionButton.UnLock;
                MissionButton.LockImage.enabled = false;
            }
        }
    }

    public void PromptToStore()
    {
        NoCoinPromptPanel.SetActive(false); UIAnimation.instance.GarageToStore();
    }

    /// <summary>
    /// Toggles the purchase success prompt. SuccessPromtCallFalse first turns the main prompt on
    /// and all five variants off, then the main prompt is set opposite to its state before the
    /// call. In PlayOne the purchase buttons are rechecked.
    /// </summary>
    public void SuccessPromtCall()
    {
        if (IAPSuccesPrompt.activeInHierarchy) { SuccessPromtCallFalse(); IAPSuccesPrompt.SetActive(false); }
        else { SuccessPromtCallFalse(); IAPSuccesPrompt.SetActive(true); }
        if (SceneManager.GetActiveScene().name == "PlayOne")
            SpacialPurchaseCheck();
    }

    public void SuccessPromtCallFalse()
    {
        IAPSuccesPrompt.SetActive(true);
        IAPSuccesPromptCoin.SetActive(false);
        IAPSuccesPromptJobs.SetActive(false);
        IAPSuccesPromptTrucks.SetActive(false);
        IAPSuccesPromptOther.SetActive(false);
        IAPSuccesPromptSpacial.SetActive(false);
    }

    /// <summary>
    /// Stores num as the free-mode flag that GameStart reads in the next scene. Passing 1 in Home
    /// with the mode panel open first requests a rewarded ad; the flag is stored whether or not an
    /// ad plays.
    /// </summary>
    public void ActiveFreeMode(int num)
    {
        if (num == 1)
        {
            if (SceneManager.GetActiveScene().name == "Home")
            {
                if (UIAnimation.instance.ModePanel.activeInHierarchy)
                {
                    UnityAdsExample.instance.buttonIndexShow(11);
                    UnityAdsExample.instance.ShowRewardedAd();
                }
                adMobManager.instance.HideBanner();
            }
        }
        PlayerPrefs.SetInt("IsFreeMode", num);
    }

    private void HideFreeModeObjects()
    {
        if (IsFreeMode)
        {
            foreach (GameObject GO in FreeModeObject) { GO.SetActive(false); }
        }
        else
        {
            foreach (GameObject GO in FreeModeObject) { GO.SetActive(true); }
        }
    }

    /// <summary>
    /// Load index handed from LoadSceneAt to LoadSceneWithProgress.
    /// </summary>
    [SerializeField]
    private int scenenum;
    AsyncOperation asyncOperation;

    /// <summary>
    /// num is a load index that LoadSceneWithProgress maps to a scene: 0 by build index, 1–3 by name.
    /// </summary>
    private void LoadSceneAt(int num)
    {
        scenenum = num;
        // Without progress, scenenum is used directly as a build index instead of going through
        // the name mapping.
        if (UseLoadProgress)
            StartCoroutine(LoadSceneWithProgress());
        else
            asyncOperation = SceneManager.LoadSceneAsync(scenenum);
    }

    /// <summary>
    /// On by default; when off, the scene methods load by build index directly.
    /// </summary>
    public bool UseLoadProgress = true;
    /// <summary>
    /// Waits one frame so the loading screen can draw, starts the load with activation held back,
    /// and shows the progress on the fill and text every frame.
    /// </summary>
    IEnumerator LoadSceneWithProgress()
    {
        yield return null;
        if (scenenum == 0) asyncOperation = SceneManager.LoadSceneAsync(0);
        else if (scenenum == 1) asyncOperation = SceneManager.LoadSceneAsync("Home");
        else if (scenenum == 2) asyncOperation = SceneManager.LoadSceneAsync("PlayOne");
        else if (scenenum == 3) asyncOperation = SceneManager.LoadSceneAsync("PlayTwo");

        // Holding activation keeps the current scene and its loading screen up until the 0.9 check
        // below.
        asyncOperation.allowSceneActivation = false;

        if (debugOn)
            Debug.Log("Pro :" + asyncOperation.progress);

        while (!asyncOperation.isDone)
        {
            if (UIAnimation.instance.Progress_Text)
                UIAnimation.instance.Progress_Text.text = (asyncOperation.progress * 100f).ToString("f0") + "%";
            UIAnimation.instance.LoadingFill.fillAmount = asyncOperation.progress;
            // Unity stops progress at 0.9 while activation is held, so 0.9 is treated as loaded:
            // the bar fills, the text shows 99%, and activation is allowed, after which isDone
            // ends the loop.
            if (asyncOperation.progress >= 0.9f)
            {
                if (UIAnimation.instance.Progress_Text)
                    UIAnimation.instance.Progress_Text.text = "99%";
                UIAnimation.instance.LoadingFill.fillAmount = 1f;
                asyncOperation.allowSceneActivation = true;
            }
            yield return null;
        }
    }
    float timetaken; float minutes;
    /// <summary>
    /// Seconds between speed-fine checks; 5 by default.
    /// </summary>
    public float OnceInSec = 5;
    /// <summary>
    /// Set by each speed check and cleared by InvokeOnceInFiveSec OnceInSec seconds later.
    /// </summary>
    public bool OnceInFiveSec = false;
    private Sprite _myImage;
    private GameObject Driver;

    public string InCityFine = "Regular speed limit = 50 KMPH\nTotal Fine = 500 $";
    public string OutCityFine = "Regular speed limit = 80 KMPH\nTotal Fine = 1000 $";
    public float[] speedlimit = new float[] { 50f, 50f, 50f, 50f, 80f };
    /// <summary>
    /// Last speed fine charged, 100 or 500; it still appears in the fine message when a later check
    /// charges nothing.
    /// </summary>
    public float CurruntFine = 100f;
    public int fuelTank = 100;
    /// <summary>
    /// When 1, tutorial steps run; it is saved as "Tutorial" on the first GameStart and read back
    /// on later ones.
    /// </summary>
    public int TutorialOn = 1;
    private float seconds = 60f;

    /// <summary>
    /// Shows or hides the no-ad notice and plays its animation in both cases.
    /// </summary>
    public void NoAdsAvailableActive(bool active)
    {
        NoAdNotifi.SetActive(active);
        UIAnimation.instance.NoAdNotifiAnimate();
    }
}
