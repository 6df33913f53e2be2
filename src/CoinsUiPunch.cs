/*
 * Shows a running hit counter: each event whose sender's text contains "HitCount" starts the
 * tween, adds one and restarts a 1.5 s timer that clears the label.
 */
using UnityEngine;
using UnityEngine.UI;
using System;

public class CoinsUiPunch : MonoBehaviour {
    public Text ui;
    AceTweener tween;
    public int count;
    float lastTime;

    void OnEnable()
    {
        AceEvents.AceActionCall += AceActionCall;
        if (ui == null)
        {
            ui = GetComponent<Text>();
        }
     
    }
    void OnDisable()
    {
        AceEvents.AceActionCall -= AceActionCall;
        Debug.Log("Coin punch is destroyed");
    }
    void OnDestroy()
    {
        Debug.Log("Coin punch is destroyed");
    }
	// Use this for initialization
	void Start () {
        tween = GetComponent<AceTweener>();
        ui.text = "  ";
	}
    void AceActionCall(object obj, EventArgs args)
    {
        if (obj.ToString().Contains("HitCount"))
        {
         
            playCoinsCount();
        
        
        }
    }
    public void playCoinsCount()
    {
        // Unity reports a destroyed component as null, so a late event call does nothing.
        if (this == null)
            return;
      
        tween.beginTween();
        count += 1;
        ui.text = "Hit + " + count;
        // Restarting the timer lets hits chain: three hits 1 s apart read "Hit + 3" and clear 1.5
        // s after the last.
        if (IsInvoking("ResetUI"))
        {
            CancelInvoke();
        }
        Invoke("ResetUI", 1.5f);
    }
    void ResetUI()
    {
        count = 0;
        ui.text = string.Empty;
    }
	
}
