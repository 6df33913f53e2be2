/*
 * Flashes "DAMAGED" with a tween on each player-damage event and blanks it 2 s after the latest
 * one.
 */
using UnityEngine;
using UnityEngine.UI;
using System;
public class DamageIndicator : MonoBehaviour {
    public AceTweener tweener;
    public Text displayText;
    float lastHealth=1;
    void OnEnable()
    {
        displayText.text = string.Empty;
        AceEvents.OnDamageForPlayer += OnDamageForPlayer;
    }
    void OnDisable()
    {
         AceEvents.OnDamageForPlayer -= OnDamageForPlayer;
    }
    void OnDamageForPlayer(object obj, EventArgs args)
    {
        displayText.text = "DAMAGED";
        tweener.beginTween();
        // Dropping the pending clear makes repeated hits extend the display.
        CancelInvoke("DisableText");
        Invoke("DisableText", 2) ;
    }
    void DisableText()
    {
        displayText.text = string.Empty;
    }
}
