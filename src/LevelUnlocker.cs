/*
 * Enables a level button only when its PlayerPrefs key is stored as 1. Otherwise it leaves the
 * button and its AceButton components disabled. While an unlocked button is enabled it adds one to
 * FbManager.count.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class LevelUnlocker : MonoBehaviour {

    private Button thisButton;
    private Image thisImage;
    [HideInInspector]
    
    public Sprite PlayButtonImage;

    public string levelName;

    public Image buttonLock;

    public static int count;
    public void OnEnable()
    {
        thisButton = GetComponent<Button>();
        
        // Starts disabled, so a missing or zero key leaves the level locked.
        thisButton.enabled = false;

        if (PlayerPrefs.GetInt(levelName,0)==1)
        {
			// Counted while enabled; OnDisable takes it back, so count stays the number of unlocked levels.
			FbManager.count++;
            thisButton.enabled = true;
            buttonLock.gameObject.SetActive(false);
        }
        else
        {
            AceButton[] thisAceButton = transform.GetComponents<AceButton>();
            for (int i = 0; i < thisAceButton.Length; i++)
            {
                thisAceButton[i].enabled = false;
            }
        }
    }

    /// <summary>
    /// Checks the same key as OnEnable, so each increment is undone exactly once.
    /// </summary>
    void OnDisable()
    {
        if (PlayerPrefs.GetInt(levelName,0)==1)
            FbManager.count--;
    }
}
