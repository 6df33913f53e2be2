using UnityEngine;
using IxsaRia;
public class gratficationTest : MonoBehaviour {

	// Use this for initialization
	void Start () {
    // Sends three gratification texts at start, each with a null second argument.
    AceEvents.GratificationText.Invoke("Awesome", null);
    AceEvents.GratificationText.Invoke("Excellent", null);
    AceEvents.GratificationText.Invoke("Superb Playing", null);
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
