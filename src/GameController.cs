/*
 * Runs a level: on enable it resets the destroy counters, sets global layer-collision rules,
 * places the player (spawning the saved choice if none is tagged) and picks the enemy aim point.
 * Start maps the scene name to a mission, and each destroyed-enemy event schedules a check that
 * raises OnMissionComplete once the mission's counters reach their thresholds, then marks it
 * Ended. The game-start event activates the enemy parent object.
 */
using UnityEngine;
using System;
using UnityEngine.SceneManagement;

public class GameController : MonoBehaviour
{
    [HideInInspector]
    public int DestroyedEnemiesCount, DestroyedTankerCount, DetectAreaCount, DestroyedShipCount, DestroyedTurretCount, DestroyedTowerCount, DestroyedBossCount;
    /// <summary>
    /// Static points at the most recently enabled controller.
    /// </summary>
    public static GameController Static;
    public Missions PresentMission;
    public static float PlayerRemainingHealth;
    [HideInInspector]
    public int enemyEnableCount;
    [HideInInspector]
    public GameObject EnemyParents;
    public int numberOfEnemiesShow = 4;
    public GameObject[] players;
    int PlayerIndex;
    [Range(0, 100)]
    public float BrokenObjectsDrag = 0.1f;
    public GameObject playerObj;
    public GameObject PlayerPosition;
    PlayerControl PlayerScript;
    /// <summary>
    /// Shared aim point; falls back to this object's transform, set in Awake, when the player has
    /// no matching child.
    /// </summary>
    public static Transform EnemyTarget;

	void Awake()
	{
		// Awake runs before OnEnable, so the spawn point is ready when the player is placed there.
		PlayerPosition = GameObject.Find("PlayerPosition");
		EnemyTarget=this.transform;

	}
	// Use this for initialization
    void OnEnable()
    {
                 // Subscriptions are added each enable and removed in OnDisable, so they do not
                 // stack.
                 AceEvents.OnGameStart += GameStart;

        EnemyParents = GameObject.Find("Enemies_Parent");
        
        // Counters restart from zero on every enable, so disabling and re-enabling begins the
        // tally afresh.
        DestroyedEnemiesCount = 0;
        DestroyedTankerCount = 0;
        DestroyedShipCount = 0;
        DestroyedTurretCount = 0;
        DestroyedTowerCount = 0;
        DestroyedBossCount = 0;
        DetectAreaCount = 0;
        AceEvents.OnEnemyDestroyed += OnEnemyDestroyed;
        
        // These layer pairs are set for the whole physics scene and stay in effect after this
        // object goes away.
        Physics.IgnoreLayerCollision( 8,13 );
        Physics.IgnoreLayerCollision( 8,8 );
        Physics.IgnoreLayerCollision(9, 11);
        Physics.IgnoreLayerCollision(9, 9);
        Physics.IgnoreLayerCollision(13,14);
        Physics.IgnoreLayerCollision( 11,0);
        // Occlusion culling is turned off on the main camera each time this runs.
        Camera.main.useOcclusionCulling = false;
        Static = this;
        // The saved player choice defaults to index 0 and must be a valid index into players when
        // no tagged player exists.
        PlayerIndex = PlayerPrefs.GetInt("PlayerIndex", 0);
        playerObj =GameObject.FindGameObjectWithTag("Player");
        if (playerObj == null)
            playerObj = Instantiate(players[PlayerIndex]);

       // An existing tagged player is also moved onto the spawn point.
       playerObj.transform.position = PlayerPosition.transform.position;
		playerObj.transform.rotation = PlayerPosition.transform.rotation;
        // PlayerScript is later read by the detect-area mission check.
        PlayerScript = playerObj.GetComponent<PlayerControl>();
        // GetComponentsInChildren includes the player root, so a matching root name also counts.
        Transform[] children = playerObj.GetComponentsInChildren<Transform>();
        foreach (Transform childLocator in children)
        {

            // If several children match, the last one in hierarchy order wins.
            if (childLocator.name.Contains("EnemyShootTarget"))
            {
                EnemyTarget = childLocator;
            }
        }

    }
    /// <summary>
    /// Unsubscribing on disable keeps a disabled or destroyed controller from receiving events.
    /// </summary>
    void OnDisable()
    {
        AceEvents.OnGameStart -= GameStart;
        AceEvents.OnEnemyDestroyed -= OnEnemyDestroyed;
    }
    void Start ()
    {
        

         string sceneName = SceneManager.GetActiveScene().name;
        // Scenes outside Level01 to Level15 keep whatever mission was set in the Inspector.
        switch (sceneName)
        {
            // Each listed scene gets a fixed mission; names must match exactly, case included.
            case "Level01":
                PresentMission = Missions.Destroy_6_Enemies;
                break;
            case "Level02":
                PresentMission = Missions.Destroy_6_Towers;
                break;
            case "Level03":
                PresentMission = Missions.Destroy_6_Turrets;
                break;
            case "Level04":
                PresentMission = Missions.Destroy_2_Boss;
                break;
            case "Level05":
                PresentMission = Missions.Destroy_2_Ships;
                break;
            case "Level06":
                PresentMission = Missions.Detect_2_Areas;
                break;
            case "Level07":
                PresentMission = Missions.Destroy_6_Tanker;
                break;
            case "Level08":
                PresentMission = Missions.Destroy_8_Turrets;
                break;
            case "Level09":
                PresentMission = Missions.Destroy_10_Tanker;
                break;
            case "Level10":
                PresentMission = Missions.Destroy_3_Tankers_And_Destroy_3_Turrets;
                break;
            case "Level11":
                PresentMission = Missions.Destroy_3_Tankers_And_Destroy_4_Ships;
                break;
            case "Level12":
                PresentMission = Missions.Destroy_5_Turrets_And_Destroy_5_Ships;
                break;
            case "Level13":
                PresentMission = Missions.Destroy_5_Ships_And_Destroy_3_Boss;
                break;
            case "Level14":
                PresentMission = Missions.Destroy_10_Tanker_And_Destroy_4_Boss;
                break;
            case "Level15":
                PresentMission = Missions.Destroy_10_Turrets_And_Destroy_5_Boss;
                break;

        }

    }

    void OnEnemyDestroyed(object obj, EventArgs args)
    {
        // The check runs 0.5 s later, so counter changes made in that time, including by other
        // handlers of the same event, are counted; several quick kills queue several checks.
        Invoke("MissionCalculation", 0.5f);

    }

    void MissionCalculation()
    {
        // Each case fires OnMissionComplete once and switches to Ended, which no case handles, so
        // later checks do nothing.
        switch (PresentMission)
        {
            case Missions.Destroy_6_Enemies:
                // Completes on the first destroyed enemy counted, since any count above 0 passes.
                if (DestroyedEnemiesCount > 0)
                {
                    if (AceEvents.OnMissionComplete != null)
                        AceEvents.OnMissionComplete.Invoke(null, null);
                    PresentMission = Missions.Ended;
                }
                break;
            case Missions.Destroy_6_Towers:


                // Threshold here is one tower.
                if (DestroyedTowerCount >= 1)
                {
                    if (AceEvents.OnMissionComplete != null)
                        AceEvents.OnMissionComplete.Invoke(null, null);
                    PresentMission = Missions.Ended;
                }
                break;
            case Missions.Destroy_6_Turrets:


                // Two turrets complete this mission.
                if (DestroyedTurretCount >= 2)
                {
                    if (AceEvents.OnMissionComplete != null)
                        AceEvents.OnMissionComplete.Invoke(null, null);
                    PresentMission = Missions.Ended;
                }
                break;
            case Missions.Destroy_2_Boss:

                // Bosses, ships and tankers are compared with >= against their counters; only the
                // first mission uses > 0.
                if (DestroyedBossCount >= 2)
                {
                    if (AceEvents.OnMissionComplete != null)
                        AceEvents.OnMissionComplete.Invoke(null, null);
                    PresentMission = Missions.Ended;
                }
                break;
            case Missions.Destroy_2_Ships:


                if (DestroyedShipCount >= 2)
                {
                    if (AceEvents.OnMissionComplete != null)
                        AceEvents.OnMissionComplete.Invoke(null, null);
                    PresentMission = Missions.Ended;
                }
                break;
            case Missions.Destroy_6_Tanker:


                // Six tankers complete this one; Destroy_10_Tanker below needs ten.
                if (DestroyedTankerCount >= 6)
                {
                    if (AceEvents.OnMissionComplete != null)
                        AceEvents.OnMissionComplete.Invoke(null, null);
                    PresentMission = Missions.Ended;
                }
                break;
            case Missions.Detect_2_Areas:


                // Compares the player's DetectAreaStayedTime with 10 instead of a counter.
                if (PlayerScript.DetectAreaStayedTime >= 10)
                {
                    if (AceEvents.OnMissionComplete != null)
                        AceEvents.OnMissionComplete.Invoke(null, null);
                    PresentMission = Missions.Ended;
                }
                break;
            case Missions.Destroy_8_Turrets:


                if (DestroyedTurretCount >= 8)
                {
                    if (AceEvents.OnMissionComplete != null)
                        AceEvents.OnMissionComplete.Invoke(null, null);
                    PresentMission = Missions.Ended;
                }
                break;
            case Missions.Destroy_10_Tanker:


                if (DestroyedTankerCount >= 10)
                {
                    if (AceEvents.OnMissionComplete != null)
                        AceEvents.OnMissionComplete.Invoke(null, null);
                    PresentMission = Missions.Ended;
                }
                break;
            case Missions.Destroy_3_Tankers_And_Destroy_3_Turrets:

                // Combined missions need both counters at their thresholds, e.g. 3 turrets and 2
                // tankers is not yet enough.
                if (DestroyedTurretCount >= 3 && DestroyedTankerCount >= 3)
                {
                    if (AceEvents.OnMissionComplete != null)
                        AceEvents.OnMissionComplete.Invoke(null, null);
                    PresentMission = Missions.Ended;
                }
                break;
            case Missions.Destroy_3_Tankers_And_Destroy_4_Ships:

                // Four ships and three tankers are required together.
                if (DestroyedShipCount >= 4 && DestroyedTankerCount >= 3)
                {
                    if (AceEvents.OnMissionComplete != null)
                        AceEvents.OnMissionComplete.Invoke(null, null);
                    PresentMission = Missions.Ended;
                }
                break;
            case Missions.Destroy_5_Turrets_And_Destroy_5_Ships:

                if (DestroyedShipCount >= 5 && DestroyedTurretCount >= 5)
                {
                    if (AceEvents.OnMissionComplete != null)
                        AceEvents.OnMissionComplete.Invoke(null, null);
                    PresentMission = Missions.Ended;
                }
                break;
            case Missions.Destroy_5_Ships_And_Destroy_3_Boss:

                if (DestroyedShipCount >= 5 && DestroyedBossCount >= 3)
                {
                    if (AceEvents.OnMissionComplete != null)
                        AceEvents.OnMissionComplete.Invoke(null, null);
                    PresentMission = Missions.Ended;
                }
                break;
            case Missions.Destroy_10_Tanker_And_Destroy_4_Boss:

                // Both counters are checked at once, so the order of destruction does not matter.
                if (DestroyedTankerCount >= 10 && DestroyedBossCount >= 4)
                {
                    if (AceEvents.OnMissionComplete != null)
                        AceEvents.OnMissionComplete.Invoke(null, null);
                    PresentMission = Missions.Ended;
                }
                break;
            case Missions.Destroy_10_Turrets_And_Destroy_5_Boss:

                if (DestroyedTurretCount >= 10 && DestroyedBossCount >= 5)
                {
                    if (AceEvents.OnMissionComplete != null)
                        AceEvents.OnMissionComplete.Invoke(null, null);
                    PresentMission = Missions.Ended;
                }
                break;
        }
    }
    /// <summary>
    /// Enemies stay inactive until the game-start event; EnemyParents must have been found in
    /// OnEnable.
    /// </summary>
    void GameStart(object obj, EventArgs args)
    {
        EnemyParents.SetActive(true);
    }
}
