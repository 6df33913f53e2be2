/*
 * Fills in the mission-failed screen with how far the player got on the current mission, then
 * shows an ad. Start finds the GameController. AddEnemyCount writes the achieved counts and
 * AddTotalEnemies writes the targets, labels and which panel is visible. Both switch on the same
 * PresentMission value, so the two halves of each "x / y" readout match. Single-objective missions
 * use one count and the single-task panel, while two-objective missions also fill the "_1" fields
 * and use the dual panel. ShowAds plays a Unity ad, or a fallback interstitial, at most once per
 * Adtimer seconds.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Advertisements;

public class MissionFail : MonoBehaviour {


	/// <summary>
	/// Only the mission is read from this found instance; every counter below is read from
	/// GameController.Static instead.
	/// </summary>
	private GameController Controller; //get the gamecontroller class

    /// <summary>
    /// Achieved count for the first objective. The "_1" fields hold the second objective and are
    /// set only by two-objective missions.
    /// </summary>
    public int destroyEnemyCount;
    public int destroyEnemyCount_1;
	/// <summary>
	/// Target counts, hard-coded per mission in AddTotalEnemies rather than read from the
	/// controller.
	/// </summary>
	public int TotalEnemyCount;
    public int TotalEnemyCount_1;

	/// <summary>
	/// The plain texts are written by every listed mission, and the "_1" texts only by
	/// two-objective missions.
	/// </summary>
	public Text DestroyEnemytext;
    public Text DestroyEnemytext_1;
	public Text TotalEnemiestext;
    public Text TotalEnemiestext_1;
	public Text MissionInfo;
    public Text MissionInfo_1;

    /// <summary>
    /// AddTotalEnemies turns exactly one of these panels on for each listed mission; an unlisted
    /// mission leaves both as they were set in the scene.
    /// </summary>
    public GameObject DuelTaskTextInfo;
    public GameObject SingleTaskTextInfo;

    /// <summary>
    /// Texts inside the single-task panel, written only by single-objective missions.
    /// </summary>
    public Text DestroyedSingleInfoTextShow;
    public Text TotalSingleInfoTextShow;
    public Text singleTaskMissionInfo;

    /// <summary>
    /// Minimum number of seconds between two ads.
    /// </summary>
    private float Adtimer = 60;
    /// <summary>
    /// Static, so the cooldown carries over to every new instance of this screen. Starting at minus
    /// Adtimer makes the first check pass as soon as Time.time is above 0.
    /// </summary>
    public static float currentTime = -60f;

	// Use this for initialization
	void Start () {
        // Must run before the two fill methods, which switch on Controller.PresentMission. With no
        // GameController in the scene, Controller stays null and they throw.
        Controller = FindObjectOfType(typeof(GameController)) as GameController;
        AddEnemyCount();
		AddTotalEnemies();
        ShowAds();
	}


     public void ShowAds()
    {

        // Worked example: an ad shown at Time.time 100 sets currentTime to 100. A failure at 150
        // shows nothing, while one at 161 passes because 161 > 100 + 60.
        if (Time.time > currentTime + Adtimer)
        {
            // Unity Ads is tried first; if it has nothing ready, the fallback is scheduled instead
            // of skipped.
            if (Advertisement.IsReady())
            {

                Advertisement.Show();

            }

            else

            {
                // Invoke looks the method up by its name string after a 2 second delay, so
                // renaming showInterstitial breaks this call.
                Invoke("showInterstitial", 2);



            }



            // Reset on both branches, so a fallback interstitial also starts the cooldown.
            currentTime = Time.time;

        }

       
    }

    /// <summary>
    /// Shows the current interstitial, then requests the next one so a later failure has one to
    /// show.
    /// </summary>
    void showInterstitial()
    {
        GoogleMobileAdsDemoScript.instance.ShowInterstitial();
        GoogleMobileAdsDemoScript.instance.RequestInterstitial();
    }
	
	/// <summary>
	/// Writes the achieved counts for the current mission into the count fields and their texts. A
	/// mission with no case here leaves them untouched.
	/// </summary>
	void AddEnemyCount() {

		switch (Controller.PresentMission) {

        case Missions.Destroy_6_Enemies:
            // The combined count is derived here and stored back on the controller. Tankers,
            // turrets, towers and ships are added, but bosses and detected areas are not. Example:
            // 2 tankers, 1 turret, 0 towers and 3 ships give 6.
            GameController.Static.DestroyedEnemiesCount = GameController.Static.DestroyedTankerCount + GameController.Static.DestroyedTurretCount + GameController.Static.DestroyedTowerCount + GameController.Static.DestroyedShipCount;

            	destroyEnemyCount = GameController.Static.DestroyedEnemiesCount;
			    // Single-objective cases write the same value to both the dual-panel text and the
			    // single-panel text, because either panel may be the one shown.
			    DestroyEnemytext.text = "" + destroyEnemyCount;
                DestroyedSingleInfoTextShow.text = ""+ destroyEnemyCount;
                break;
            case Missions.Destroy_6_Towers :

			destroyEnemyCount = GameController.Static.DestroyedTowerCount ;
			DestroyEnemytext.text = "" + destroyEnemyCount;
            DestroyedSingleInfoTextShow.text = "" + destroyEnemyCount;
            break;		
		case Missions.Destroy_6_Turrets :
			destroyEnemyCount = GameController.Static.DestroyedTurretCount;
			DestroyEnemytext.text = "" + destroyEnemyCount;
            DestroyedSingleInfoTextShow.text = "" + destroyEnemyCount;
                break;		
		case Missions.Destroy_2_Boss :
			 destroyEnemyCount = GameController.Static.DestroyedBossCount;
			DestroyEnemytext.text = "" + destroyEnemyCount;
            DestroyedSingleInfoTextShow.text = "" + destroyEnemyCount;
            break;		
		case Missions.Destroy_2_Ships :
			 destroyEnemyCount = GameController.Static.DestroyedShipCount;
			DestroyEnemytext.text = "" + destroyEnemyCount;
            DestroyedSingleInfoTextShow.text = "" + destroyEnemyCount;
                break;		
			// Counts detected areas rather than destroyed units, while reusing the same fields and
			// texts.
			case Missions.Detect_2_Areas :
			 destroyEnemyCount = GameController.Static.DetectAreaCount;
			DestroyEnemytext.text = "" + destroyEnemyCount;
            DestroyedSingleInfoTextShow.text = "" + destroyEnemyCount;
            break;		
			case Missions.Destroy_6_Tanker :
			 destroyEnemyCount = GameController.Static.DestroyedTankerCount;
			DestroyEnemytext.text = "" + destroyEnemyCount;
            DestroyedSingleInfoTextShow.text = "" + destroyEnemyCount;
                break;		
			case Missions.Destroy_8_Turrets :
			destroyEnemyCount = GameController.Static.DestroyedTurretCount;
			DestroyEnemytext.text = "" + destroyEnemyCount;
            DestroyedSingleInfoTextShow.text = "" + destroyEnemyCount;
            break;			
			case Missions.Destroy_10_Tanker :
			destroyEnemyCount = GameController.Static.DestroyedTankerCount;
			DestroyEnemytext.text = "" + destroyEnemyCount;
            DestroyedSingleInfoTextShow.text = "" + destroyEnemyCount;
                break;			

       

        // Two-objective cases fill both the first and second fields and leave the single-panel
        // text as it was.
        case Missions.Destroy_3_Tankers_And_Destroy_3_Turrets:
            destroyEnemyCount = GameController.Static.DestroyedTankerCount;
           destroyEnemyCount_1 = GameController.Static.DestroyedTurretCount;
            DestroyEnemytext.text = "" + GameController.Static.DestroyedTankerCount;
            DestroyEnemytext_1.text = "" + GameController.Static.DestroyedTurretCount;
            break;
        case Missions.Destroy_3_Tankers_And_Destroy_4_Ships:
            destroyEnemyCount = GameController.Static.DestroyedTankerCount;
            destroyEnemyCount_1 = GameController.Static.DestroyedShipCount;
            DestroyEnemytext.text = "" + GameController.Static.DestroyedTankerCount;
            DestroyEnemytext_1.text = "" + GameController.Static.DestroyedShipCount;
                break;
        case Missions.Destroy_5_Turrets_And_Destroy_5_Ships:
            destroyEnemyCount = GameController.Static.DestroyedTurretCount;
            destroyEnemyCount_1 = GameController.Static.DestroyedShipCount;
            DestroyEnemytext.text = "" + GameController.Static.DestroyedTurretCount;
            DestroyEnemytext_1.text = "" + GameController.Static.DestroyedShipCount;
                break;
        case Missions.Destroy_5_Ships_And_Destroy_3_Boss:
            destroyEnemyCount = GameController.Static.DestroyedShipCount;
            destroyEnemyCount_1 = GameController.Static.DestroyedBossCount;
            DestroyEnemytext.text = "" + GameController.Static.DestroyedShipCount;
            DestroyEnemytext_1.text = "" + GameController.Static.DestroyedBossCount;
                break;
        case Missions.Destroy_10_Tanker_And_Destroy_4_Boss:
            destroyEnemyCount = GameController.Static.DestroyedTankerCount;
            destroyEnemyCount_1 = GameController.Static.DestroyedBossCount;
            DestroyEnemytext.text = "" + GameController.Static.DestroyedTankerCount;
            DestroyEnemytext_1.text = "" + GameController.Static.DestroyedBossCount;
                break;
        case Missions.Destroy_10_Turrets_And_Destroy_5_Boss:
            destroyEnemyCount = GameController.Static.DestroyedTurretCount;
            destroyEnemyCount_1 = GameController.Static.DestroyedBossCount;
            DestroyEnemytext.text = "" + GameController.Static.DestroyedTurretCount;
            DestroyEnemytext_1.text = "" + GameController.Static.DestroyedBossCount;
                break;
        }
	}

	/// <summary>
	/// Writes the target counts, objective labels and panel visibility for the current mission. Its
	/// cases match those of AddEnemyCount one for one.
	/// </summary>
	void AddTotalEnemies() {
		switch (Controller.PresentMission) {
        case Missions.Destroy_6_Enemies:
            MissionInfo.text = "Destroyed Enemies";
            TotalEnemyCount = 1;
            // Produces text such as " / 6", meant to sit after the achieved count so the screen
            // reads "4 / 6".
            TotalEnemiestext.text = "" + " / " + TotalEnemyCount;
            TotalSingleInfoTextShow.text = "" + " / " + TotalEnemyCount;
            singleTaskMissionInfo.text = "Destroyed Enemies";
            // Single-objective cases hide the dual panel and show the single one; the
            // two-objective cases below do the reverse.
            DuelTaskTextInfo.SetActive(false);
            SingleTaskTextInfo.SetActive(true);
                break;
        case Missions.Destroy_6_Towers :
			MissionInfo.text = "Destroyed Towers";
			TotalEnemyCount = 2;
			TotalEnemiestext.text = "" + " / " + TotalEnemyCount;
            TotalSingleInfoTextShow.text = "" + " / " + TotalEnemyCount;
            singleTaskMissionInfo.text = "Destroyed Towers";
            DuelTaskTextInfo.SetActive(false);
            SingleTaskTextInfo.SetActive(true);
                break;
        case Missions.Destroy_6_Turrets :
			MissionInfo.text = "Destroyed Turrets";
			TotalEnemyCount = 3;
			TotalEnemiestext.text = "" + " / " + TotalEnemyCount;
            TotalSingleInfoTextShow.text = "" + " / " + TotalEnemyCount;
            singleTaskMissionInfo.text = "Destroyed Turrets";
            DuelTaskTextInfo.SetActive(false);
            SingleTaskTextInfo.SetActive(true);
                break;
        case Missions.Destroy_2_Boss :
			TotalEnemyCount = 2;
			MissionInfo.text = "Destroyed Boss";
			TotalEnemiestext.text = "" + " / " + TotalEnemyCount;
            TotalSingleInfoTextShow.text = "" + " / " + TotalEnemyCount;
            singleTaskMissionInfo.text = "Destroyed Boss";
            DuelTaskTextInfo.SetActive(false);
            SingleTaskTextInfo.SetActive(true);
                break;
        case Missions.Destroy_2_Ships :
			TotalEnemyCount = 2;
			MissionInfo.text = "Destroyed Ships";
			TotalEnemiestext.text = "" + " / " + TotalEnemyCount;
            TotalSingleInfoTextShow.text = "" + " / " + TotalEnemyCount;
            singleTaskMissionInfo.text = "Destroyed Ships";
            DuelTaskTextInfo.SetActive(false);
            SingleTaskTextInfo.SetActive(true);
                break;
        case Missions.Detect_2_Areas :
			MissionInfo.text = "Detected Areas";
			TotalEnemyCount = 2;
			TotalEnemiestext.text = "" + " / " + TotalEnemyCount;
            TotalSingleInfoTextShow.text = "" + " / " + TotalEnemyCount;
            singleTaskMissionInfo.text = "Detected Areas";
            DuelTaskTextInfo.SetActive(false);
            SingleTaskTextInfo.SetActive(true);
                break;
        case Missions.Destroy_6_Tanker :
			TotalEnemyCount = 6;
			MissionInfo.text = "Destroyed Tanker";
			TotalEnemiestext.text = "" + " / " + TotalEnemyCount;
            TotalSingleInfoTextShow.text = "" + " / " + TotalEnemyCount;
            singleTaskMissionInfo.text = "Destroyed Tanker";
            DuelTaskTextInfo.SetActive(false);
            SingleTaskTextInfo.SetActive(true);
                break;
        case Missions.Destroy_8_Turrets :
			MissionInfo.text = "Destroyed Turrets";
			TotalEnemyCount = 8;
			TotalEnemiestext.text = "" + " / " + TotalEnemyCount;
            TotalSingleInfoTextShow.text = "" + " / " + TotalEnemyCount;
            singleTaskMissionInfo.text = "Destroyed Turrets";
            DuelTaskTextInfo.SetActive(false);
            SingleTaskTextInfo.SetActive(true);
                break;
        case Missions.Destroy_10_Tanker :
			TotalEnemyCount = 10;
			MissionInfo.text = "Destroyed Tanker";
			TotalEnemiestext.text = "" + " / " + TotalEnemyCount;
            TotalSingleInfoTextShow.text = "" + " / " + TotalEnemyCount;
            singleTaskMissionInfo.text = "Destroyed Tanker";
            DuelTaskTextInfo.SetActive(false);
            SingleTaskTextInfo.SetActive(true);
                break;


        // Each two-objective case sets both targets and both labels. The first pair goes with
        // destroyEnemyCount and the second with destroyEnemyCount_1 from AddEnemyCount.
        case Missions.Destroy_3_Tankers_And_Destroy_3_Turrets:
            TotalEnemyCount = 3;
            TotalEnemyCount_1 = 3;
            MissionInfo.text = "Destroyed Tanks";
            MissionInfo_1.text = "Destroyed Turrets";
            TotalEnemiestext.text = "" + " / " + TotalEnemyCount;
            TotalEnemiestext_1.text = "" + " / " + TotalEnemyCount_1;
            DuelTaskTextInfo.SetActive(true);
            SingleTaskTextInfo.SetActive(false);
                break;
        case Missions.Destroy_3_Tankers_And_Destroy_4_Ships:
            TotalEnemyCount = 3;
            TotalEnemyCount_1 = 4;
            MissionInfo.text = "Destroyed Tanks";
            MissionInfo_1.text = "Destroyed Ships";
            TotalEnemiestext.text = "" + " / " + TotalEnemyCount;
            TotalEnemiestext_1.text = "" + " / " + TotalEnemyCount_1;
            DuelTaskTextInfo.SetActive(true);
            SingleTaskTextInfo.SetActive(false);
                break;
        case Missions.Destroy_5_Turrets_And_Destroy_5_Ships:
            TotalEnemyCount = 5;
            TotalEnemyCount_1 = 5;
            MissionInfo.text = "Destroyed Turrets";
            MissionInfo_1.text = "Destroyed Ships";
            TotalEnemiestext.text = "" + " / " + TotalEnemyCount;
            TotalEnemiestext_1.text = "" + " / " + TotalEnemyCount_1;
            DuelTaskTextInfo.SetActive(true);
            SingleTaskTextInfo.SetActive(false);
                break;
        case Missions.Destroy_5_Ships_And_Destroy_3_Boss:
            TotalEnemyCount = 5;
            TotalEnemyCount_1 = 3;
            MissionInfo.text = "Destroyed Ships";
            MissionInfo_1.text = "Destroyed Boss";
            TotalEnemiestext.text = "" + " / " + TotalEnemyCount;
            TotalEnemiestext_1.text = "" + " / " + TotalEnemyCount_1;
            DuelTaskTextInfo.SetActive(true);
            SingleTaskTextInfo.SetActive(false);
                break;
        case Missions.Destroy_10_Tanker_And_Destroy_4_Boss:
            TotalEnemyCount = 10;
            TotalEnemyCount_1 = 4;
            MissionInfo.text = "Destroyed Tanks";
            MissionInfo_1.text = "Destroyed Boss";
            TotalEnemiestext.text = "" + " / " + TotalEnemyCount;
            TotalEnemiestext_1.text = "" + " / " + TotalEnemyCount_1;
            DuelTaskTextInfo.SetActive(true);
            SingleTaskTextInfo.SetActive(false);
                break;
        case Missions.Destroy_10_Turrets_And_Destroy_5_Boss:
            TotalEnemyCount = 10;
            TotalEnemyCount_1 = 5;
            MissionInfo.text = "Destroyed Turrets";
            MissionInfo_1.text = "Destroyed Boss";
            TotalEnemiestext.text = "" + " / " + TotalEnemyCount;
            TotalEnemiestext_1.text = "" + " / " + TotalEnemyCount_1;
            DuelTaskTextInfo.SetActive(true);
            SingleTaskTextInfo.SetActive(false);
                break;
        }
	}
}
