/*
 * Runs the menus, HUD and mission flow of a bus driving game from one scene-level MonoBehaviour
 * that other scripts reach through the static instance. Persistent state lives in PlayerPrefs
 * (money under MyMoney, selected truck, spawn point, control scheme, per-truck prices and unlock
 * flags), and Awake and Start read it back before the game resumes. Start picks a layout through
 * PanelSettings, which first hides every panel and then shows the set for the requested case; most
 * buttons route through it or through ScreenNavigator. In the PlayOne scene LateUpdate polls the
 * player vehicle each frame for the engine icon, steering mode, fines, distance, fuel and
 * camera-dependent HUD layout. Mission data is read from MissionDatabase's current city and
 * mission index, and scene changes load build indices 0, 1 and 2 behind an animated loading
 * screen.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using System.Collections;
using System.Collections.Generic;
using UnityEngine.UI;
using DG.Tweening;
using UnityEngine.Advertisements;

/// <summary>
/// Scene controller that owns the panel references wired in the inspector and exposes the button
/// handlers; most logic reads and writes PlayerPrefs directly instead of keeping its own save
/// object.
/// </summary>
public class DriveGameController : MonoBehaviour {
	public GameObject shache;
	/// <summary>
	/// Assigned in Awake, so the controller that woke most recently is the one reached both by
	/// other scripts and by this class's own instance.X calls.
	/// </summary>
	public static DriveGameController instance;
	public GameObject[] PassangerNum;
	public int PassangerCount;
    public Text  MissionRoadText;
	public Text TravelPassangerText;
	public GameObject PassangerBoardPanel;
	public GameObject[] MissionTrigger;
	public GameObject JobPanel;
	public GameObject TimerPanel;
	public GameObject MiniMap;
    public GameObject MiniButton;
	public GameObject PlayPanel;
	public GameObject CompletePanel;
	public GameObject PausePanel;
	public GameObject ExitPanel;
	public GameObject SettingPanel;
	public GameObject InfoPanel;
	public GameObject StorePanel;
	public GameObject HomeGarage;
	public GameObject GarageMiddlePanel;
	public GameObject GoodsPanel;
	public GameObject TimeOutPanel;
	public GameObject ProfileTopPanel;
	public GameObject ProfileBottomPanel;
	public GameObject TruckPanel;
	public GameObject TrailerPanel;
	public GameObject GearBack;
	public GameObject GearForward;
	public GameObject GearBackIcon;
	public GameObject GearForwardIcon;
	public GameObject FinePanel;
	public GameObject GoodsInfoPanel;
	/// <summary>
	/// When true, every TrailerController call in this class (TrailerOff, GetTrailer, TrailerOn) is
	/// skipped, and MissionSelectActive only toggles triggers in this mode.
	/// </summary>
	public bool CoachBusActive = true;
	public bool cangoreverse=false;
	/// <summary>
	/// Starting balance; GetGold replaces it with the saved MyMoney value and writes 200 only when
	/// that key is absent.
	/// </summary>
	public int Gold = 200;
	/// <summary>
	/// True means forward gear; GearChange, GoOn and GoBack keep it in step with which gear icon is
	/// visible.
	/// </summary>
	public bool GearUp = true;
	public GameObject PassLightOB;
	public Sprite PassLightOn;
	public Sprite PassLightOff;
    public GameObject CityMapPanel;
    public GameObject LoadingScreen;
    public Slider EffectSlider;
    public Slider MusicSlider;


    public GameObject LeftIn;
    public GameObject RightIn;

    public GameObject HeadLight_On_UI;

    public GameObject EngineStart_UI;
	public GameObject HandBrake_UI;

	public Slider FuelSlider;

	public GameObject SteerOn;
	public GameObject TouchOn;
	public GameObject AccelerometerOn;

	public GameObject Meter1;
	public GameObject Meter2;
	public GameObject Meter3;
	public GameObject Meter4;
	public GameObject Meter5;
	public GameObject MinMapObj;
	public GameObject MapTransform;
	public float MapHight_T = 1f;

    public GameObject[] Mission;
	public GameObject[] PickPoints;

	PassengerCameraController CamManager;
	CameraOrbitController CamOrbit;


	public float ExperiencePoints;
	public float GoodsDamage;
	public float NewDistace;

	public Image PlayerImage;
	public Sprite PlayerGuestImage;

	public Text PlayerNameText;
	public Text NameText;
	public Text PriceText;

	public Text DistaceText;
	public Text SpeedText;
	public Text GoldText;

	public Text SpeedFineText;
	public Text GoodsFineText;
	public Text GoodsInfoText;

	public string PlayerName;
	/// <summary>
	/// Indexed by CurrentTruck, which TruckNext and TruckPrev wrap over playerTruck.Length, so any
	/// index valid for playerTruck also has to be valid here and in TruckPrice.
	/// </summary>
	public string[] TruckName = {"bus1","bus2","bus3","bus4","bus5"};
	public Slider GoodsDamageSlider;
	public string InCityFine = "Regular speed limit = 50 KMPH\nTotal Fine = 500 $";
	public string OutCityFine = "Regular speed limit = 80 KMPH\nTotal Fine = 1000 $";
	/// <summary>
	/// A price of 0 marks a truck as owned: Awake overwrites entries from the saved Truck keys,
	/// BuyTruck sets the bought entry to 0, and CheckTruckPrefs writes the whole array back.
	/// </summary>
	public int[] TruckPrice = {0,2000,4000,6000,8000};
	public float[] speedlimit = {50,50,50,50,80};

	public float speed;
	/// <summary>
	/// Thresholds read by GetSpeedFine, which tests InCityLimit first and reaches OutCityLimit only
	/// in its else branch.
	/// </summary>
	public float InCityLimit = 100;
	public float OutCityLimit = 110;
	/// <summary>
	/// Fine most recently charged; it is shown in SpeedFineText and stays at its value while the
	/// fine panel is up.
	/// </summary>
	public float CurruntFine=100;
	public int fuelTank = 100;

	public GameObject FuelPanel;
	public GameObject BuyInGarage;
	public GameObject PriceTextButton;
	public GameObject QualityPanel;
	public Button DriveButton;

	public GameObject playerIns;
	public GameObject SpawnPoint;
    public GameObject[] SpawnPoints;
	public GameObject currentMissionTrigger;
	public GameObject[] playerTruck;
    public GameObject[] PlayerTrailer;
	public int CurrentTrailer;
	/// <summary>
	/// Index shared by playerTruck, TruckPrice and TruckName; persisted as ThisTruck by
	/// CurrentSelectTruck.
	/// </summary>
	public int CurrentTruck;
    public int MissionNum;
	public bool MissionActive;
	public bool PauseGame = false;
	/// <summary>
	/// Only the values 6 and 1 are tested here: CheckCamView switches to the top-docked HUD at 6,
	/// and StartCameraUI picks the empty layout at 1.
	/// </summary>
	public int CameraCount;

    public int dropCount;

    /// <summary>
    /// Written to the Preview key before a scene load: 1 when leaving Home or garage, 0 when
    /// SceneThree runs from any other scene.
    /// </summary>
    public int ShowPreview=1;


	/// <summary>
	/// Minimap anchors captured in Awake, before any toggle, so MapClick and MiniMapCall can
	/// restore the docked layout after full screen.
	/// </summary>
	Vector2 MapMin;
	Vector2 MapMax;

	bool turnLeftOn;
	bool turnRightOn;
	bool turnBothOn;
	/// <summary>
	/// Mirrors the player's engineRunning each LateUpdate in PlayOne and decides whether the
	/// EngineStart_UI image shows.
	/// </summary>
	bool EngineStartOn;
    /// <summary>
    /// Toggle state for PanelSettings case 11, which flips the info panel on each call.
    /// </summary>
    bool InfoPanelON=false;
	/// <summary>
	/// Makes the tutorial step on first engine start fire only once; Start resets it to false.
	/// </summary>
	bool AccelActive;
	/// <summary>
	/// Copy of the ThisScene key: HomeCall writes 0, SceneTwo 1 and SceneThree 2; Start maps 1 to
	/// layout 1, 2 to layout 16 and anything else to layout 0.
	/// </summary>
	int ActiveScene;
    public GameObject TutorialPanel;
    public GameObject StartTut;
    public GameObject AcceleratorTut;
    public GameObject TrailerTut;
    public GameObject MapTut;
    public GameObject NewTut;

	/// <summary>
	/// 1 while the tutorial is on; saved under Tutorial, and Start writes this default only when
	/// the key is absent.
	/// </summary>
	public int TutorialOn = 1;

	/// <summary>
	/// Remember which limit was last exceeded so GetSpeedFine charges once per stretch over the
	/// limit; both are cleared when speed drops back under.
	/// </summary>
	bool SpeedLimitFifty;
	bool SpeedLimitEighty;

	public bool firstCargoKey;
	public bool FirstSpeedKey;
	public bool FiveKey;
	public bool TenKey;
	public bool TwoCargoKey;
	public bool FiveCargoKey;
	public bool FourCityKey;
	public bool FirstPerchaseKey;
	public bool ThreeNoDamageKey;
	public bool TwoCityCargo;
	public bool SecondSpeedKey;


    public Text[] CourierCompany;
    public Text[] CourierName;
    public Text[] CourierType;
    public Text[] TypeName;
    public Text[] CourierDest;
    public Text[] CourierTime;
    public Text[] CostText;

    public string [] CurCityName = { "Budapest", "Frankfurt", "Warsaw","Vienna" };
    public Image[] TrailerImage;
    public Sprite[] TrailerSprite;

    public static string[] GameCityName = new string[] { "Budapest", "Frankfurt", "Warsaw","Vienna" };


    public MissionButton[] missionButArray;
    public Text CityNameText;
    public string CityName;

    /// <summary>
    /// Matches the four known names and returns the entry at the same position in the static
    /// GameCityName table, which with its initial contents is the same text; any other name falls
    /// back to entry 0, and a null name throws because Equals is called on it. Example: "Warsaw"
    /// gives GameCityName[2], "Rome" gives GameCityName[0].
    /// </summary>
    public static string GetCurCityName(string _name)
    {
        if (_name.Equals("Budapest"))
        {
            return GameCityName[0];
        }
        else if (_name.Equals("Frankfurt"))
        {
            return GameCityName[1];
        }
        else if (_name.Equals("Warsaw"))
        {
            return GameCityName[2];
        }
        else if (_name.Equals("Vienna"))
        {
            return GameCityName[3];
        }
        return GameCityName[0];
    }
    public Transform[] SlotAnchors1;
    public Transform[] SlotAnchors2;
    public Transform[] SlotAnchors3;
    public Transform[] SlotAnchors4;


    public GameObject SpacialOfferButton;
	public GameObject SpacialOfferPanel;
	public Text SpacialOfferTimer;
	public GameObject unclockTrucksButton;
	public GameObject unclockJobsButton;
	public Button unclockJobsButton2;
	public Button unclockTrucksButton2;
	public Button unclockTrucksButton3;
	public GameObject NoCoinPromptPanel;
	public GameObject IAPSuccesPrompt;
    public bool AdAvailable;
	public bool SteeringGet;

    private float seconds = 60;
    private float timetaken;
    private float minutes;

    private GameObject Driver;

    public GameObject[] playUIs;

    public GameObject turnBothLightOn;


    //显示button gameobject  
    public GameObject buttonUIShow;

    //显示wheel的gameobject  
    public GameObject wheelUIShow;

    //显示accelerometer的gameobject  
    public GameObject accUIShow;

    public Transform bottomUI;



    public Transform bottomUI_bottomParent;
    public Transform bottomUI_topParent;
    /// <summary>
    /// Latches recording which parent bottomUI currently has, so CheckCamView reparents it only
    /// when the camera mode changes instead of every frame.
    /// </summary>
    bool isOpt_t = false;
    bool isOpt_b = false;
    /// <summary>
    /// Local position of bottomUI under its bottom parent; taken in Awake and again just before it
    /// moves to the top parent, then restored when it moves back.
    /// </summary>
    Vector3 origPos;

    [HideInInspector]
    public bool isLightClickOpt = false;

    public Text city_bus_text;

    void Awake()
	{
        GameInitializer.Init();
		instance = this;
		GearUp = true;
		// Saved prices override the inspector defaults; -1 is the missing-key sentinel, so a saved
		// 0 (owned) is kept. Example: Truck2 saved as 0 makes TruckPrice[2] = 0, and
		// CheckTruckPrice then enables the Drive button for it.
		for (int i = 0; i < TruckPrice.Length; i++) 
		{
			int price = PlayerPrefs.GetInt ("Truck" + i, -1);
			if (price != -1) 
			{ 
				TruckPrice [i] = price;
			}
		}

        // bottomUI is optional; its starting local position becomes the restore point used by
        // CheckCamView.
        if (bottomUI)
        {
            origPos = bottomUI.transform.localPosition;
        }
        MapMin = MiniMap.GetComponent<RectTransform>().anchorMin;
        MapMax = MiniMap.GetComponent<RectTransform>().anchorMax;
    }
	void Start () 
	{
        // Refreshes the purchase buttons for the current scene before any layout is applied.
        SpacialPurchaseCheck();
		ExitPanel.SetActive (false);
        LoadingScreen.SetActive(false);

		// The handbrake object is kept active with its image hidden, because HandBreackButton uses
		// the image's enabled state as the handbrake flag.
		if (!HandBrake_UI.activeInHierarchy)
		{
			HandBrake_UI.SetActive(true);
			HandBrake_UI.GetComponent<Image>().enabled = false;
		}

		// First run stores scene 0; later runs use the value left by the last SceneTwo, SceneThree
		// or HomeCall.
		if(!PlayerPrefs.HasKey("ThisScene"))
		{
			ActiveScene = 0;
			PlayerPrefs.SetInt("ThisScene",ActiveScene);
		}
		else
		{
			ActiveScene = PlayerPrefs.GetInt("ThisScene");
		}
		// The saved index must lie within SpawnPoints; CitySelected is the method that writes it.
		if(!PlayerPrefs.HasKey("SpawnPoint"))
		{
			SpawnPoint = SpawnPoints[0];
			PlayerPrefs.SetInt("SpawnPoint",0);
		}
		else
		{
			int spawnInt = PlayerPrefs.GetInt("SpawnPoint");
			SpawnPoint = SpawnPoints[spawnInt];
		}

		if(ActiveScene==1)
		{
			PanelSettings(1);
		}
		else if(ActiveScene==2)
		{
			PanelSettings(16);
		}
		else

			PanelSettings(0);
		
		// Runs after the saved-scene choice above; since PanelSettings hides every panel before
		// showing its set, the layout picked here by scene name is the one left on screen.
		if(SceneManager.GetActiveScene().name=="Home")
			PanelSettings(16);
		
		else if(SceneManager.GetActiveScene().name=="garage")
			PanelSettings(0);
		
		else
			PanelSettings(1);
		
		// First run selects truck 0 and saves it.
		if(!PlayerPrefs.HasKey("ThisTruck"))
		{
			CurrentTruck = 0;
			PlayerPrefs.SetInt("ThisTruck",CurrentTruck);
			CurrentTruck = PlayerPrefs.GetInt ("ThisTruck");
		}
		else
		{
			CurrentTruck = PlayerPrefs.GetInt ("ThisTruck");
		}
		if(!PlayerPrefs.HasKey("Tutorial"))
		{
			PlayerPrefs.SetInt("Tutorial",TutorialOn);
		}
		else
		{
			TutorialOn = PlayerPrefs.GetInt("Tutorial");
		}
        playerIns = GameObject.FindGameObjectWithTag("Player");
		// Activates only the saved truck and re-finds the Player-tagged object; GetMapTartget and
		// PlayerUpdate then point the minimap and follow cameras at it.
		CurrentSelectTruck();
		GetMapTartget ();
		// Time.timeScale carries across scene loads, so a pause or fuel stop from the previous
		// scene would otherwise keep this one frozen.
		GameContinue ();

		PlayerUpdate ();
		GetPlayerProfile ();
		
			
		if(SceneManager.GetActiveScene().name=="garage")
		{
			// Authentication runs only in the garage and reports back later; on success the
			// platform user name is saved under name, otherwise the saved name is shown, or Guest
			// when it is empty.
			Social.localUser.Authenticate((bool success) => 
			{
				if (Social.localUser.authenticated) 
				{
					PlayerPrefs.SetString ("name", Social.localUser.userName);
					PlayerName = PlayerPrefs.GetString ("name");
					PlayerNameText.text = PlayerName;
				} 
				else 
				{
					PlayerName = PlayerPrefs.GetString ("name");
					PlayerNameText.text = PlayerName;
					if(PlayerPrefs.GetString("name")==string.Empty || PlayerPrefs.GetString("name")==null)
					{
						PlayerName = "Guest";
						PlayerNameText.text = PlayerName;
					}
					else
					{
						PlayerName = PlayerPrefs.GetString ("name");
						PlayerNameText.text = PlayerName;
					}
				}
				
			});
		}
		else if(SceneManager.GetActiveScene().name=="Home")
		{
			PlayerName = PlayerPrefs.GetString ("name");
			PlayerNameText.text = PlayerName;
		}
		
		AccelActive = false;

		// In PlayOne every pick point is shown and the vehicle is placed at the saved spawn
		// point's position and rotation.
		if(SceneManager.GetActiveScene().name=="PlayOne")
        {
            PickPointActive(0, 1);
            int spawnInt = PlayerPrefs.GetInt("SpawnPoint");
            playerIns.transform.position = SpawnPoints[spawnInt].transform.position;
			playerIns.transform.rotation = SpawnPoints[spawnInt].transform.rotation;
		}
		SpeedLimitFifty = false;
		SpeedLimitEighty = false;

        // Fills the job board from MissionDatabase's current city, so that database has to be
        // loaded by the time Start runs.
        JobStatus();

        if (SceneManager.GetActiveScene().name == "Home")
        {
            city_bus_text.text = "Select  Bus";
        }

    }
	
	/// <summary>
	/// Runs after all Update calls, so the vehicle state read here is the current frame's.
	/// </summary>
	void LateUpdate () 
	{
		if(SceneManager.GetActiveScene().name=="PlayOne")
		{
			
			if(playerIns!=null)
			EngineStartOn = playerIns.GetComponent<PlayerCarController>().engineRunning;
		}
		
		if(EngineStartOn)
		{
			// The engine icon is hidden while the pause panel is visible and shown again when it
			// closes.
			if(PausePanel.activeInHierarchy)
			{
				EngineStart_UI.GetComponent<Image>().enabled=false;
			}
			else
			{
				EngineStart_UI.SetActive(true);
				EngineStart_UI.GetComponent<Image>().enabled=true;
			}
			// With the tutorial on, the first frame the engine runs advances the tutorial once;
			// AccelActive blocks repeats.
			if(TutorialOn==1)
			{
				if(!AccelActive)
				{
					AccelActive = true;
					TutorialSetting(2);
				}
			}
		}
		
		else
		{
			EngineStart_UI.GetComponent<Image>().enabled=false;
		}

		// Called every frame while the truck panel is open, so price and buttons follow TruckNext,
		// TruckPrev and purchases.
		if(TruckPanel.activeInHierarchy)
		{
			CheckTruckPrice();
		}
		
		if(SceneManager.GetActiveScene().name=="PlayOne")
		{
			
			if(playerIns!=null)
			speed = playerIns.GetComponent<PlayerCarController>().speed;

			// SteeringGet selects wheel steering, but the wheel is switched off while the pause
			// panel shows; re-evaluating every frame restores it once the panel closes.
			if(SteeringGet)
			{
				if(!PausePanel.activeInHierarchy)
				{

					playerIns.GetComponent<PlayerCarController>().steeringWheelControl = true;
					
				}
				else
				{
					playerIns.GetComponent<PlayerCarController>().steeringWheelControl = false;
				}
			}
			else
			{
				playerIns.GetComponent<PlayerCarController>().steeringWheelControl = false;
			}
			// Fines, distance, fuel and HUD layout all update per frame only in PlayOne.
			CheckMissionStatus();
			CheckCamView();
				
		}
	}
    public void getDirection()
    {
        // Flips cangoreverse on each call.
        cangoreverse = !cangoreverse;
    }
	/// <summary>
	/// Applies the saved control scheme: 1 shows the wheel icon and enables wheel steering, 2 shows
	/// the wheel icon with both wheel and accelerometer steering off, 3 shows the accelerometer
	/// icon and enables tilt steering. The vehicle is changed only in PlayOne; with no saved key it
	/// stores 2 and leaves UI and vehicle untouched.
	/// </summary>
	public void CheckControls()
	{
      
        if (PlayerPrefs.HasKey ("ControlsSet")) 
		{
			int controlInt = PlayerPrefs.GetInt ("ControlsSet");
			if (controlInt == 1) 
			{
				SteerOn.SetActive (true);
				TouchOn.SetActive (false);
				AccelerometerOn.SetActive (false);
                if (SceneManager.GetActiveScene().name == "PlayOne")
                {
                    playerIns.GetComponent<PlayerCarController>().steeringWheelControl = true;
                    playerIns.GetComponent<PlayerCarController>().useAccelerometerForSteer = false;
                    SteeringGet = true;
                }
			}
			else if(controlInt == 2)
			{
				SteerOn.SetActive (true);
				TouchOn.SetActive (false);
				AccelerometerOn.SetActive (false);
                if (SceneManager.GetActiveScene().name == "PlayOne")
                {
                    playerIns.GetComponent<PlayerCarController>().steeringWheelControl = false;
                    playerIns.GetComponent<PlayerCarController>().useAccelerometerForSteer = false;
                    SteeringGet = false;
                }
			}
			else if(controlInt == 3)
			{
				SteerOn.SetActive (false);
				TouchOn.SetActive (false);
				AccelerometerOn.SetActive (true);
                if (SceneManager.GetActiveScene().name == "PlayOne")
                {
                    playerIns.GetComponent<PlayerCarController>().steeringWheelControl = false;
                    playerIns.GetComponent<PlayerCarController>().useAccelerometerForSteer = true;
                    SteeringGet = false;
                }
			}

		}
		else 
		{
			PlayerPrefs.SetInt ("ControlsSet",2);
		}
	}

	public void ResetSaveData()
	{
		// Deletes every PlayerPrefs key, so the next start reruns all first-run defaults (200
		// gold, truck 0, spawn 0, scene 0).
		PlayerPrefs.DeleteAll();
		Debug.Log("Data Reset Done");
	}

	public void MoreGames( string AppLink)
	{
		Application.OpenURL(AppLink);
	}

	public void SceneOne()
    {
		// Clears the main camera to solid black.
		Camera.main.clearFlags = CameraClearFlags.Color;
		Camera.main.backgroundColor = Color.black;
	}

    /// <summary>
    /// Enters the driving scene: saves ThisScene 1, starts the loading animation and loads build
    /// index 1 one second later.
    /// </summary>
    public void SceneTwo()
    {
		PlayerPrefs.SetInt("ThisScene",1);
		ActiveScene = PlayerPrefs.GetInt("ThisScene");

     
        LoadingScreen.SetActive(true);
        StartCoroutine(LoadingImage());
        if (SceneManager.GetActiveScene().name == "Home" || SceneManager.GetActiveScene().name == "garage")
        {
            // Preview is set to 1 only when leaving Home or garage; from other scenes the saved
            // value is left as is.
            instance.ShowPreview =1;
            PlayerPrefs.SetInt("Preview", instance.ShowPreview);
        }

            // The delay lets the loading screen appear before the synchronous load; LoadingImage
            // keeps animating until the scene changes.
            StartCoroutine(LoadLevelOneAfter(1f));
          

    }
	/// <summary>
	/// Shows an ad, then loads build index 2 with ThisScene 2, which Start maps to layout 16.
	/// </summary>
	public void SceneThree()
    {
        chart_Ads.chart_AdsInstance.ShowAds();
        // PauseRetry increments and resets at 2, so it alternates: 0 becomes 1 and is kept, 1
        // becomes 2 and is reset to 0.
        PlayerPrefs.SetInt("PauseRetry", PlayerPrefs.GetInt("PauseRetry") + 1);
        if (PlayerPrefs.GetInt("PauseRetry")>=2)
        {
            PlayerPrefs.SetInt("PauseRetry", 0);
        }
		PlayerPrefs.SetInt("ThisScene",2);
		ActiveScene = PlayerPrefs.GetInt("ThisScene");

        if (SceneManager.GetActiveScene().name == "PlayOne")
        {
            // Leaving the driving scene drops the active mission.
            MissionActive = false;
        }

        LoadingScreen.SetActive(true);
        StartCoroutine(LoadingImage());
        if (SceneManager.GetActiveScene().name == "Home" || SceneManager.GetActiveScene().name == "garage")
        {
            instance.ShowPreview = 1;
            PlayerPrefs.SetInt("Preview", instance.ShowPreview);
        }
        else {
            instance.ShowPreview = 0;
            PlayerPrefs.SetInt("Preview", instance.ShowPreview);
        }
        // Synchronous load, unlike HomeCall's asynchronous one.
        SceneManager.LoadScene(2);
    }

    /// <summary>
    /// Same steps as SceneThree without the ad call.
    /// </summary>
    public void SceneThree_next()
    {

        PlayerPrefs.SetInt("PauseRetry", PlayerPrefs.GetInt("PauseRetry") + 1);
        if (PlayerPrefs.GetInt("PauseRetry") >= 2)
        {
            PlayerPrefs.SetInt("PauseRetry", 0);
        }
        PlayerPrefs.SetInt("ThisScene", 2);
        ActiveScene = PlayerPrefs.GetInt("ThisScene");

        if (SceneManager.GetActiveScene().name == "PlayOne")
        {
            MissionActive = false;
        }

        LoadingScreen.SetActive(true);
        StartCoroutine(LoadingImage());
        if (SceneManager.GetActiveScene().name == "Home" || SceneManager.GetActiveScene().name == "garage")
        {
            instance.ShowPreview = 1;
            PlayerPrefs.SetInt("Preview", instance.ShowPreview);
        }
        else
        {
            instance.ShowPreview = 0;
            PlayerPrefs.SetInt("Preview", instance.ShowPreview);
        }
        SceneManager.LoadScene(2);


    }



    /// <summary>
    /// One cycle reveals the three loading children in turn: none for 1 s, the first for 1 s, the
    /// first two for 2 s, all three for 1 s.
    /// </summary>
    IEnumerator LoadingImage()
	{
		LoadingScreen.transform.GetChild(0).gameObject.SetActive(false);
		LoadingScreen.transform.GetChild(1).gameObject.SetActive(false);
		LoadingScreen.transform.GetChild(2).gameObject.SetActive(false);
		yield return new WaitForSeconds(1);
		LoadingScreen.transform.GetChild (0).gameObject.SetActive (true);
		LoadingScreen.transform.GetChild (1).gameObject.SetActive (false);
		LoadingScreen.transform.GetChild (2).gameObject.SetActive (false);
		yield return new WaitForSeconds(1);
		LoadingScreen.transform.GetChild (0).gameObject.SetActive (true);
		LoadingScreen.transform.GetChild (1).gameObject.SetActive (true);
		LoadingScreen.transform.GetChild (2).gameObject.SetActive (false);
		yield return new WaitForSeconds(2);
		LoadingScreen.transform.GetChild (0).gameObject.SetActive (true);
		LoadingScreen.transform.GetChild (1).gameObject.SetActive (true);
		LoadingScreen.transform.GetChild (2).gameObject.SetActive (true);
		yield return new WaitForSeconds(1);
		// Restarting itself keeps the animation looping for as long as this component lives; a
		// scene load ends it.
		StartCoroutine (LoadingImage ());
		yield break;
	}

    public void Retry()
    {
        // Retry reloads the driving scene through SceneTwo.
        SceneTwo();
    }
    /// <summary>
    /// Returns from the completion screen to free driving: back to the game screen, quality panel
    /// hidden, minimap and mission trigger restored, vehicle unfrozen, trailer removed, pick points
    /// and mission triggers shown again.
    /// </summary>
    public void MissionContinue()
    {
        
		int count5 = 0;
		MissionButton[] routefives = GameObject.FindObjectsOfType<MissionButton> ();
		foreach (MissionButton rt5 in routefives) 
		{
			if (rt5.SelectImage.gameObject.activeSelf) 
			{
				count5 += 1;
			}
		}
		
		if (!PlayerPrefs.HasKey("route5") || PlayerPrefs.GetInt("route5")!=0)
		{
			if (count5 == 5) 
			{
				
			}
		}
		
		ScreenNavigator.instance.CompleteToGame ();

			QualityPanel.SetActive (false);
			MiniMap.SetActive (true);
			DriveGameController.instance.currentMissionTrigger.SetActive (true);
			DriveGameController.instance.PlayerHoltGo ();
			// Moves the selected truck to the current player pose and hides the current city's
			// trailer.
			TrailerUnload ();
		if(TutorialOn==1)
		{
			TutorialSetting(5);
		}
        // done = 1 shows every pick point rather than a single one.
        PickPointActive (0,1);
        
        GetGoodsInfo ();
        // Closes the passenger view and door, then resets the camera through PassengerCamera.
        playerIns.GetComponent<PassengerController> ().PassangerViewShow = false;
        playerIns.GetComponent<PassengerController> ().DoorOn = false;
        GameObject.FindObjectOfType<PassengerCameraController>().PassangerCamera();
        MissionSelectActive (true);
    }


    /// <summary>
    /// Same steps as MissionContinue, reached from the level-complete button.
    /// </summary>
    public void MissionContinue_levelcomp()
    {

        int count5 = 0;
        MissionButton[] routefives = GameObject.FindObjectsOfType<MissionButton>();
        foreach (MissionButton rt5 in routefives)
        {
            if (rt5.SelectImage.gameObject.activeSelf)
            {
                count5 += 1;
            }
        }

        if (!PlayerPrefs.HasKey("route5") || PlayerPrefs.GetInt("route5") != 0)
        {
            if (count5 == 5)
            {

            }
        }

        ScreenNavigator.instance.CompleteToGame();

        QualityPanel.SetActive(false);
        MiniMap.SetActive(true);
        DriveGameController.instance.currentMissionTrigger.SetActive(true);
        DriveGameController.instance.PlayerHoltGo();
        TrailerUnload();
        if (TutorialOn == 1)
        {
            TutorialSetting(5);
        }
        PickPointActive(0, 1);

        GetGoodsInfo();
        playerIns.GetComponent<PassengerController>().PassangerViewShow = false;
        playerIns.GetComponent<PassengerController>().DoorOn = false;
        GameObject.FindObjectOfType<PassengerCameraController>().PassangerCamera();
        MissionSelectActive(true);
    }


    /// <summary>
    /// Ends a job: completion screen, mission inactive, minimap and its button hidden, trailer
    /// detached unless in coach mode, trigger button disabled.
    /// </summary>
    public void MissionUiTrigger()
	{
        ScreenNavigator.instance.CompleteJob ();
        MissionActive = false;
        SpacialPurchaseCheck();
        MiniMap.SetActive (false);
        MiniButton.SetActive(false);



        if (!CoachBusActive) 
		{
			playerIns.GetComponent<TrailerController> ().TrailerOff ();
		}
	
		MissionTriggerButtonHolder.instance.ThisButton.interactable = false;
		// Each counter key is created at 0 when missing; otherwise dropCount is set to the saved
		// value plus 1, so with both keys present it ends as DropCountCity + 1. Neither stored key
		// is incremented here.
		if(!PlayerPrefs.HasKey("DropCount"))
		{
			PlayerPrefs.SetInt("DropCount",0);
		}

        else
        {
            dropCount = PlayerPrefs.GetInt("DropCount") + 1;
        }

        if (!PlayerPrefs.HasKey("DropCountCity"))
        {
            PlayerPrefs.SetInt("DropCountCity", 0);
        }

        else
        {
            dropCount = PlayerPrefs.GetInt("DropCountCity") + 1;
        }

 
 
        if (!PlayerPrefs.HasKey("FirstJobDone") || PlayerPrefs.GetInt("FirstJobDone")==0)
        {
	            if (Social.localUser.authenticated) 
	            { 
	            }
            
        }
        if (PlayerPrefs.GetInt ("DropCount") >= 20 && Social.localUser.authenticated) 
		{ 

		}
    }

    /// <summary>
    /// Puts the current truck back at the saved spawn point through SpawnOnStart.
    /// </summary>
    public void RetryTransform()
    {
        SpawnOnStart();
    }

    public void GameContinue()
    {
        // Resumes time and clears the pause flag; scene loads and several panels call this before
        // continuing.
        Time.timeScale = 1;
        PauseGame = false;
    }

    /// <summary>
    /// Returns to the home scene: resumes time, saves ThisScene 0, reverses the fade tween and
    /// loads build index 0 asynchronously behind the loading screen.
    /// </summary>
    public void HomeCall()
    {
        
        GameContinue();
        PlayerPrefs.SetInt("ThisScene",0);
		ActiveScene = PlayerPrefs.GetInt("ThisScene");
        ScreenNavigator.instance.FadePanel.DOPlayBackwards ();
        if (SceneManager.GetActiveScene().name == "PlayOne") 
         {
         }
         
        if(ActiveScene==1 && TutorialOn == 0)
		{
			TutorialSetting(6);
		}



        LoadingScreen.SetActive(true);
        StartCoroutine(LoadingImage());
        SceneManager.LoadSceneAsync(0);
    }

    /// <summary>
    /// Like HomeCall, but the load starts after a one-second wait; GameContinue has already set
    /// timeScale to 1, so that wait elapses.
    /// </summary>
    public void HomeCallLevelcomp()
    {
        GameContinue();
        PlayerPrefs.SetInt("ThisScene", 0);
        ActiveScene = PlayerPrefs.GetInt("ThisScene");
        ScreenNavigator.instance.FadePanel.DOPlayBackwards();
        if (SceneManager.GetActiveScene().name == "PlayOne")
        {
        }

        if (ActiveScene == 1 && TutorialOn == 0)
        {
            TutorialSetting(6);
        }



        LoadingScreen.SetActive(true);
        StartCoroutine(LoadLevelAfter(1f));
    }

    /// <summary>
    /// Waits f seconds of scaled time, then starts the loading animation and the asynchronous load
    /// of scene 0.
    /// </summary>
    IEnumerator LoadLevelAfter(float f)
    {
        yield return new WaitForSeconds(f);
        StartCoroutine(LoadingImage());
        SceneManager.LoadSceneAsync(0);
        yield break;
    }

    /// <summary>
    /// Waits f seconds of scaled time, then loads build index 1 synchronously.
    /// </summary>
    IEnumerator LoadLevelOneAfter(float f)
    {
        yield return new WaitForSeconds(f);
        SceneManager.LoadScene(1);
        yield break;
    }


    public void QuitGame()
	{
		// Stores ChartBoostOn = 1.
		PlayerPrefs.SetInt ("ChartBoostOn",1);  
	}

	public void Gamelink()
	{
		// Opens the link held by AppLinks._Instance.s1Link.
		Application.OpenURL(AppLinks._Instance.s1Link);
	}


	/// <summary>
	/// Closes the exit dialog and returns to the screen it was opened from, using
	/// ScreenNavigator.screenNum: 0 and 2 go to the garage, 1 to the store, 3 to the city map, 4 to
	/// the job page and 5 to the completion screen.
	/// </summary>
	public void ExitToGame()
	{
		ExitPanel.SetActive (false);
        // Restores every gameplay UI object listed in playUIs.
        for (int i = 0; i < playUIs.Length; i++)
        {
            playUIs[i].SetActive(true);
        }
		 if(ScreenNavigator.instance.screenNum==0)
			ScreenNavigator.instance.StoreToGarage ();
		else if(ScreenNavigator.instance.screenNum==1)
			ScreenNavigator.instance.GarageToStore ();
		else if(ScreenNavigator.instance.screenNum==2)
			ScreenNavigator.instance.StoreToGarage ();

		else if(ScreenNavigator.instance.screenNum==3)
			ScreenNavigator.instance.GarageToCityMap ();

		else if(ScreenNavigator.instance.screenNum==4)
			ScreenNavigator.instance.GameToJobPage ();

		else if(ScreenNavigator.instance.screenNum==5)
			ScreenNavigator.instance.CompleteJob ();

		ScreenNavigator.instance.FadeSettingPanel.gameObject.SetActive (false);

		// Hides the settings fade panel, reverses its tween and those of the exit menu items.
		ScreenNavigator.instance.FadeSettingPanel.DOPlayBackwards();

		foreach(DOTweenAnimation _Exit in ScreenNavigator.instance.ExitMenu)
		{
			_Exit.DOPlayBackwards();
		}

		// Restores wheel steering in PlayOne when the saved scheme is 1; LateUpdate reads
		// SteeringGet on the next frame.
		if(SceneManager.GetActiveScene().name=="PlayOne" && PlayerPrefs.GetInt("ControlsSet")==1)
		{
			SteeringGet = true;
		}
         
            GameContinue();

    }

	void SaveDataCheck()
	{
		if(!PlayerPrefs.HasKey("MyMoney"))
		{
            
        }
		if(!PlayerPrefs.HasKey("Tutorial"))
		{

		}
		for (int i = 0; i < TruckPrice.Length; i++) 
		{
			string Nums = string.Empty;
			if (i == 0) 
			{
				Nums = "Truck0";
			}
			else if (i == 1) 
			{
				Nums = "Truck1";
			}
			else if (i == 2) 
			{
				Nums = "Truck2";
			}
			else if (i == 3) 
			{
				Nums = "Truck3";
			}
			if(!PlayerPrefs.HasKey(Nums))
			{

			}
		}
	}

	/// <summary>
	/// Shows the saved player name, or Guest when none is stored, then loads the gold balance.
	/// </summary>
	void GetPlayerProfile()
	{
		
		if(!PlayerPrefs.HasKey("name"))
		{
			PlayerName = "Guest";
			PlayerNameText.text = PlayerName;
		}
		else
		{
			PlayerName = PlayerPrefs.GetString ("name");
			PlayerNameText.text = PlayerName;
		}

		GetGold ();
	}

	/// <summary>
	/// First run stores 200 under MyMoney; every call refreshes Gold and GoldText from the saved
	/// value.
	/// </summary>
	public void GetGold()
	{
		if(!PlayerPrefs.HasKey("MyMoney"))
		{
			Gold = 200;
			PlayerPrefs.SetInt("MyMoney",Gold);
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
	/// Adds, saves and reloads. Example: Gold 200 plus 500 stores 700 and shows 700.
	/// </summary>
	public void GetMoreGold(int money)
	{
		Gold = Gold + money;
		PlayerPrefs.SetInt("MyMoney",Gold);
		 GetGold ();
	}

	/// <summary>
	/// Saves the in-memory Gold without rereading it, for callers that have already changed Gold.
	/// </summary>
	public void SetGold()
	{
		
			PlayerPrefs.SetInt("MyMoney",Gold);
			GoldText.text = Gold.ToString();
		
	}

	/// <summary>
	/// Refreshes the garage readout for CurrentTruck: a nonzero price shows the buy button and
	/// disables Drive, a price of 0 enables Drive.
	/// </summary>
	void CheckTruckPrice()
	{
		if (TruckPanel.activeInHierarchy) 
		{
			GetGold ();
			CheckTruckPrefs (true);
			NameText.text = TruckName [CurrentTruck];
			PriceText.text = "$ " + TruckPrice [CurrentTruck];
			if (TruckPrice [CurrentTruck] != 0) 
			{
				BuyInGarage.SetActive (true);
				PriceTextButton.SetActive (true);
				DriveButton.interactable = false;
			}
			else 
			{
				BuyInGarage.SetActive (false);
				PriceTextButton.SetActive (false);
				DriveButton.interactable = true;
			}

            // Purchase flags override the price: AdRemove = 1 unlocks bus5, and UnlockAllTruck = 1
            // unlocks every truck.
            if (PlayerPrefs.GetInt("AdRemove") == 1 && TruckName[CurrentTruck]=="bus5")
            {
                BuyInGarage.SetActive(false);
                PriceTextButton.SetActive(false);
                DriveButton.interactable = true;
            }

            if (PlayerPrefs.GetInt("UnlockAllTruck") == 1) 
			{ 
				BuyInGarage.SetActive(false);
				PriceTextButton.SetActive(false);
				DriveButton.interactable= true;
			}
		}
	}
	/// <summary>
	/// Buys CurrentTruck when Gold covers the price. Example: Gold 5000 buying a 4000 truck leaves
	/// 1000, sets its price to 0 and saves both; with Gold 3000 the no-coin prompt opens with its
	/// child 4 shown.
	/// </summary>
	public void BuyTruck()
    {
       
        if (Gold>= TruckPrice[CurrentTruck])
        {
            Gold = Gold - TruckPrice[CurrentTruck];
            TruckPrice[CurrentTruck] = 0;
            SetGold();

            CheckTruckPrefs (true);
        }
		else
		{
            NoCoinPromptPanel.SetActive(true);
            NoCoinPromptPanel.transform.GetChild(4).gameObject.SetActive(true);
		}
	}

	/// <summary>
	/// With CheckOn, writes every TruckPrice entry to its Truck key whether or not the key exists,
	/// so Awake reads back the same prices next session.
	/// </summary>
	void CheckTruckPrefs(bool CheckOn)
	{
		if (CheckOn)
		{
			for (int i = 0; i < TruckPrice.Length; i++) 
			{
				string Nums = string.Empty;
				if (i == 0) 
				{
					Nums = "Truck0";
				}
				else if (i == 1) 
				{
					Nums = "Truck1";
				}
				else if (i == 2) 
				{
					Nums = "Truck2";
				}
				else if (i == 3) 
				{
					Nums = "Truck3";
				}
				else if(i == 4)
				{
					Nums = "Truck4";
				}
				
				if(!PlayerPrefs.HasKey(Nums))
				{

					PlayerPrefs.SetInt(Nums,TruckPrice[i] );

				}
				else 
				{	
					PlayerPrefs.SetInt(Nums,TruckPrice[i] );
				}
			}
		}

		if(PlayerPrefs.GetInt("FirstBuy")==0 || !PlayerPrefs.HasKey("FirstBuy"))
		{

			if (PlayerPrefs.GetInt ("Truck0") == 1 || PlayerPrefs.GetInt ("Truck1") == 1 || PlayerPrefs.GetInt ("Truck2") == 1 || PlayerPrefs.GetInt ("Truck3") == 1) 
			{ 
				if(Social.localUser.authenticated)
				{ 
				}
			}
		}

		int basecount = 0;
		if(PlayerPrefs.GetInt("Buy3Bus")==0 || !PlayerPrefs.HasKey("Buy3Bus"))
		{
			foreach (int a in TruckPrice) 
			{
				if (a == 0) 
				{
					basecount++;
				}
			}
			if (basecount >= 3) 
			{ 
				if(Social.localUser.authenticated)
				{ 
				}
			}
		}
	}

	public void GetMapTartget()
	{
		// Points the minimap camera at the Player-tagged object found at call time.
		MiniMapCamera.instance.m_Target = GameObject.FindGameObjectWithTag("Player");
	}

	public void PlayGame()
	{
		// Passes the play request to VehicleRegistry's SelectClick.
		VehicleRegistry.instance.SelectClick ();	
	}

	/// <summary>
	/// Full screen centres the minimap's anchors at (0.5, 0.5); otherwise the anchors captured in
	/// Awake are restored.
	/// </summary>
	public void MapClick()
	{
		if (MiniMapCamera.isFullScreen) 
		{
			MiniMap.GetComponent<RectTransform> ().anchorMin = new Vector2 (0.5f, 0.5f);
			MiniMap.GetComponent<RectTransform> ().anchorMax = new Vector2 (0.5f, 0.5f);
		} 
		else 
		{
			MiniMap.GetComponent<RectTransform> ().anchorMin = MapMin;
			MiniMap.GetComponent<RectTransform> ().anchorMax = MapMax;
		}
	}

	/// <summary>
	/// Toggles gear from which icon is visible: forward shown switches to reverse and clears
	/// GearUp, anything else switches to forward.
	/// </summary>
	public void GearChange()
	{
		if (GearForwardIcon.activeInHierarchy) 
		{
			GearBackIcon.SetActive (true);
			GearForwardIcon.SetActive (false);
			instance.GearUp = false;
		} 
		else 
		{
			GearBackIcon.SetActive (false);
			GearForwardIcon.SetActive (true);
			instance.GearUp = true;
		}
	}
	public void GoOn()
	{
		GearBackIcon.SetActive (false);
		GearForwardIcon.SetActive (true);
		instance.GearUp = true;
	}
	public void GoBack()
	{
		GearBackIcon.SetActive (true);
		GearForwardIcon.SetActive (false);
		instance.GearUp = false;
	}

	/// <summary>
	/// Closes the job page without a mission: resumes time and unfreezes the vehicle; if the job
	/// panel was open, the minimap returns and the trigger is re-enabled after a delay.
	/// </summary>
	public void DeclineMission()
	{
		Time.timeScale = 1;
		PlayerHoltGo ();
		if (JobPanel.gameObject.activeInHierarchy) 
		{ 
			MiniMap.SetActive(true);
			StartCoroutine(MissionTriggerActive());
		}

		// Scheme 1 restores wheel steering that MissionPanelActivate turned off.
		if(PlayerPrefs.GetInt("ControlsSet")==1)
		{
			SteeringGet = true;
		}
		
		ScreenNavigator.instance.JobPageToGame();
	}
	/// <summary>
	/// Re-enables currentMissionTrigger after 10 seconds of scaled time; DeclineMission sets
	/// timeScale to 1 before starting it, so the wait elapses.
	/// </summary>
	IEnumerator MissionTriggerActive()
	{
		yield return new WaitForSeconds (10);
		currentMissionTrigger.SetActive (true);
		StopCoroutine (MissionTriggerActive ());
		yield break;
	}

	/// <summary>
	/// Starts the selected job: steering restored, damage meter refilled, gameplay panels shown,
	/// trailer attached for the current mission, MissionActive set.
	/// </summary>
	public void AcceptMission()  
	{
		if(PlayerPrefs.GetInt("ControlsSet")==1)
		{
			SteeringGet = true;
		}
		TutorialSetting (3);
		// Heavier trucks get a larger damage budget. Example: CurrentTruck 2 gives maxValue 140,
		// and the slider starts full at 140.
		GoodsDamageSlider.maxValue = 100 + CurrentTruck * 20;
		GoodsDamageSlider.value = GoodsDamageSlider.maxValue;
		QualityPanel.SetActive (true);
		if (JobPanel.gameObject.activeInHierarchy) 
		{
			JobPanel.SetActive (false);
			MiniMap.SetActive (true);
			PlayPanel.SetActive (true);
			MinMapObj.SetActive (true);
		}

		ActiveOnMissionTrailer ();
		MissionActive = true;
		ScreenNavigator.instance.JobPageToGame ();
		
	}
    /// <summary>
    /// Opens the job page: steering off, minimap and its button hidden; does nothing if the job
    /// panel is already showing.
    /// </summary>
    public void MissionPanelActivate()
	{
		SteeringGet = false;
		if (!JobPanel.gameObject.activeInHierarchy) 
		{
			MiniMap.SetActive(false);
            MiniButton.SetActive(false);
            ScreenNavigator.instance.GameToJobPage ();
			if(!PlayerPrefs.HasKey("FirstJobDone") || PlayerPrefs.GetInt("FirstJobDone")==0)
			{
				if(Social.localUser.authenticated)
				{ 
				}
			}
		}
	}

	/// <summary>
	/// Reads the trailer index of the current mission and loads it on the trailer for the current
	/// city; PlayerTrailer is indexed by city number, so it needs one entry per city.
	/// </summary>
	void ActiveOnMissionTrailer()
	{
		int cityInt = MissionDatabase.instance._currentCityNo;

		int trailerInt = MissionDatabase.instance._gmMissionsLevels [cityInt]._missions [MissionDatabase.instance._currMissionIndex]._trailerIndex;
		if (!CoachBusActive) 
		{
			PlayerTrailer [cityInt].GetComponent<TrailerController> ().GetTrailer (trailerInt);
		}
	}
	
	/// <summary>
	/// Whatever num is, hides the tutorial panel and all five step objects.
	/// </summary>
	public void TutorialSetting(int num)
	{
			TutorialPanel.SetActive (false);	
			StartTut.SetActive (false);
			AcceleratorTut.SetActive (false);
			TrailerTut.SetActive (false);
			MapTut.SetActive (false);
			NewTut.SetActive (false);
	}
	/// <summary>
	/// Central layout switch: every listed panel is hidden first, then the case shows its own set,
	/// so each call replaces the previous layout instead of adding to it. Cases 3, 12, 17 and 25
	/// therefore leave only QualityPanel and objects outside this list as they were.
	/// </summary>
	public void PanelSettings(int Num)
	{
		PlayPanel.SetActive (false);
		TimerPanel.SetActive (false);
		MiniMap.SetActive (false);
        MiniButton.SetActive (false);
		GoodsPanel.SetActive (false);
		TimeOutPanel.SetActive (false);
		PausePanel.SetActive (false);
		SettingPanel.SetActive (false);
		InfoPanel.SetActive (false);
		StorePanel.SetActive (false);
		CompletePanel.SetActive (false);

		HomeGarage.SetActive (false);
		GarageMiddlePanel.SetActive (false);
		JobPanel.SetActive (false);
		ProfileTopPanel.SetActive (false);
		ProfileBottomPanel.SetActive (false);
		FinePanel.SetActive (false);
		GoodsInfoPanel.SetActive (false);
        CityMapPanel.SetActive(false);
        LoadingScreen.SetActive(false);
		MinMapObj.SetActive (false);
		TruckPanel.SetActive (false);
		TrailerPanel.SetActive (false);
		
		switch(Num)
		{
		
		case 0:
			HomeGarage.SetActive (true);
			GarageMiddlePanel.SetActive (true);
			ProfileTopPanel.SetActive (true);
			ProfileBottomPanel.SetActive (true);
			break;
		
		case 1:
			// Case 1 is the driving HUD; the quality panel shows only during a mission.
			if(TutorialOn==1)
			{
				TutorialSetting(1);
			}
			
			if(MissionActive)
			{
				QualityPanel.SetActive(true);
			}
			else
			{
				QualityPanel.SetActive(false);
			}
			MinMapObj.SetActive(true);
			PlayPanel.SetActive (true);
			TimerPanel.SetActive (true);
			MiniMap.SetActive (true);
			break;
		
		case 3:
			break;
		
		case 4:
			// Case 4 pauses time and shows pause with settings.
			Time.timeScale = 0;
			PauseGame = true;
			SettingPanel.SetActive (true);
			PausePanel.SetActive (true);
			break;
		
		case 5:
			SettingPanel.SetActive (true);
			// Case 5 shows settings and an interstitial; case 6 pauses with the time-out panel and
			// an interstitial.
			CytarenSdk.Instance.ShowInterstitial();
            break;
		
		case 6:
			Time.timeScale = 0;
			TimeOutPanel.SetActive (true);
			CytarenSdk.Instance.ShowInterstitial();
			break;

		case 7:
			Time.timeScale = 0;
			GoodsPanel.SetActive (true);
			break;
		
		case 8:
			ScreenNavigator.instance.CompleteJob ();
			break;
		
		case 9:
			JobPanel.SetActive (true);
			break;
		
		case 10:
			StorePanel.SetActive (true);
			break;
		
		case 11:
				// Case 11 toggles the info panel over the garage layout; InfoPanelON holds the
				// state because the panel was just hidden above.
				if(!InfoPanelON)
				{
					InfoPanelON = true;
					InfoPanel.SetActive (true);
				}
				else
				{
					InfoPanelON = false;
					InfoPanel.SetActive (false);
				}
			GarageMiddlePanel.SetActive (true);
			HomeGarage.SetActive (true);
			ProfileTopPanel.SetActive (true);
			ProfileBottomPanel.SetActive (true);
			
			break;
		
		case 12:
			break;
		
		case 13:
			// Case 13 saves scheme 2, shows the touch icon and, in PlayOne, enables wheel
			// steering, moves shache to local x 400 and sets SteeringGet.
			PlayerPrefs.SetInt ("ControlsSet", 2);
			SettingPanel.SetActive (true);
			if(PauseGame)
			{
				PausePanel.SetActive(true);
			}
			else
			{
				PausePanel.SetActive (false);
			}

			SteerOn.SetActive (false);
			TouchOn.SetActive (true);
			AccelerometerOn.SetActive (false);

			if (SceneManager.GetActiveScene().name == "PlayOne") 
			{
				playerIns.GetComponent<PlayerCarController> ().useAccelerometerForSteer = false;
				playerIns.GetComponent<PlayerCarController>().steeringWheelControl = true;
				shache.transform.localPosition = new Vector3(400, shache.transform.localPosition.y, shache.transform.localPosition.z);
				SteeringGet = true;
            }
			break;
		
		case 14:
			// Case 14 also saves scheme 2, shows the wheel icon and turns wheel and tilt steering
			// off.
			PlayerPrefs.SetInt ("ControlsSet", 2);
			SettingPanel.SetActive (true);
			if(PauseGame)
			{
				PausePanel.SetActive(true);
			}
			else
			{
				PausePanel.SetActive (false);
			}

            if (shache != null)
            {
            shache.transform.localPosition = new Vector3(400, shache.transform.localPosition.y, shache.transform.localPosition.z);
            }
			
			SteerOn.SetActive (true);
			TouchOn.SetActive (false);
			AccelerometerOn.SetActive (false);
			
			if (SceneManager.GetActiveScene().name == "PlayOne")
			{
				playerIns.GetComponent<PlayerCarController> ().steeringWheelControl = false;
				playerIns.GetComponent<PlayerCarController>().useAccelerometerForSteer = false;
			}
			SteeringGet = false;
            break;
		
		case 15:
			// Case 15 saves scheme 3, shows the accelerometer icon and, in PlayOne, enables tilt
			// steering and moves shache to local x -500.
			PlayerPrefs.SetInt ("ControlsSet", 3);
			SettingPanel.SetActive (true);
			if(PauseGame)
			{
				PausePanel.SetActive(true);
			}
			else
			{
				PausePanel.SetActive (false);
			}

			SteerOn.SetActive (false);
			TouchOn.SetActive (false);
			AccelerometerOn.SetActive (true);
			
			if (SceneManager.GetActiveScene().name == "PlayOne")
			{
				playerIns.GetComponent<PlayerCarController> ().useAccelerometerForSteer = true;
				shache.transform.localPosition = new Vector3(-500, shache.transform.localPosition.y, shache.transform.localPosition.z);
            }
            break;
		
		// Case 16 is the Home layout and opens the truck panel there.
		case 16:
			ProfileTopPanel.SetActive (true);
			if(SceneManager.GetActiveScene().name=="Home")
			{
				TruckPanelC ();
			}
			break;
		
		case 17:
			break;
		
		case 18:
			SettingPanel.SetActive (true);
			break;
		case 19:

			// Case 19 is the goods-damage view; an emptied damage meter during a mission freezes
			// time, removes steering and shows an interstitial.
			if(MissionActive)
			{
				if(instance.GoodsDamageSlider.value <=0)
				{
					Time.timeScale = 0;
					SteeringGet = false;
					QualityPanel.SetActive(true);
					CytarenSdk.Instance.ShowInterstitial();
				}
			}
			else
			{
				Time.timeScale= 1;
				QualityPanel.SetActive (false);
			}
			SpacialPurchaseCheck();
			GoodsPanel.SetActive (true);
			PlayPanel.SetActive (true);
			TimerPanel.SetActive (true);
			MiniMap.SetActive (true);
			MinMapObj.SetActive (true);
			break;
		
		case 20:
			// Case 20 is the time-out view; time freezes only while a mission is active.
			if(MissionActive)
			{
				Time.timeScale = 0;
				QualityPanel.SetActive(true);
			}
			else
			{
				Time.timeScale= 1;
				QualityPanel.SetActive (false);
			}
			SpacialPurchaseCheck();
			TimeOutPanel.SetActive (true);
			CytarenSdk.Instance.ShowInterstitial();
			PlayPanel.SetActive (true);
			MinMapObj.SetActive (true);
			TimerPanel.SetActive (true);
			MiniMap.SetActive (true);
			break;
		
		case 21:
			if(MissionActive)
			{
				QualityPanel.SetActive (true);
			}
			else
			{
				QualityPanel.SetActive (false);
			}
			PlayPanel.SetActive (true);
			MinMapObj.SetActive (true);
			TimerPanel.SetActive (true);
			MiniMap.SetActive (true);
			break;
		
		case 22:
			Time.timeScale = 1;
			// Case 22 refunds half the fuel meter, which counts fuel used. Example: maxValue 100
			// and value 100 become 50.
			float fuelCall = (FuelSlider.maxValue/2);
			FuelSlider.value = FuelSlider.value - fuelCall;
			if(MissionActive)
			{
				QualityPanel.SetActive (true);
			}
			else
			{
				QualityPanel.SetActive (false);
			}
			PlayPanel.SetActive (true);
			MinMapObj.SetActive (true);
			TimerPanel.SetActive (true);
			MiniMap.SetActive (true);
			break;
		
		case 23:
			Time.timeScale = 1;
			// Case 23 grants a quarter of the mission's time. Example: _timers 20 sets TimerCall
			// minutes to 5.
			float Timers = MissionDatabase.instance._gmMissionsLevels [MissionDatabase.instance._currentCityNo]._missions [MissionDatabase.instance._currMissionIndex]._timers;
			Timers = Timers / 4;
			TimerCall.instance.minutes = Timers;
			if(MissionActive)
			{
				QualityPanel.SetActive (true);
			}
			else
			{
				QualityPanel.SetActive (false);
			}
			PlayPanel.SetActive (true);
			TimerPanel.SetActive (true);
			MinMapObj.SetActive (true);
			MiniMap.SetActive (true);
			break;
		
		case 24:
			CityMapPanel.SetActive(true);
			break;
		
		case 25:
			break;

        case 26:
            LoadingScreen.SetActive(true);
            break;
		
		}
	}

	/// <summary>
	/// The fuel slider counts fuel used: it rises by Time.deltaTime each frame during a mission,
	/// and on reaching maxValue it is clamped, FuelPanel opens and time stops until AddFuel resumes
	/// it.
	/// </summary>
	public void GetFuel()
	{
		if (MissionActive) 
		{
			if (instance.FuelSlider.value  < instance.FuelSlider.maxValue) 
			{
				instance.FuelSlider.value = instance.FuelSlider.value + Time.deltaTime;
				FuelPanel.SetActive (false);
			} 
			else 
			{
				instance.FuelSlider.value = instance.FuelSlider.maxValue; 
				FuelPanel.SetActive (true);
				Time.timeScale = 0;
			}
		}
	}
	public void FullFuel()
	{
		// Value 0 means an empty usage meter, so this refills the tank.
		instance.FuelSlider.value = 0;
	}
	/// <summary>
	/// During a mission, shows the distance to the current drop point, then always shows speed. The
	/// distance is truncated to an integer before scaling: 1000 units gives 4 km, 100 units gives
	/// 25 m.
	/// </summary>
	void GetDistance()
	{
        if (MissionActive)
        {
            Transform playerTransform = playerIns.transform;
            Transform dropPoint = MissionDatabase.instance._gmMissionsLevels [MissionDatabase.instance._currentCityNo]._missions[MissionDatabase.instance._currMissionIndex]._dropPoint;
            float distance = Vector3.Distance(playerTransform.position, dropPoint.position);
            NewDistace = distance;
            if (distance >= 250)
            {
                NewDistace = (int)distance / 250f;
                DistaceText.text = Mathf.Round(NewDistace).ToString() + " km";
            }
            else
            {
                NewDistace = (int)distance / 4f;
                DistaceText.text = Mathf.Round(NewDistace).ToString() + " m";
            }

		
		}
		SpeedText.text = Mathf.Round(speed).ToString() + " Km/h" ;

	}

	/// <summary>
	/// Only distance (and so speed) updates outside a mission; fines and fuel need MissionActive.
	/// </summary>
	void CheckMissionStatus()
	{
		if(MissionActive)
		{
				GetSpeedFine();
				GetDistance();
				GetFuel();
				
		}
		else
		{
				GetDistance();

     	}
     }

	/// <summary>
	/// Damage fine is the share of the mission's cash lost on the meter. Example: cash 1000 with
	/// the slider at 90 of 120 gives 1000 × 0.25 = 250.
	/// </summary>
	public void GetDamageFine()
	{
		
		float CashPoints = MissionDatabase.instance._gmMissionsLevels [MissionDatabase.instance._currentCityNo]._missions [MissionDatabase.instance._currMissionIndex]._cashPoints;
		GoodsDamage = CashPoints*(1-(GoodsDamageSlider.value/GoodsDamageSlider.maxValue));
		// A damage-free delivery advances the Cautious5 counter; the first one only creates the
		// key at 0.
		if (GoodsDamage == 0) 
		{
			if (!PlayerPrefs.HasKey ("Cautious5")) 
			{
				PlayerPrefs.SetInt ("Cautious5", 0);
			} 
			else 
			{
				PlayerPrefs.SetInt ("Cautious5", PlayerPrefs.GetInt ("Cautious5") + 1);
				if (PlayerPrefs.GetInt ("Cautious5") >= 5) 
				{ 
				}
			}
		} 

	}

	/// <summary>
	/// Charges a fine once each time speed rises over a limit: the panel and the flags block repeat
	/// charges until speed drops back, which clears both and hides the panel.
	/// </summary>
	void GetSpeedFine()
	{
		if(MissionActive)
		{
			if(speed>InCityLimit)
			{
				if(!FinePanel.activeInHierarchy)
				{
					if(!SpeedLimitFifty && !SpeedLimitEighty)
					{
						// Example: Gold 250 at 105 km/h pays 100, leaving 150; Gold 60 is set to 0
						// rather than going negative. The result is saved at once.
						CurruntFine = 100;
						if(Gold>=CurruntFine)
						{
							Gold=Gold-(int)CurruntFine;
						}
						else
						{
							Gold = 0;
						}
						PlayerPrefs.SetInt("MyMoney",Gold);
						
					}
					SpeedLimitFifty = true;
					SpeedLimitEighty = false;
					FinePanel.SetActive(true);
					SpeedFineText.text = "Regular speed limit = " + InCityLimit + " KMPH\nTotal Fine = " + CurruntFine+" $";
				}
			}
			else if(speed>OutCityLimit)
			{
				if(!FinePanel.activeInHierarchy)
				{
					if(!SpeedLimitEighty && !SpeedLimitFifty)
					{
						CurruntFine = 500;

						if(Gold>=CurruntFine)
						{
							Gold=Gold-(int)CurruntFine;
						}
						else
						{
							Gold = 0;
						}
						PlayerPrefs.SetInt("MyMoney",Gold);
						
					}
					SpeedLimitFifty = false;
					SpeedLimitEighty = true;
					FinePanel.SetActive(true);
					SpeedFineText.text = "Regular speed limit = " + OutCityLimit + " KMPH\nTotal Fine = " + CurruntFine+" $";
				}
			}
			else 
			{
				SpeedLimitFifty = false;
				SpeedLimitEighty = false;
				FinePanel.SetActive(false);
				SpeedFineText.text = "No Mission Active Now";
			}
		}

		if(speed >=100)
		{ 
			if(!PlayerPrefs.HasKey("expert") || PlayerPrefs.GetInt("expert")==0)
			{
				if(Social.localUser.authenticated)
				{ 
				}
			}
		}


	}

	/// <summary>
	/// Toggles the goods info panel and, during a mission, fills it as "from-to", distance, time
	/// and cargo type; without a mission it stays hidden.
	/// </summary>
	public void GetGoodsInfo()
	{
		if(!GoodsInfoPanel.activeInHierarchy)
		{
			GoodsInfoPanel.SetActive(true);
		}
		else
		{
			GoodsInfoPanel.SetActive(false);
		}
		if (MissionActive)
        {
            string couriorType = MissionDatabase.instance._gmMissionsLevels[MissionDatabase.instance._currentCityNo]._missions[MissionDatabase.instance._currMissionIndex].CouriorType;
            string courierDestination = GetCurCityName(MissionDatabase.instance._gmMissionsLevels[MissionDatabase.instance._currentCityNo]._missions[MissionDatabase.instance._currMissionIndex].CouriorCity);
            string distance = MissionDatabase.instance._gmMissionsLevels[MissionDatabase.instance._currentCityNo]._missions[MissionDatabase.instance._currMissionIndex].ShowDistance;
            string timer = MissionDatabase.instance._gmMissionsLevels[MissionDatabase.instance._currentCityNo]._missions[MissionDatabase.instance._currMissionIndex].ShowTime;
            string cityWay = GetCurCityName(MissionDatabase.instance._gmMissionsLevels[MissionDatabase.instance._currentCityNo]._missions[MissionDatabase.instance._currMissionIndex].CityName);
            string Details1 = cityWay + "-" + courierDestination + "\nDistance = " + distance + "\nTime = " + timer + "\n" + couriorType;

            GoodsInfoText.text = Details1;
        }
		else
		{
			GoodsInfoPanel.SetActive(false);
		}
		
	}
	
	/// <summary>
	/// Flips the vehicle's headlights and mirrors the new state in the headlight icon.
	/// </summary>
	public void HeadLightClickON()
	{
        isLightClickOpt = !isLightClickOpt;
        playerIns.GetComponent<PlayerCarController>().headLightsOn = !playerIns.GetComponent<PlayerCarController>().headLightsOn;
        if (playerIns.GetComponent<PlayerCarController>().headLightsOn)
        {
            HeadLight_On_UI.GetComponent<Image>().enabled = true;
        }
        else
        {
            HeadLight_On_UI.GetComponent<Image>().enabled = false;
        }
    }

	/// <summary>
	/// Toggles the left indicator, clears right and hazard, and starts a blink loop.
	/// </summary>
	public void TurnLeft()
	{
		turnLeftOn = !turnLeftOn;
		turnRightOn = false;
		turnBothOn = false;
		StartCoroutine (IndecatorOn());	
	}

	public void TurnRight()
	{
		turnRightOn = !turnRightOn; 
		turnLeftOn= false;
		turnBothOn = false;
		StartCoroutine (IndecatorOn());	
	}

	/// <summary>
	/// Hazard mode sets both sides together, and the hazard icon shows its state.
	/// </summary>
	public void TurnBothOn()
	{
		if (!turnBothOn) 
		{
			turnBothOn = true;
			turnLeftOn = true;
			turnRightOn = true;
		} 
		else 
		{
			turnBothOn = false;
			turnLeftOn = false;
			turnRightOn = false;
		}

        turnBothLightOn.GetComponent<Image>().enabled = turnBothOn;

        StartCoroutine (IndecatorOn());	
	}

	/// <summary>
	/// Blinks 0.5 s off, 0.5 s on until the flag tested after each cycle is cleared, so the lights
	/// stop at most one cycle later and are left off. The hazard loop tests turnLeftOn, which the
	/// hazard toggle clears together with turnRightOn.
	/// </summary>
	IEnumerator IndecatorOn()
	{
		if(turnLeftOn && turnRightOn)
		{
			do
			{
				yield return new WaitForSeconds(0.5f);
				foreach(GameObject Gleft in playerIns.GetComponent<IndicatorLights>().LightLeft){ Gleft.SetActive(true);}
				LeftIn.GetComponent<Image>().enabled = true;
				foreach(GameObject Gright in playerIns.GetComponent<IndicatorLights>().LightRight){ Gright.SetActive(true);}
				RightIn.GetComponent<Image>().enabled = true;
				yield return new WaitForSeconds(0.5f);
				foreach(GameObject Gleft in playerIns.GetComponent<IndicatorLights>().LightLeft){ Gleft.SetActive(false);}
				LeftIn.GetComponent<Image>().enabled = false;
				foreach(GameObject Gright in playerIns.GetComponent<IndicatorLights>().LightRight){ Gright.SetActive(false);}
				RightIn.GetComponent<Image>().enabled = false;

			}
			while(turnLeftOn);
		}
		else 
		{
			if(turnLeftOn && !turnRightOn)
			{
				do
				{
					yield return new WaitForSeconds(0.5f);
					foreach(GameObject Gleft in playerIns.GetComponent<IndicatorLights>().LightLeft){ Gleft.SetActive(true);}
					LeftIn.GetComponent<Image>().enabled = true;
					yield return new WaitForSeconds(0.5f);
					foreach(GameObject Gleft in playerIns.GetComponent<IndicatorLights>().LightLeft){ Gleft.SetActive(false);}
					LeftIn.GetComponent<Image>().enabled = false;
				}
				while(turnLeftOn);
			}
			else if(turnRightOn && !turnLeftOn)
			{
				do
				{
					yield return new WaitForSeconds(0.5f);
					foreach(GameObject Gright in playerIns.GetComponent<IndicatorLights>().LightRight){ Gright.SetActive(true);}
					RightIn.GetComponent<Image>().enabled = true;
					yield return new WaitForSeconds(0.5f);
					foreach(GameObject Gright in playerIns.GetComponent<IndicatorLights>().LightRight){ Gright.SetActive(false);}
					RightIn.GetComponent<Image>().enabled = false;
				}
				while(turnRightOn);
			}
		}
		yield break;
	}

	/// <summary>
	/// Stores the chosen city's spawn point for this session and under SpawnPoint for Start and
	/// SpawnOnStart.
	/// </summary>
	public void CitySelected(int num)
	{
		SpawnPoint = SpawnPoints [num];
        
        PlayerPrefs.SetInt("SpawnPoint",num);
    }

	public void MiniMapCall()
	{
		if (MiniMapCamera.isFullScreen) 
		{
			MiniMap.GetComponent<RectTransform> ().anchorMin = new Vector2 (0.5f, 0.5f);
			MiniMap.GetComponent<RectTransform> ().anchorMax = new Vector2 (0.5f, 0.5f);
		}
		else 
		{
			MiniMap.GetComponent<RectTransform> ().anchorMin = MapMin;
			MiniMap.GetComponent<RectTransform> ().anchorMax = MapMax;
		}
	}


    /// <summary>
    /// Re-finds the Player-tagged vehicle and points the minimap, follow camera and vehicle
    /// registry slot 0 at it; call it after a truck swap.
    /// </summary>
    public void PlayerUpdate()
	{
        playerIns = GameObject.FindGameObjectWithTag("Player");

        MiniMapCamera.instance.m_Target = playerIns;
        if (SceneManager.GetActiveScene().name == "PlayOne")
		{
			CarFollowTarget.instance.playerCar = playerIns.transform;

            
            VehicleRegistry.instance.vehicles [0] = playerIns.GetComponent<PlayerCarController>();
		}
		if(!PlayerPrefs.HasKey("cash1") || PlayerPrefs.GetInt("cash1")!=0)
		{
			if(Gold>=20000)
			{ 
			}
		}
		if(!PlayerPrefs.HasKey("cash2") || PlayerPrefs.GetInt("cash2")!=0)
		{
			if(Gold>=40000)
			{
			}
		}
	}
	/// <summary>
	/// Kinematic mode freezes the vehicle against physics; PlayerHoltGo releases it.
	/// </summary>
	public void PlayerHolt()
	{
		instance.playerIns.GetComponent<Rigidbody>().isKinematic = true;

    }
	public void PlayerHoltGo()
	{
		instance.playerIns.GetComponent<Rigidbody>().isKinematic = false;

    }

	/// <summary>
	/// The handbrake image doubles as the state: enabled freezes the vehicle's position, disabled
	/// clears every constraint.
	/// </summary>
	public void HandBreackButton()
	{
		if (!HandBrake_UI.GetComponent<Image> ().enabled) 
		{
			HandBrake_UI.GetComponent<Image>().enabled = true;
			playerIns.GetComponent<Rigidbody>().constraints = RigidbodyConstraints.FreezePosition;
		}
		else
		{
			HandBrake_UI.GetComponent<Image>().enabled = false;
			playerIns.GetComponent<Rigidbody>().constraints = RigidbodyConstraints.None;
		}
	}

	/// <summary>
	/// Swaps in the selected truck: keeps the old player object, re-finds the player, freezes it,
	/// copies the old pose onto the selected truck and releases it 0.5 s of scaled time later.
	/// </summary>
	public void TrailerLoad()
	{
		GameObject _thisPlayer = playerIns;
		
		PlayerUpdate();
		
		PlayerHolt();
		
		playerTruck [CurrentTruck].transform.position = _thisPlayer.transform.position;
		
		playerTruck [CurrentTruck].transform.rotation = _thisPlayer.transform.rotation;
		if(TutorialOn==1)
		{
			TutorialSetting(4);
		}
		Invoke("HoltGo",0.5f);
	}
	void HoltGo()
	{
		PlayerHoltGo ();
	}
	/// <summary>
	/// Like TrailerLoad without the freeze, and it hides the current city's trailer.
	/// </summary>
	public void TrailerUnload()
	{
		GameObject _thisPlayer = playerIns;
		
		PlayerUpdate();
		
		playerTruck [CurrentTruck].transform.position = _thisPlayer.transform.position;
		playerTruck [CurrentTruck].transform.rotation = _thisPlayer.transform.rotation;
        PlayerTrailer[MissionDatabase.instance._currentCityNo].SetActive(false);
    }

	/// <summary>
	/// Steps to the next trailer and wraps to 0: at the last index it sets -1 and recurses, and the
	/// recursive call increments to 0.
	/// </summary>
	public void TrailerNext()
	{
		if (!CoachBusActive) 
		{
			if (CurrentTrailer < playerIns.GetComponent<TrailerController> ().PlayerLoader.Length - 1) {
				CurrentTrailer++;
				playerIns.GetComponent<TrailerController> ().GetTrailer (CurrentTrailer);
			} else {
				CurrentTrailer = -1;
				TrailerNext ();
			}
		}
	}

	/// <summary>
	/// Steps back and wraps: at 0 it sets Length and recurses, and the recursive call decrements to
	/// Length - 1.
	/// </summary>
	public void TrailerPre()
	{
		if (!CoachBusActive) 
		{
			if (CurrentTrailer > 0) {
				CurrentTrailer--;
				playerIns.GetComponent<TrailerController> ().GetTrailer (CurrentTrailer);
			} else {
				CurrentTrailer = playerIns.GetComponent<TrailerController> ().PlayerLoader.Length;
				TrailerPre ();
			}
		}
	}

	public void TrailerSet(int Num)
	{
		CurrentTrailer = Num;
		if (!CoachBusActive) 
		{
			playerIns.GetComponent<TrailerController> ().TrailerOn ();
			playerIns.GetComponent<TrailerController> ().GetTrailer (CurrentTrailer);
		}
	}

	/// <summary>
	/// Wraps forward. Example: with 5 trucks, index 4 becomes 0.
	/// </summary>
	public void TruckNext()
	{
		CurrentTruck ++;
		if (CurrentTruck > playerTruck.Length - 1) 
		{
			CurrentTruck = 0;
		}
		CurrentSelectTruck ();
	}

	public void TruckPrev()
	{
		CurrentTruck --;
		if (CurrentTruck < 0) 
		{
			CurrentTruck = playerTruck.Length - 1;
		}
		CurrentSelectTruck ();
	}

	
	public void AddFuelByWatchVideo()
	{
		// Passes AddFuel to the video player as its completion callback.
		CytarenSdk.PlayVideo(AddFuel);
	}

	void AddFuel()
	{
		// Resumes time stopped by the full fuel meter and empties that meter.
		Time.timeScale = 1;
		FullFuel ();
	}

	public void WatchVideoFreeGold()
	{
        CytarenSdk.PlayVideo(FreeGoldSuc);
    }

    void FreeGoldSuc()
    {
        // Reward callback adds 10000 gold and saves it.
        Gold += 10000;
        SetGold();
    }

    /// <summary>
    /// Deactivates every truck before activating the chosen one, so the tag search right after
    /// finds only the active truck; the choice is also saved as ThisTruck.
    /// </summary>
    public void CurrentSelectTruck()
	{
		foreach (GameObject go in playerTruck) 
		{
			go.SetActive (false);
		}
		PlayerPrefs.SetInt ("ThisTruck", CurrentTruck);
		playerTruck [CurrentTruck].SetActive (true);
        playerIns = GameObject.FindGameObjectWithTag("Player");
		if (!CoachBusActive) 
		{
			playerIns.GetComponent<TrailerController> ().GetTrailer (CurrentTrailer);
		}

        if (TruckSwitcher.instance)
        {
            TruckSwitcher.instance.CurTruck();
        }
	}
	/// <summary>
	/// Toggles the truck panel; closing it returns to the driving layout, and opening it outside
	/// Home puts the truck back at the spawn point.
	/// </summary>
	public void TruckPanelC()
	{
		if (TruckPanel.activeInHierarchy) 
		{
			PanelSettings (1);
		}
		else 
		{
			TruckPanel.SetActive (true);
			if(SceneManager.GetActiveScene().name!="Home")
			{
				SpawnOnStart();
			}
		}
	}
	public void TrailerPanelC()
	{
		TrailerPanel.SetActive (true);
	}

	/// <summary>
	/// Closes the truck and trailer panels, shows the driving HUD and refreshes the player
	/// references.
	/// </summary>
	public void TruckPanelDone()
	{
		TruckPanel.SetActive (false);
		PlayPanel.SetActive (true);
		MiniMap.SetActive (true);
		TrailerPanel.SetActive (false);
		PlayerUpdate ();
	}

	/// <summary>
	/// done = 0 shows only pick point num with its item and hides the rest; any other value shows
	/// all of them with their items.
	/// </summary>
	public void PickPointActive(int num , int done)
	{
		if (done == 0) 
		{
			foreach (GameObject go in PickPoints)
			{
				go.SetActive (false);
                go.GetComponentInChildren<PickPointItem>().HideItem();
            }
			PickPoints [num].SetActive (true);
            PickPoints[num].GetComponentInChildren<PickPointItem>().ShowItem();
        }
		else
		{
			foreach (GameObject go in PickPoints)
			{
				go.SetActive (true);
                go.GetComponentInChildren<PickPointItem>().ShowItem();

            }
        }
	}

	/// <summary>
	/// Makes the current truck the player when a player exists, then places it at the saved spawn
	/// point; in PlayOne it freezes the vehicle, shows the driving layout and releases it after one
	/// second of scaled time.
	/// </summary>
	public void SpawnOnStart()
	{

		if(playerIns)
		{
			playerIns = playerTruck [CurrentTruck] ;
		}

		if(SpawnPoint)
		{
			int spawnInt = PlayerPrefs.GetInt("SpawnPoint");
			SpawnPoint = SpawnPoints[spawnInt];
		}
		if (SceneManager.GetActiveScene().name == "PlayOne") 
		{
			int spawnInt = PlayerPrefs.GetInt("SpawnPoint");

			playerIns.transform.position = SpawnPoints[spawnInt].transform.position;
			playerIns.transform.rotation = SpawnPoints [spawnInt].transform.rotation;
			
			PlayerHolt();
			Time.timeScale = 1;
            PanelSettings(1);
			Invoke ("PlayerHoltGo",1);
		}
		else 
		{
            int spawnInt = PlayerPrefs.GetInt("SpawnPoint");

            playerIns.transform.position = SpawnPoints[spawnInt].transform.position;
			playerIns.transform.rotation = SpawnPoints [spawnInt].transform.rotation;
		}
	}

	public void PickPointsActive()
	{
		// Shows every pick point without changing their items.
		foreach (GameObject go in PickPoints) 
		{
			go.SetActive (true);
		}
	}
	public void HornPlay()
	{
		// Plays the horn on the current player vehicle.
		playerIns.GetComponent<VehicleHorn>().PlayHorn();
		print("播放了声音");
	}

    /// <summary>
    /// Camera mode 6 hides two meters and the driver and moves the bottom HUD to the top parent at
    /// y 0; any other mode, when not paused and the play panel shows, restores them. The isOpt
    /// latches make each move happen once per switch.
    /// </summary>
    public void CheckCamView()
	{
		if(CameraCount == 6)
		{
			Meter2.SetActive(false);
			Meter4.SetActive(false);

            if (!isOpt_t && bottomUI)
            {
                isOpt_t = true;
                isOpt_b = false;
                // Position is recorded before reparenting so the restore step can put the HUD back
                // exactly.
                origPos = bottomUI.transform.localPosition;
                bottomUI.parent = bottomUI_topParent;
                bottomUI.transform.localScale = Vector3.one;
                Vector3 pos1 = bottomUI.transform.localPosition;
                pos1.y = 0;
                bottomUI.transform.localPosition = pos1;
            }


            if (playerIns.GetComponent<PassengerController>().Driver.activeInHierarchy)
            {
                playerIns.GetComponent<PassengerController>().Driver.SetActive(false);
            }
        }
		else 
		{
			if(!PauseGame)
			{
				if(instance.PlayPanel.activeInHierarchy)
				{
					MiniMap.SetActive(true);
					Meter2.SetActive(true);
					Meter4.SetActive(true);

                    if (!playerIns.GetComponent<PassengerController>().Driver.activeInHierarchy)
                    {
                        playerIns.GetComponent<PassengerController>().Driver.SetActive(true);
                    }

                    if (!isOpt_b && bottomUI)
                    {
                        isOpt_b = true;
                        isOpt_t = false;
                        bottomUI.parent = bottomUI_bottomParent;
                        bottomUI.transform.localScale = Vector3.one;
                        bottomUI.transform.localPosition = origPos;
                    }
                }
            }
		}
	}

	/// <summary>
	/// Camera 1 picks the empty layout (case 25); every other value shows the driving HUD.
	/// </summary>
	public void StartCameraUI()
	{
		if(CameraCount == 1)
		{
			PanelSettings (25);
		}
		else
		{
			PanelSettings (1);
		}
	}

    /// <summary>
    /// Fills one job-board row per CourierCompany entry from the current city's missions, so that
    /// city needs at least as many missions, and every parallel Text, image and button array at
    /// least as many entries.
    /// </summary>
    public void JobStatus()
    {
        int CityNumber = MissionDatabase.instance._currentCityNo;
        int trailerInt = MissionDatabase.instance._gmMissionsLevels[CityNumber]._missions[MissionDatabase.instance._currMissionIndex]._trailerIndex;
        for (int i = 0; i < CourierCompany.Length; i++)
        {
            TrailerImage[i].sprite = TrailerSprite[MissionDatabase.instance._gmMissionsLevels[CityNumber]._missions[i]._trailerIndex];
        }

        for (int i = 0; i < CourierCompany.Length; i++)
        {
            CourierCompany[i].text = GetCurCityName(MissionDatabase.instance._gmMissionsLevels[CityNumber]._missions[i].CouriorCity);
            CourierName[i].text = GetCurCityName(MissionDatabase.instance._gmMissionsLevels[CityNumber]._missions[i].CityName);
            CourierType[i].text = MissionDatabase.instance._gmMissionsLevels[CityNumber]._missions[i].CouriorType;
            TypeName[i].text = GetCurCityName(MissionDatabase.instance._gmMissionsLevels[CityNumber]._missions[i].CouriorCity);
            CourierDest[i].text = MissionDatabase.instance._gmMissionsLevels[CityNumber]._missions[i].ShowDistance;
            CourierTime[i].text = MissionDatabase.instance._gmMissionsLevels[CityNumber]._missions[i].ShowTime;
            CostText[i].text = "$" + MissionDatabase.instance._gmMissionsLevels[CityNumber]._missions[i]._cashPoints;


            // Each mission button keeps the mission's key index for its own lock handling.
            missionButArray[i].missionkey = MissionDatabase.instance._gmMissionsLevels[CityNumber]._missions[i]._keyIndex;
        }

        // The heading uses the current city number as an index into CurCityName.
        CityName = GetCurCityName(CurCityName[MissionDatabase.instance._currentCityNo]);
        CityNameText.text = "BUS STATION - " + CityName;
    }

    /// <summary>
    /// Shows or hides the purchase buttons for the current scene from the AdRemove, UnlockAllTruck
    /// and unlockAllJobs keys; a missing key is created at 0 and its buttons shown.
    /// </summary>
    public void SpacialPurchaseCheck()
	{
		if(SceneManager.GetActiveScene().name=="garage")
		{ 
			if(PlayerPrefs.HasKey("AdRemove"))
			{
				if(PlayerPrefs.GetInt("AdRemove")==1)
				{
					SpacialOfferButton.SetActive(false);
				}
				else
				{
					SpacialOfferButton.SetActive(true);
				}
			}
			else
			{
				PlayerPrefs.SetInt("AdRemove",0);
				SpacialOfferButton.SetActive(true);
			}
		}
		if(SceneManager.GetActiveScene().name=="Home")
		{ 
			if(PlayerPrefs.HasKey("UnlockAllTruck"))
			{
				if(PlayerPrefs.GetInt("UnlockAllTruck")==1)
				{
					unclockTrucksButton.SetActive(false);
				}
				else
				{
					unclockTrucksButton.SetActive(true);
				}
			}
			else
			{
				PlayerPrefs.SetInt("UnlockAllTruck",0);
				unclockTrucksButton.SetActive(true);
			}
		}
		
		if(SceneManager.GetActiveScene().name=="PlayOne" || SceneManager.GetActiveScene().name=="PlayOne_Old"|| SceneManager.GetActiveScene().name=="NewVersionPlayOne_1" || SceneManager.GetActiveScene().name == "NewVersionPlayOne_2" || SceneManager.GetActiveScene().name == "NewVersionPlayOne_3")
			{ 
			if(PlayerPrefs.HasKey("unlockAllJobs"))
			{
				if(PlayerPrefs.GetInt("unlockAllJobs")==1)
				{
					unclockJobsButton.SetActive(false);
					unclockJobsButton2.interactable=false;
				}
				else
				{
					unclockJobsButton.SetActive(true);
					unclockJobsButton2.interactable=true;
				}
			}
			else
			{
				PlayerPrefs.SetInt("unlockAllJobs",0);
				unclockJobsButton.SetActive(true);
				unclockJobsButton2.enabled = true;
			}
			if(PlayerPrefs.HasKey("UnlockAllTruck"))
			{
				if(PlayerPrefs.GetInt("UnlockAllTruck")==1)
				{
					unclockTrucksButton2.interactable=false;
					unclockTrucksButton3.interactable=false;
				}
				else
				{
					unclockTrucksButton2.interactable=true;
					unclockTrucksButton3.interactable=true;
				}
			}
			else
			{
				PlayerPrefs.SetInt("UnlockAllTruck",0);
				unclockTrucksButton2.enabled = true;
				unclockTrucksButton3.enabled = true;
            }

        }
	}

	public void spacialOfferCall()
	{
		// Toggles the special offer panel.
		if(SpacialOfferPanel.activeInHierarchy)
		{
			SpacialOfferPanel.SetActive(false);
		}
		else 
		{
			SpacialOfferPanel.SetActive (true);
		}
	}

	/// <summary>
	/// Asks each mission button to refresh its lock, then forces any still showing a lock into the
	/// unlocked, selectable state with its title and cost filled in.
	/// </summary>
	public void UnclockAllJobs()
	{
		MissionButton[] missionbutarray = GameObject.FindObjectsOfType<MissionButton> ();

		foreach (MissionButton missionButton in missionbutarray) 
		{
            missionButton.LockUnlockMission();
			
            if (missionButton.LockImage.enabled==true)
			{
                missionButton.clickableTrue = true ;
                missionButton.gameObject.transform.GetChild(3).gameObject.SetActive (false);
                missionButton.gameObject.GetComponent<Button>().interactable=true;
                missionButton._shipmentTitles.text = missionButton._gmInstance._gmMissionsLevels[missionButton._currentCity]._missions[missionButton._missionIndex]._shipMentTitle;
                missionButton._costs.text = "$" + missionButton._gmInstance._gmMissionsLevels[missionButton._currentCity]._missions[missionButton._missionIndex]._cashPoints;   
                missionButton.LockImage.sprite = missionButton.UnLock;
                missionButton.LockImage.enabled = false;
                missionButton.SelectImage.gameObject.SetActive(true);
			}
		}

		if(PlayerPrefs.HasKey("route5") && PlayerPrefs.GetInt("route5")!=0)
		{ 
		}
		if(PlayerPrefs.HasKey("routeall") && PlayerPrefs.GetInt("routeall")!=0)
		{ 
		}

	}

	public void PromptToStore()
	{
		// Closes the no-coin prompt and opens the store.
		NoCoinPromptPanel.SetActive(false);
		ScreenNavigator.instance.GarageToStore();
	}

	public void SuccessPromtCall()
	{
		// Toggles the purchase success prompt and, in the driving scenes, refreshes the purchase
		// buttons.
		if (IAPSuccesPrompt.activeInHierarchy) 
		{
			IAPSuccesPrompt.SetActive (false);
		}
		else 
		{
			IAPSuccesPrompt.SetActive (true);
		}
		if(SceneManager.GetActiveScene().name=="PlayOne" || SceneManager.GetActiveScene().name=="PlayOne_Old" || SceneManager.GetActiveScene().name=="NewVersionPlayOne_1" || SceneManager.GetActiveScene().name == "NewVersionPlayOne_2")
		{
            SpacialPurchaseCheck();
		}
	}



	/// <summary>
	/// Shows or hides all mission triggers together, only in coach mode.
	/// </summary>
	public void MissionSelectActive(bool active)
	{
		if (CoachBusActive) 
		{
			if (active) 
			{
				foreach (GameObject go in MissionTrigger) 
				{
					go.SetActive (true);
				}
			} 
			else 
			{
				foreach (GameObject go in MissionTrigger) 
				{
					go.SetActive (false);
				}
			}
		}
	}
	
	public void ShowCityMapPanel()
	{
		// Opens the city map and changes the heading text to city selection.
		CityMapPanel.SetActive(true);
        city_bus_text.text = "Select  City";
    }



}
