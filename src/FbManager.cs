/*
 * Starts the Facebook SDK, pauses the game while the SDK hides Unity, and counts visits to the
 * level-selection screen, scheduling a store popup on every second visit. A share that comes back
 * with no cancel, error or post id hides the Facebook image, stores the "fbImage" flag and unlocks
 * one more level through checkLocks. The static instance lets other scripts reach the latest
 * awakened component.
 */
using System;
using Facebook.Unity;

using UnityEngine;

public class FbManager : MonoBehaviour {
	public GameObject faceBookImage;
	public static int count = 0;
	public string[] levelNames;
	
	public GameObject StorePopUp;
	public static FbManager instance;


    void Awake()
	{
		// Each Awake overwrites instance, so it points at the most recently awakened component.
		instance = this;

        // Initialize FB SDK first
        if(!FB.IsInitialized)
			FB.Init(InitCallback, OnHideUnity);
		else
        {
			FB.ActivateApp();
		}

        // ShareCallback writes this nonzero flag, so the share button stays hidden on later loads.
        if (PlayerPrefs.GetInt ("fbImage") != 0) {
			faceBookImage.SetActive (false);
		}

		
	}

	void InitCallback ()
	{
		if(FB.IsInitialized)
			FB.ActivateApp();
		else
			Debug.Log("Failed to Initialize the Facebook SDK");
    }

	void OnHideUnity (bool isGameShown)
	{
		// A timeScale of 0 stops time-scaled updates while the SDK's interface covers the game,
		// and 1 restores them.
		if (!isGameShown)
		{
			// Pause the game - we will need to hide
			Time.timeScale = 0;
		}
		else
		{
			// Resume the game - we're getting focus again
			Time.timeScale = 1;
		}
	}

	void OnEnable()
    {
		if (!PlayerPrefs.HasKey(GlobalVariables.PageCount_LevelSelection))
		{
			PlayerPrefs.SetInt(GlobalVariables.PageCount_LevelSelection, 1);
		}
		else
		{
			PlayerPrefs.SetInt(GlobalVariables.PageCount_LevelSelection, PlayerPrefs.GetInt(GlobalVariables.PageCount_LevelSelection)+1);

		}

		// The first enable stores 1 and shows nothing. The second stores 2, which is even, so
		// ShowStore is scheduled two seconds later.
		if (PlayerPrefs.GetInt(GlobalVariables.PageCount_LevelSelection) % 2 == 0)
		{
			// The popup is skipped only when both no-ads is done and at least 10 levels are
			// unlocked.
			if (PlayerPrefs.GetInt(GlobalVariables.NoAdsDone) == 1 && PlayerPrefs.GetInt(GlobalVariables.sTotalUnlockedLevels) >= 10 /*No of levels*/)
				Debug.Log("All purchase done>> no need to pop up");
			else
				Invoke("ShowStore", 2);
		}
    }
	void ShowStore()
    {
        // A null rateme_id also shows the popup, and any value other than "1" suppresses it.
        if (ReadXML.rateme_id != null)
        {
            if (ReadXML.rateme_id == "1")
            {
                StorePopUp.SetActive(true);
                Debug.Log("CHK>>>> IF 1");
            }
        }
        else
        {
            Debug.Log("CHK>>>> ELSE");
            StorePopUp.SetActive(true);
        }
    }

	public void FBShare()
    {
        // This flag is stored before the dialog opens, so it is set even if the share is then
        // cancelled.
        PlayerPrefs.SetInt("ShareDone", 1);
        FB.ShareLink(
			new Uri("https://play.google.com/store/apps/details?id=com.example.flightgame"),
			"Helicopter Simulator",
			"Helicopter Simulator offered by Example Studio",
            new Uri("https://play.google.com/store/apps/details?id=com.example.flightgame"),
			callback: ShareCallback
			);
	}
	 void ShareCallback (IShareResult result)
	{
        // A result with a PostId only logs it. The reward branch runs only for a result with no
        // cancel, no error and no PostId.
        if (result.Cancelled || !string.IsNullOrEmpty(result.Error))
        {
            Debug.Log("ShareLink Error: " + result.Error);
            return;
        }
        else if (!string.IsNullOrEmpty(result.PostId))
        {
            Debug.Log(result.PostId);
            return;
        }
        else
        {
            PlayerPrefs.SetInt("fbImage", 1);
            faceBookImage.SetActive(false);
            checkLocks();
            Debug.Log("ShareLink success!");
        }
    }

	public void checkLocks()
	{
		// count is the number of unlocked levels, so levelNames[count] is the first locked one: its
		// key is set and its button refreshed, which counts it. levelNames needs count + 1 entries.
		PlayerPrefs.SetInt (levelNames [count],1);
		GameObject.Find (levelNames [count]).GetComponent<LevelUnlocker> ().OnEnable ();
	}
	void Update()
	{
    }
}
