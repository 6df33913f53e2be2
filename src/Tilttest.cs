using UnityEngine;

public class Tilttest : MonoBehaviour {

   public float horizontal;
    public float Vertical;
    // Use this for initialization
    void Start () {
	
	}
	public string str1;
    public string str2;
	// Update is called once per frame
	void Update ()
    {
        // Both names must match axes registered with CrossPlatformInputManager; str2 drives
        // horizontal.
        horizontal = UnityStandardAssets.CrossPlatformInput.CrossPlatformInputManager.GetAxis(str2);
        Vertical = UnityStandardAssets.CrossPlatformInput.CrossPlatformInputManager.GetAxis(str1);
      
	}
}
