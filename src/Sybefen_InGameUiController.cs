using UnityEngine;
using UnityEngine.UI;
using UnityStandardAssets.ImageEffects;
using UnityEngine.SceneManagement;
using GoogleMobileAds.Api;

//This Class Handles In game HUD displays like Health Hud,High Light Pickups and etc
public class Sybefen_InGameUiController : MonoBehaviour
{
	/// <summary>
	/// Raw score in points; AddScore adds 100 per unit received, and this value is saved on game
	/// end and shown through tempScore.
	/// </summary>
	public int IngameScoreCount;//To keep track of Currenet Score

	public GameObject HudMenu;//To Show In Game HudMenu

	public GameObject watchvedio;//Reward Menu just like ResumeMenu

	public GameObject ResumeMenu;//Resume Menu which is used to resume previous state

	public GameObject LevelFinishMenu;//When Mission complete

	public GameObject GameEndMenu;//When Game Ends

	public GameObject AceelMenu;//Pre-Intro Menu

	public GameObject HealthPickUpMenu;//When Player pickups a health up
	public GameObject LoadingMenu;

	public GameObject PreMissionComplete;//Display after mission Acheived

	private int Coins;//Count How many coins has been collected per Mssion

	public Text ScoreText;

	public Text DestroyEnemytext;//UI text for display how many enemies destroyed per mission

	public Text TotalEnemiestext;//UI text for display how many sub missions needs to be done

	public Text CoinsText;//Display coins collected

	public Text OutOfMissionAreaDisplaytext;//Display Time for leaving Mission Area

	public GameObject OutOfMissionAreaDisplay;



	/// <summary>
	/// Assigned in Start, not in OnEnable, so it is null until this object's first Start has run.
	/// </summary>
	public static Sybefen_InGameUiController Static;//To Access this Class from Anywhere


	public AnimationCurve CurveIncrement;//Animation graph curve To Increase Score in int
	private int Score;

	private float MissionOutOfrangeTime;//How long he went to Mission Area

	//Need For Health Pickup
	private float Health;

	private int destroyEnemyCount;

	private int TotalEnemyCount;



	//UI-Target////////////
	public Image TargetImage;//Image to show where to aim

	public Text MissionInfo;//Mission Info,

	public GameController Controller;

	public GameObject GamePlayControls;


	public Image HealthMainFill;//Image to show Player Health main

	public Image HealthSecondaryFill;//Image to show Player Health Secondary

	public static int BulletHitCount;//To keep track of How many bullets has been fired before



	public Text HitCounttext;

	public GameObject HitTextParent;//main object for Hitcount and explination

	//ads
	public static bool canShowRewardAd;//if we have ads for vedio

	public Slider heightUi;//To Show Player Height from Ground


	private BlurOptimized blurScript;//To Blur Background


	//UI-Target-4Enemies////////////
	private int destroyEnemyCount_1;

	private int TotalEnemyCount_1;

	public Text DestroyEnemytext_1;//UI text for display how many enemies destroyed per mission

	public Text TotalEnemiestext_1;//UI text for display how many sub missions needs to be done

	public Text MissionInfo_1;//Mission Info,

	public GameObject DuelTaskTextInfo;//Display Duel Task Info  => Deafult :- Invisible
	//UI-Target-4Enemies////////////

	private float scoreIncrment = 1;
	private float coinsIncrment = 1;
	private float destroyenemycountIncrment = 1;
	private float totalenemycountIncrment = 1;


	/// <summary>
	/// Displayed values that trail the real totals; LateUpdate moves them toward the totals and
	/// never moves them down.
	/// </summary>
	private float tempScore;//CurveTween Base Value
	private float tempcoincount;//CurveTween Base Value
	private float tempdestroyEnemyCount;//CurveTween Base Value
	private float tempTotalEneies;//CurveTween Base Value

	public Image bulletfirefillimage;//display how much time to Reload Bullets

	public Image Missilefirefillimage;//display how much time to Reload Missile


	public static bool bulletsLoaded;//To Check Is Bullet is loaded Already

	public static bool isMissileLoaded;//To Check Is Missile is loaded Already

	public float BulletReloadSpeed;//BUllets Reload Speed

	public float MissileReloadSpeed;//Missile Reload Speed

	[HideInInspector]
	public int NumberOfMissiles = 100;//count of how many missiles left

	private float targetImageScaleMin = 0.6f;//Normal Target Scale


	private float targetimageScaleMax = 0.8f;//On Sight Target Scale

	private float Maintarget;//main Target Size




	private float BulletFillTime;//To Check Weapon fillTime for bullets

	private float MissileFillTime;//To Check Weapon fillTime for Missiles

	public Text MissileCountText;//Missile count text

	public Text MissionTargetStatus;//Display before mission started



	private bool TouchToComplete;






	/// <summary>
	/// All event handlers are wired here and removed in OnDisable, so they only fire while this
	/// object is enabled.
	/// </summary>
	void OnEnable()
	{
		// Cleared on every enable so a reward offer from a previous game end is not carried into
		// this session.
		canShowRewardAd = false;

		SybefenEvents.AddCoins += AddCoins;//Subscribe to Adding Coins
		SybefenEvents.AddScore += AddScore;//Subscribe to Adding Score
		SybefenEvents.OnGameEnd += GameEnd;//Subscribe to When Game Ends
		SybefenEvents.OnEnemyDestroyed += AddEnemyCount;//Subscribe to  Adding Destroyed enemy count
		SybefenEvents.OnPlayerHealthPickup += OnPlayerHealthPickup;//Subscribe to Player health up
		SybefenEvents.OnMissionComplete += MissionComplete;//Subscribe to Mission complete
		// Resets any pause time scale carried over from a previous scene.
		Time.timeScale = 1;//Time scale set to normal
		SybefenEvents.MissionInfoEnable += OutOfMissionAreaDisplayActive;//Enable And Dissable Wrong Mission Area Hud
		SybefenEvents.MissionInfoDisable += OutOfMissionAreaDisplayDeActive;
		SybefenEvents.MisionInfoTimeSet += AddMissionOutOfRange;//Setting Time to Reach Area
		SybefenEvents.isEnemyOnSight += ChangeCrossHairColor;//Check if Any Enemy is in Targeting Area
		SybefenEvents.BulletsLoad += OnBulletloadTime;//Bullet Fill Time from outside source
		SybefenEvents.MissileLoad += OnMissileloadTime;//Missile Fill time from outside Source
		SybefenEvents.OnBulletHitCount += OnBulletHitCount;//On Bullet Hit Count change
		SybefenButton.buttonDown += OnButtonDown;//Called when Any Button interaction is Done
		// The mission switches in Start and AddEnemyCount read Controller, so one GameController
		// must exist when this object is enabled.
		Controller = FindObjectOfType<GameController>();//To find GameController

		SybefenEvents.UpdateHeightUi += UpdateHeightUi;//Update Characters height from ground Level
		// Takes the first Camera found; that camera must have a BlurOptimized component, otherwise
		// the blur toggles later throw.
		blurScript = FindObjectOfType<Camera>().GetComponent<BlurOptimized>();
		HudMenu.SetActive(false);//Diable Hud at Strting of Game
	}

	void Start()
	{

		// Any banner left over from the menus is destroyed before play starts; this needs
		// GoogleMobileAdsDemoScript.instance to exist already.
		if (GoogleMobileAdsDemoScript.instance.bannerView != null)
		{
			GoogleMobileAdsDemoScript.instance.bannerView.Destroy();
		}
		AceelMenu.SetActive(true);//Display Inital Start Menu

		Static = this;//Get A static Reference to this Class to Get Accessed from Anywhere

		ResumeMenu.SetActive(false);//Hide at start of game

		// Must run after Controller is set in OnEnable; it fills the target counts and decides
		// whether the second goal row is shown.
		AddTotalEnemies();//To Display target possible at Start

		// Full health is 1 on the 0 to 1 fill scale used by the health bars.
		GameController.PlayerRemainingHealth = 1f;//Set What the Remaining HealthSliderBar


		// The briefing text is written by hand per mission and does not always match the number in
		// the enum name; AddTotalEnemies holds the counts used on the HUD.
		switch (Controller.PresentMission)//Send Informationg for Remaining mission
		{
			case Missions.Destroy_6_Enemies:
				MissionTargetStatus.text = "kill 1 Enemies";//Display Mission Information at beginning of level
				break;
			case Missions.Destroy_6_Towers:
				MissionTargetStatus.text = "Destroy 2 Towers";//Display Mission Information at beginning of level
				break;
			case Missions.Destroy_10_Tanker:
				MissionTargetStatus.text = "Destroy 10 Tankers";//Display Mission Information at beginning of level
				break;
			case Missions.Destroy_10_Tanker_And_Destroy_4_Boss:
				MissionTargetStatus.text = "Destroy 10 Tankers And_Destroy 4 Boss";
				break;
			case Missions.Destroy_10_Turrets_And_Destroy_5_Boss:
				MissionTargetStatus.text = "Destroy 10 Turrets And Destroy 5 Boss";
				break;
			case Missions.Destroy_2_Boss:
				MissionTargetStatus.text = "Destroy 2 Boss";//Display Mission Information at beginning of level
				break;
			case Missions.Destroy_2_Ships:
				MissionTargetStatus.text = "Destroy 2 Ships";//Display Mission Information at beginning of level
				break;
			case Missions.Destroy_3_Tankers_And_Destroy_3_Turrets:
				MissionTargetStatus.text = "Destroy 3 Tankers And Destroy 3 Turrets";
				break;
			case Missions.Destroy_5_Ships_And_Destroy_3_Boss:
				MissionTargetStatus.text = "Destroy 5 Ships And Destroy 3 Boss";
				break;
			case Missions.Destroy_5_Turrets_And_Destroy_5_Ships:
				MissionTargetStatus.text = "Destroy 5 Turrets And Destroy 5 Ships";
				break;
			case Missions.Destroy_6_Tanker:
				MissionTargetStatus.text = "Destroy 6 Tankes";//Display Mission Information at beginning of level
				break;
			case Missions.Destroy_6_Turrets:
				MissionTargetStatus.text = "Destroy 3 Turrets";//Display Mission Information at beginning of level
				break;
			case Missions.Destroy_8_Turrets:
				MissionTargetStatus.text = "Destroy 8 Turrets";//Display Mission Information at beginning of level
				break;
			case Missions.Detect_2_Areas:
				MissionTargetStatus.text = "Detect 2 Areas";//Display Mission Information at beginning of level
				break;
			case Missions.Destroy_3_Tankers_And_Destroy_4_Ships:
				MissionTargetStatus.text = "Destroy 3 Tankers And Destroy 4 Ships";//Display Mission Information at beginning of level
				break;
		}

	}



	/// <summary>
	/// Every subscription made in OnEnable is removed here, so a reloaded scene does not leave
	/// handlers pointing at a destroyed object.
	/// </summary>
	void OnDisable()
	{

		SybefenEvents.AddScore -= AddScore; 
		SybefenEvents.AddCoins -= AddCoins;
		SybefenEvents.OnGameEnd -= GameEnd;
		SybefenEvents.OnEnemyDestroyed -= AddEnemyCount;

		SybefenEvents.BulletsLoad -= OnBulletloadTime;
		SybefenEvents.MissileLoad -= OnMissileloadTime;
		SybefenEvents.OnBulletHitCount -= OnBulletHitCount;
		SybefenEvents.UpdateHeightUi -= UpdateHeightUi;
		SybefenEvents.OnPlayerHealthPickup -= OnPlayerHealthPickup;
		SybefenEvents.OnMissionComplete -= MissionComplete;

		SybefenEvents.MissionInfoEnable -= OutOfMissionAreaDisplayActive;
		SybefenEvents.MissionInfoDisable -= OutOfMissionAreaDisplayDeActive;
		SybefenEvents.MisionInfoTimeSet -= AddMissionOutOfRange;
		SybefenEvents.isEnemyOnSight -= ChangeCrossHairColor;

		SybefenButton.buttonDown -= OnButtonDown;//Called when Any Button interaction is Done

	}

	//To Display Health Pickup Message
	public void OnPlayerHealthPickup(object obj, System.EventArgs args)
	{
		HealthPickUpMenu.SetActive(true);
		// The helper coroutine hides the message after 4 seconds; a second pickup starts another
		// timer, and the first timer to finish hides it.
		StartCoroutine(SybefenHelper.waitThenCallback(4, () =>
		{//close after 4sec
			HealthPickUpMenu.SetActive(false);
		}));

	}



	//To Display Height Indicator
	public void UpdateHeightUi(object obj, System.EventArgs args)
	{
		// The sender must pass the height as a boxed float, or this cast throws.
		float height = (float)obj;//Get Current Height
		// Result is kept between 0.089 and 0.938, the part of the slider used for height.
		heightUi.value = Mathf.Clamp(height.Remap(-2, 2, .089f, .938f), .089f, .938f);//Remap it and Clamp

	}



	//To Add Score
	public void AddScore(System.Object obj, System.EventArgs args)
	{
		// The sender must pass a boxed int; each unit is worth 100 points, so 3 becomes 300.
		IngameScoreCount += (int)obj * 100;//Get Current Score Added Count and add it into main Score
		// The tween event is raised only if something has subscribed to it.
		if (SybefenEvents.SybefenTweenCall != null)
		{
			SybefenEvents.SybefenTweenCall("ScorePunch", null);
		}

	}

	//To Add Coins
	void AddCoins(System.Object obj, System.EventArgs args)
	{
		// Same scale as score: a boxed int of 2 adds 200 coins.
		Coins += (int)obj * 100;//Get Current Coins and Add it to Main Coins Count
		if (SybefenEvents.SybefenTweenCall != null)
		{
			SybefenEvents.SybefenTweenCall("CoinPunch", null);
		}
	}



	//To Add Mission Out of Range
	void AddMissionOutOfRange(System.Object obj, System.EventArgs args)
	{
		// The sender passes the remaining time as a boxed float; it is shown rounded, so 4.6
		// displays as 5.
		MissionOutOfrangeTime = (float)obj;//Get The Time for Mission to Complete and Return as Object , So parse it To float
		if (OutOfMissionAreaDisplaytext != null)
		{
			OutOfMissionAreaDisplaytext.text = "Time       " + Mathf.RoundToInt(MissionOutOfrangeTime);//Set Remaing Time For Missionto Complete
		}
	}



	//To Add Enemy Information's
	void AddEnemyCount(System.Object Obj, System.EventArgs args)
	{
		//Display the Mission Details as Per GameController Mission
		switch (Controller.PresentMission)
		{
			case Missions.Destroy_6_Enemies:

				// For this mission the kill count is the sum of tankers, turrets, towers and
				// ships; bosses and detected areas are not counted.
				GameController.Static.DestroyedEnemiesCount =
				GameController.Static.DestroyedTankerCount +
				GameController.Static.DestroyedTurretCount +
				GameController.Static.DestroyedTowerCount +
				GameController.Static.DestroyedShipCount;

				destroyEnemyCount = GameController.Static.DestroyedEnemiesCount;
				DestroyEnemytext.text = string.Empty + destroyEnemyCount;//Set The Current Destroyed Enmies
				break;

			case Missions.Destroy_6_Towers:

				destroyEnemyCount = GameController.Static.DestroyedTowerCount;
				DestroyEnemytext.text = string.Empty + destroyEnemyCount;//Set The Current Destroyed Enmies
				break;

			case Missions.Destroy_6_Turrets:

				destroyEnemyCount = GameController.Static.DestroyedTurretCount;
				DestroyEnemytext.text = string.Empty + destroyEnemyCount;//Set The Current Destroyed Enmies

				break;

			case Missions.Destroy_2_Boss:

				destroyEnemyCount = GameController.Static.DestroyedBossCount;
				DestroyEnemytext.text = string.Empty + destroyEnemyCount;//Set The Current Destroyed Enmies
				break;

			case Missions.Destroy_2_Ships:

				destroyEnemyCount = GameController.Static.DestroyedShipCount;
				DestroyEnemytext.text = string.Empty + destroyEnemyCount;//Set The Current Destroyed Enmies
				break;

			case Missions.Detect_2_Areas:

				destroyEnemyCount = GameController.Static.DetectAreaCount;
				DestroyEnemytext.text = string.Empty + destroyEnemyCount;//Set The Current Destroyed Enmies
				break;

			case Missions.Destroy_6_Tanker:

				destroyEnemyCount = GameController.Static.DestroyedTankerCount;
				DestroyEnemytext.text = string.Empty + destroyEnemyCount;//Set The Current Destroyed Enmies
				break;

			case Missions.Destroy_8_Turrets:

				destroyEnemyCount = GameController.Static.DestroyedTurretCount;
				DestroyEnemytext.text = string.Empty + destroyEnemyCount;//Set The Current Destroyed Enmies

				break;
			case Missions.Destroy_10_Tanker:

				destroyEnemyCount = GameController.Static.DestroyedTankerCount;
				DestroyEnemytext.text = string.Empty + destroyEnemyCount;//Set The Current Destroyed Enmies
				break;

			// Two-goal missions write both counters: the first row shows the first target type and
			// the second row shows the second.
			case Missions.Destroy_3_Tankers_And_Destroy_3_Turrets:

				destroyEnemyCount = GameController.Static.DestroyedTankerCount;//Dont Need This Line
				destroyEnemyCount_1 = GameController.Static.DestroyedTurretCount;


				DestroyEnemytext.text = string.Empty + GameController.Static.DestroyedTankerCount;//Set The Current Destroyed Enmies
				DestroyEnemytext_1.text = string.Empty + GameController.Static.DestroyedTurretCount;//Set The Current Destroyed Enmies
				break;

			case Missions.Destroy_3_Tankers_And_Destroy_4_Ships:

				destroyEnemyCount = GameController.Static.DestroyedTankerCount;//Dont Need This Line
				destroyEnemyCount_1 = GameController.Static.DestroyedShipCount;


				DestroyEnemytext.text = string.Empty + GameController.Static.DestroyedTankerCount;//Set The Current Destroyed Enmies
				DestroyEnemytext_1.text = string.Empty + GameController.Static.DestroyedShipCount;//Set The Current Destroyed Enmies

				break;

			case Missions.Destroy_5_Turrets_And_Destroy_5_Ships:

				destroyEnemyCount = GameController.Static.DestroyedTurretCount;//Dont Need This Line
				destroyEnemyCount_1 = GameController.Static.DestroyedShipCount;


				DestroyEnemytext.text = string.Empty + GameController.Static.DestroyedTurretCount;//Set The Current Destroyed Enmies
				DestroyEnemytext_1.text = string.Empty + GameController.Static.DestroyedShipCount;//Set The Current Destroyed Enmies

				break;

			case Missions.Destroy_5_Ships_And_Destroy_3_Boss:

				destroyEnemyCount = GameController.Static.DestroyedShipCount;//Dont Need This Line
				destroyEnemyCount_1 = GameController.Static.DestroyedBossCount;


				DestroyEnemytext.text = string.Empty + GameController.Static.DestroyedShipCount;//Set The Current Destroyed Enmies
				DestroyEnemytext_1.text = string.Empty + GameController.Static.DestroyedBossCount;//Set The Current Destroyed Enmies

				break;

			case Missions.Destroy_10_Tanker_And_Destroy_4_Boss:

				destroyEnemyCount = GameController.Static.DestroyedTankerCount;//Dont Need This Line
				destroyEnemyCount_1 = GameController.Static.DestroyedBossCount;


				DestroyEnemytext.text = string.Empty + GameController.Static.DestroyedTankerCount;//Set The Current Destroyed Enmies
				DestroyEnemytext_1.text = string.Empty + GameController.Static.DestroyedBossCount;//Set The Current Destroyed Enmies
				break;

			case Missions.Destroy_10_Turrets_And_Destroy_5_Boss:

				destroyEnemyCount = GameController.Static.DestroyedTurretCount;//Dont Need This Line
				destroyEnemyCount_1 = GameController.Static.DestroyedBossCount;


				DestroyEnemytext.text = string.Empty + GameController.Static.DestroyedTurretCount;//Set The Current Destroyed Enmies
				DestroyEnemytext_1.text = string.Empty + GameController.Static.DestroyedBossCount;//Set The Current Destroyed Enmies

				break;
		}
	}




	//To Display Target
	void AddTotalEnemies()
	{
		switch (Controller.PresentMission)
		{
			// Each single-goal case hides the second row; each two-goal case sets both totals and
			// shows it.
			case Missions.Destroy_6_Enemies:

				MissionInfo.text = "Enemies";//Display - Destroy enemys , tanks etc
				// The HUD total is 1 even though the mission is named for 6, and it matches the
				// "kill 1" briefing set in Start.
				TotalEnemyCount = 1;//Display - Destroy total enemys
				TotalEnemiestext.text = "/" + TotalEnemyCount;
				DuelTaskTextInfo.SetActive(false);//To Hide 4-EnemyTargetCounts
				break;

			case Missions.Destroy_6_Towers:

				MissionInfo.text = "Towers";//Display - Destroy enemys , tanks etc
				TotalEnemyCount = 2;//Display - Destroy total enemys
				TotalEnemiestext.text = "/" + TotalEnemyCount;
				DuelTaskTextInfo.SetActive(false);//To Hide 4-EnemyTargetCounts
				break;

			case Missions.Destroy_6_Turrets:

				MissionInfo.text = "Turrets";//Display - Destroy enemys , tanks etc
				TotalEnemyCount = 3;//Display - Destroy total enemys
				TotalEnemiestext.text = "/" + TotalEnemyCount;
				DuelTaskTextInfo.SetActive(false);//To Hide 4-EnemyTargetCounts
				break;

			case Missions.Destroy_2_Boss:

				TotalEnemyCount = 2;//Display - Destroy total enemys
				MissionInfo.text = "Boss";//Display - Destroy enemys , tanks etc
				TotalEnemiestext.text = "/" + TotalEnemyCount;
				DuelTaskTextInfo.SetActive(false);//To Hide 4-EnemyTargetCounts
				break;

			case Missions.Destroy_2_Ships:

				TotalEnemyCount = 2;//Display - Destroy total enemys
				MissionInfo.text = "Ships";//Display - Destroy enemys , tanks etc
				TotalEnemiestext.text = "/" + TotalEnemyCount;
				DuelTaskTextInfo.SetActive(false);//To Hide 4-EnemyTargetCounts
				break;

			case Missions.Detect_2_Areas:

				MissionInfo.text = "Areas";//Display - Destroy enemys , tanks etc
				TotalEnemyCount = 2;//Display - Destroy total enemys
				TotalEnemiestext.text = "/" + TotalEnemyCount;
				DuelTaskTextInfo.SetActive(false);//To Hide 4-EnemyTargetCounts
				break;

			case Missions.Destroy_6_Tanker:

				TotalEnemyCount = 6;
				MissionInfo.text = "Tanker";//Display - Destroy enemys , tanks etc
				TotalEnemiestext.text = "/" + TotalEnemyCount;
				DuelTaskTextInfo.SetActive(false);//To Hide 4-EnemyTargetCounts
				break;

			case Missions.Destroy_8_Turrets:

				MissionInfo.text = "Turrets";//Display - Destroy enemys , tanks etc
				TotalEnemyCount = 8;//Display - Destroy total enemys
				TotalEnemiestext.text = "/" + TotalEnemyCount;
				DuelTaskTextInfo.SetActive(false);//To Hide 4-EnemyTargetCounts
				break;

			case Missions.Destroy_10_Tanker:

				TotalEnemyCount = 10;
				MissionInfo.text = "Tanker";//Display - Destroy enemys , tanks etc
				TotalEnemiestext.text = "/" + TotalEnemyCount;
				DuelTaskTextInfo.SetActive(false);//To Hide 4-EnemyTargetCounts
				break;

			case Missions.Destroy_3_Tankers_And_Destroy_3_Turrets:

				TotalEnemyCount = 3;
				TotalEnemyCount_1 = 3;

				MissionInfo.text = "Tanker";//Display - Destroy enemys , tanks etc
				MissionInfo_1.text = "Turrets";//Display - Destroy enemys , tanks etc


				TotalEnemiestext.text = "/" + TotalEnemyCount;//Display - Destroy total enemys
				TotalEnemiestext_1.text = "/" + TotalEnemyCount_1;//Display - Destroy total enemys
				DuelTaskTextInfo.SetActive(true);//To Display 4-EnemyTargetCounts
				break;

			case Missions.Destroy_3_Tankers_And_Destroy_4_Ships:

				TotalEnemyCount = 3;
				TotalEnemyCount_1 = 4;

				MissionInfo.text = "Tanker";//Display - Destroy enemys , tanks etc
				MissionInfo_1.text = "Ships";//Display - Destroy enemys , tanks etc


				TotalEnemiestext.text = "/" + TotalEnemyCount;//Display - Destroy total enemys
				TotalEnemiestext_1.text = "/" + TotalEnemyCount_1;//Display - Destroy total enemys

				DuelTaskTextInfo.SetActive(true);//To Display 4-EnemyTargetCounts
				break;

			case Missions.Destroy_5_Turrets_And_Destroy_5_Ships:

				TotalEnemyCount = 5;
				TotalEnemyCount_1 = 5;


				MissionInfo.text = "Turrets";//Display - Destroy enemys , tanks etc
				MissionInfo_1.text = "Ships";//Display - Destroy enemys , tanks etc


				TotalEnemiestext.text = "/" + TotalEnemyCount;//Display - Destroy total enemys
				TotalEnemiestext_1.text = "/" + TotalEnemyCount_1;//Display - Destroy total enemys
				DuelTaskTextInfo.SetActive(true);//To Display 4-EnemyTargetCounts

				break;

			case Missions.Destroy_5_Ships_And_Destroy_3_Boss:

				TotalEnemyCount = 5;
				TotalEnemyCount_1 = 3;


				MissionInfo.text = "Ships";//Display - Destroy enemys , tanks etc
				MissionInfo_1.text = "Boss";//Display - Destroy enemys , tanks etc

				TotalEnemiestext.text = "/" + TotalEnemyCount;//Display - Destroy total enemys
				TotalEnemiestext_1.text = "/" + TotalEnemyCount_1;//Display - Destroy total enemys
				DuelTaskTextInfo.SetActive(true);//To Display 4-EnemyTargetCounts
				break;

			case Missions.Destroy_10_Tanker_And_Destroy_4_Boss:

				TotalEnemyCount = 10;
				TotalEnemyCount_1 = 4;

				MissionInfo.text = "Tanks";//Display - Destroy enemys , tanks etc
				MissionInfo_1.text = "Boss";//Display - Destroy enemys , tanks etc

				TotalEnemiestext.text = "/" + TotalEnemyCount;//Display - Destroy total enemys
				TotalEnemiestext_1.text = "/" + TotalEnemyCount_1;//Display - Destroy total enemys
				DuelTaskTextInfo.SetActive(true);//To Display 4-EnemyTargetCounts
				break;

			case Missions.Destroy_10_Turrets_And_Destroy_5_Boss:

				TotalEnemyCount = 10;
				TotalEnemyCount_1 = 5;

				MissionInfo.text = "Turrets";//Display - Destroy enemys , tanks etc
				MissionInfo_1.text = "Boss";//Display - Destroy enemys , tanks etc

				TotalEnemiestext.text = "/" + TotalEnemyCount;//Display - Destroy total enemys
				TotalEnemiestext_1.text = "/" + TotalEnemyCount_1;//Display - Destroy total enemys
				DuelTaskTextInfo.SetActive(true);//To Display 4-EnemyTargetCounts
				break;
		}
	}



	/// <summary>
	/// Runs every frame, even when the HUD is hidden, so the tap to continue after mission complete
	/// still works.
	/// </summary>
	private void LateUpdate()
	{
		//When completed Completed Display Key to Proceed further
		if (TouchToComplete && Input.GetKeyDown(KeyCode.Mouse0))
		{
			AfterPreMissionCompleted();//On Button Down
		}
		// Everything below updates only HUD parts, so it is skipped while the HUD is off.
		if (!HudMenu.activeSelf)
		{//If hud is Not Active Return
			return;
		}

		//To Lerp Actual Player Health
		if (HealthSecondaryFill.fillAmount != GameController.PlayerRemainingHealth)
		{
			//Set Source Fill Health
			HealthMainFill.fillAmount = Mathf.Lerp(HealthMainFill.fillAmount, GameController.PlayerRemainingHealth, 0.8f);//Player Health Main
			// The main bar jumps 80% of the gap each frame and the secondary bar moves 3%, so the
			// secondary bar trails behind and shows recent damage.
			HealthSecondaryFill.fillAmount = Mathf.Lerp(HealthSecondaryFill.fillAmount, GameController.PlayerRemainingHealth, 0.03f);//Player Health Secondary
		}


		//Check if Displayed Score is behind the actual Score
		if (tempScore < IngameScoreCount)
		{

			// This step adds to a counter that is reset to 0 after each frame, so the curve is
			// always read at about deltaTime times 10.
			scoreIncrment += Time.deltaTime * 10f;//increment with deltaTime

			tempScore = Mathf.Lerp(tempScore, IngameScoreCount, CurveIncrement.Evaluate(scoreIncrment));

			if (ScoreText != null)
			{
				ScoreText.text = string.Empty + Mathf.RoundToInt(tempScore);
			}
		}
		// Reset every frame, so the number of frames behind does not build up the counting speed.
		scoreIncrment = 0f;//clear value

		//Check if Displayed Coins are behind the actual Coins
		if (tempcoincount < Coins)
		{
			coinsIncrment += Time.deltaTime * 10f;//increment with deltaTime

			tempcoincount = Mathf.Lerp(tempcoincount, Coins, CurveIncrement.Evaluate(coinsIncrment));

			if (CoinsText != null)
			{
				CoinsText.text = string.Empty + Mathf.RoundToInt(tempcoincount);
			}
		}
		coinsIncrment = 0f;//clear value

		//For Adjusting Target Sight Size
		TargetImage.rectTransform.localScale = Vector3.Lerp(
			//Actual Size
			TargetImage.rectTransform.localScale,
			 //Targeting Size                            //Inital Size depends on Color State
			 Vector3.one * Maintarget, 0.1f);//Lerp between both sizes

		//Bullet fire Ui

		if (bulletfirefillimage.fillAmount == 0)//if fill amount is 0
		{
			bulletsLoaded = false;//Enable Fire Button
		}
		else
		if (bulletfirefillimage.fillAmount == 1)//if fill amount is 1
		{
			bulletsLoaded = true;//Disaable Fire Button
		}
		//Check Is Bullet loaded
		if (!bulletsLoaded)
		{
			//Reload Bullets
			bulletfirefillimage.fillAmount += BulletReloadSpeed;//Amount of Time To reload Again
		}

		//Missile Fire UI


		if (Missilefirefillimage.fillAmount == 0)//if fill amount is 0
		{
			isMissileLoaded = true;//Enable Fire Button
		}
		else
		if (Missilefirefillimage.fillAmount == 1)//if fill amount is 1
		{
			isMissileLoaded = false;//Disaable Fire Button
		}
		//Missile Missile
		if (isMissileLoaded)
		{
			//Reload Missile
			Missilefirefillimage.fillAmount += MissileReloadSpeed;//Amount of Time To reload Again
		}


	}


	/////When Player Is Outside of Allowed Mission Area then Display Custom hud
	void OutOfMissionAreaDisplayActive(System.Object Obj, System.EventArgs args)
	{
		OutOfMissionAreaDisplay.SetActive(true);
	}

	void OutOfMissionAreaDisplayDeActive(System.Object Obj, System.EventArgs args)
	{
		OutOfMissionAreaDisplay.SetActive(false);
	}


	//When Gun's Target Found Any Target then Automatically Switch Targets indicator Color 
	void ChangeCrossHairColor(System.Object Obj, System.EventArgs args)
	{
		// The sender must pass a boxed bool.
		bool isOnSight = (bool)Obj;//If Enemy Is withing Range

		if (isOnSight)
		{
			// Subtracting 0.5 alpha gives a half-transparent crosshair; red and a bigger scale
			// mean a target is in sight.
			TargetImage.color = Color.red - new Color(0, 0, 0, 0.5f);//Set Transparent Color
			Maintarget = targetimageScaleMax;//set Localscale
		}
		else
		{
			TargetImage.color = Color.black - new Color(0, 0, 0, 0.5f);//Set Transparent Color
			Maintarget = targetImageScaleMin;//set Localscale
		}
	}


	//When Game Ended or Mission Complete
	public void GameEnd(System.Object obj, System.EventArgs args)
	{
		// The delay lets the final moment play out before sounds stop and the result screens open.
		Invoke("lateGameEnd", 1);//Invoke After 1 Second
	}


	//Wait Till End GAme 
	void lateGameEnd()
	{
		SybefenEvents.stoploopsounds("BG_MUSIC", null);//stoploopsounds
		SybefenEvents.stoploopsounds("GunLoop", null);//stoploopsounds
		//Save the score and coins on device memory
		SaveScoreAndCoins();//Save

		HudMenu.SetActive(false);//Disable Hud
		// Set to true before the availability check so the handler for CheckIfVideoAvailable can
		// clear it; the value is read 2 seconds later to choose the reward menu or the end menu.
		canShowRewardAd = true;//check if we have video ad to shwo
		if (SybefenEvents.CheckIfVideoAvailable != null)
		{
			SybefenEvents.CheckIfVideoAvailable(null, null);
		}
		StartCoroutine(SybefenHelper.waitThenCallback(2, () =>
		{//Wait for 2 Second And Call this Code
			if (canShowRewardAd)
			{
				watchvedio.SetActive(true);//Enable Auto Bonus Video
			}
			else
			{
				GameEndMenu.SetActive(true);//Enable End Menu
			}
		}));

		blurScript.enabled = true;//Blur Background


	}


	//When Mission is Completed
	public void MissionComplete(System.Object obj, System.EventArgs args)
	{
		SybefenEvents.stoploopsounds("GunLoop", null);//stoploopsounds
		//Display Complted Image
		TouchToComplete = true;
		PreMissionComplete.SetActive(true);
	}


	//When Mission Is Completed
	void AfterPreMissionCompleted()
	{
		TouchToComplete = false;
		PreMissionComplete.SetActive(false);//close
		// Both end paths can run, so the game end menu is closed here before the level finish menu
		// opens.
		GameEndMenu.SetActive(false);//close


		blurScript.enabled = true;//Blur Background

		//Save the score and coins on device memory
		SaveScoreAndCoins();//Save
		HudMenu.SetActive(false);//close Hud

		LevelFinishMenu.SetActive(true);//Enable From Level Finsh Menu
		SybefenEvents.stoploopsounds("GunLoop", null);//stoploopsounds
		SybefenEvents.stoploopsounds("BG_MUSIC", null);//Battle Music Should Stop Now
	}


	//Save the score and coins on device memory
	void SaveScoreAndCoins()
	{
		//Save the score and coins on device memory
		PlayerPrefs.SetInt("CollectedCoins", Coins);
		PlayerPrefs.SetInt("InGameScore", IngameScoreCount);
	}


	//To Set BUllet Fill Amount
	void OnBulletloadTime(System.Object obj, System.EventArgs args)
	{
		// The sender passes a boxed float; this amount is taken from the fill, and LateUpdate
		// refills it.
		BulletFillTime = (float)obj;
		bulletfirefillimage.fillAmount -= BulletFillTime;//Set Fill Time
	}


	//To Set Missile Fill Amount
	void OnMissileloadTime(System.Object obj, System.EventArgs args)
	{
		MissileFillTime = (float)obj;
		Missilefirefillimage.fillAmount -= MissileFillTime;//Set Fill Time
		// This only shows NumberOfMissiles; nothing here lowers it.
		MissileCountText.text = string.Empty + NumberOfMissiles;
	}

	//To Set Missile Counts
	void OnMisssileCount()
	{
		MissileCountText.text = string.Empty + NumberOfMissiles;
	}


	void OnBulletHitCount(System.Object obj, System.EventArgs args)
	{
	}



	//When A Button Is Tapped on Screen
	void OnButtonDown(System.Object obj, System.EventArgs args)
	{
		// The button name is matched by substring, so checks run in order and the first match
		// wins; "retry" and "Retry" are both accepted, while the other names are case-sensitive.
		string ButtonName = obj.ToString();
		//Check For what has been Clicked And Call Events Accordingly
		if (ButtonName.Contains("pause"))
		{
			blurScript.enabled = true;//Blur Background
			SybefenEvents.stoploopsounds("BG_MUSIC", null);//Stop THis BG Music Tempoararily

		}
		else if (ButtonName.Contains("Resume"))
		{
			blurScript.enabled = false;

			SybefenEvents.playloopsounds("BG_MUSIC", null);//start BG Music Again

		}
		else if (ButtonName.Contains("retry") || ButtonName.Contains("Retry"))
		{
			//retry button on Level Finish Menu
			PlayerPrefs.SetString("LoadLevel", SceneManager.GetActiveScene().name);

			GameEndMenu.SetActive(false);//close
			LevelFinishMenu.SetActive(false);//close
			ResumeMenu.SetActive(false);//close
			LoadingMenu.SetActive(true);//Enable Loading  Screen

		}
		else if (ButtonName.Contains("home"))
		{
			//home button on Level Finish Menu
			PlayerPrefs.SetString("LoadLevel", "MainMenu");

			GameEndMenu.SetActive(false);//close
			LevelFinishMenu.SetActive(false);//close
			ResumeMenu.SetActive(false);//close
			LoadingMenu.SetActive(true);//Enable Loading  Screen
		}
		else if (ButtonName.Contains("NextLevel"))
		{
			//nextlevel button on Level Finish Menu
			PlayerPrefs.SetString("LoadLevel", (SceneManager.GetActiveScene().buildIndex + 1).ToString());

			GameEndMenu.SetActive(false);//close
			LevelFinishMenu.SetActive(false);//close
			ResumeMenu.SetActive(false);//close
			LoadingMenu.SetActive(true);//Enable Loading  Screen
		}


	}





}
