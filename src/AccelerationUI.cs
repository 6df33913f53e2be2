/*
 * Drives the pre-game mode screen: the 30 and 70 buttons swap highlight images and set mode, and
 * Space or a left click starts. Enabling this object turns on a BlurOptimized effect on a scene
 * camera. Starting slides the panel off, fades the background, and after one second raises
 * OnGameStart with mode and shows the mission UI.
 */
using UnityEngine;
using UnityEngine.UI;
using IxsaRia;
using UnityStandardAssets.ImageEffects;
public class AccelerationUI : MonoBehaviour {

    public Image[] button30;
    public Image[] button70;

    public GameObject hud;


     [Range(0.1f,4)]
    public float HudTime = 1;


    public GameObject missionUi;


    public GameObject Accelui;
    public GameObject blackbg;
    public AceTweener slideTweener;

    BlurOptimized blurScript;

    /// <summary>
    /// Fades the background images toward alpha 0.6 over one second, ignoring Time.timeScale.
    /// </summary>
    void Awake()
    {foreach(var image in blackbg.GetComponentsInChildren<Image>())
       {
           image.CrossFadeAlpha(0,0.01f,true);
       } 
       foreach(var image in blackbg.GetComponentsInChildren<Image>())
       {
           image.CrossFadeAlpha(0.6f,1,true);
       } 
    }
    void OnEnable()
    {
        
        // The camera that FindObjectOfType returns must carry BlurOptimized, or the next line
        // throws.
        blurScript = Object.FindObjectOfType<Camera>().GetComponent<BlurOptimized>();
        blurScript.enabled = true;
    }
    void OnDisable()
    {
        // Guards a disable that comes before OnEnable has assigned the blur.
        if(blurScript!=null)
        blurScript.enabled = false;
    }

	public int mode = 30;
    // Update is called once per frame

    private bool doOnce;
	void Update () 
    {
        if(Input.GetKeyDown(KeyCode.Space)|| Input.GetMouseButtonDown(0) )
        {
            OnButtonPressed("Start");
        }
    }
    /// <summary>
    /// Other names do nothing. In each array, elements 0 and 1 are opposite states, so choosing 30
    /// shows button30[1] and button70[0].
    /// </summary>
    public void OnButtonPressed(string buttonName)
    {
        switch(buttonName)
        {
            case "30":
            {
                button70[0].enabled = true;
                button70[1].enabled = false;
                button30[0].enabled = false;
                button30[1].enabled = true;
                mode = 30;
                break;
            }
            case "70":
            {
                button70[0].enabled = false;
                button70[1].enabled = true;
                button30[0].enabled = true;
                button30[1].enabled = false;
                mode = 70;
                break;

            }
            case "Start":
            {
                lateStart();
                break;

            }




        }
    }
    void lateStart()
    {
 // doOnce is never cleared here, so only the first start runs this sequence.
 if(!doOnce)
        {
          doOnce = true;
          slideTweener.tweenBegin = Vector3.zero;
          // Slides the panel 1.5 screen widths to the right, for example 2880 pixels on a
          // 1920-wide screen.
          slideTweener.tweenFinish = new Vector3(Screen.width*1.5f,0,0);
          slideTweener.beginTween(); 
        foreach(var image in blackbg.GetComponentsInChildren<Image>())
         {
            image.CrossFadeAlpha(0,0.9f,true);
         } 
        // The one-second wait outlasts the 0.9-second fade before blackbg is deactivated.
        StartCoroutine(AceHelper.waitThenCallback(1f, ()=>
            {
                AceEvents.OnGameStart.Invoke(mode, null);
                Accelui.SetActive(false);
                blackbg.SetActive(false);
                blurScript.enabled = false;
                missionUi.SetActive(true);
            }

        ));
        // After HudTime seconds, and not before the start above, the HUD shows, this screen
        // deactivates, and Accelui and blackbg are reactivated for the next showing.
        StartCoroutine(AceHelper.waitThenCallback(Mathf.Max(HudTime, 1f), ()=>



            {
                hud.SetActive(true);
                gameObject.SetActive(false);
                Accelui.SetActive(true);
                blackbg.SetActive(true);


            }



            ));
        }
    }
}
