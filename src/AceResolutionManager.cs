/*
 * Applies display, frame-rate and quality settings once: every enable bumps a static counter
 * shared by all instances, and Start acts only while it equals 1.
 */
using UnityEngine;

public class AceResolutionManager : MonoBehaviour {
    public static int count = 0;
	
	void OnEnable()
    {
       count+=1;
        Debug.Log(SystemInfo.systemMemorySize);
	}
    void Start()
    {
        if (count != 1)
            return;
        Application.targetFrameRate = 40;
        Debug.Log("Dected screen width is :" + Screen.width);
        // Wider screens get 1280x800; otherwise both sides shrink by 1.55, e.g. 1280x720 becomes
        // 825x464 after truncation.
        if (Screen.width > 1300)
        {
            SetResolution(1280, 800);
        }
        else { SetResolution((int)(Screen.width / 1.55f), (int)(Screen.height / 1.55f)); }
        if (SystemInfo.systemMemorySize > 2200)
        {
            QualitySettings.SetQualityLevel(2);
        }
        else
            QualitySettings.SetQualityLevel(0);
    }
    void SetResolution(int width,int height)
    {
        Debug.Log("supported res lenght :" + Screen.resolutions.Length);
        Screen.SetResolution(width, height, true);
    }
	
}
