/*
 * Logs the tag passed to listener, which matches the string argument TriggerNotifer sends.
 */
using UnityEngine;

public class triggerUsage : MonoBehaviour {

	// Use this for initialization
	void Start () {
	
	}
	 void listener(string tagName)
     {
        Debug.Log("we got an event from object tag :"+tagName);
     }
}
