/*
 * Shows messages raised by the GratificationText event one at a time, in arrival order. Each
 * message waits in stringList. When nothing is showing, the display is turned on and the first
 * message appears after 0.15 seconds. The message stays until OnComplete runs, then for 2 more
 * seconds. lateCall then hides it and removes it. After a further 1.4 seconds, ShowText shows the
 * next message or hides the display if the list is empty.
 */
using System;
using UnityEngine;
using AceEnums;
using UnityEngine.UI;
using System.Collections.Generic;


public class Gratification : MonoBehaviour {

	

	public GameObject DisplayObject;

	private Text displayText;

	public List<string> stringList = new List<string>();

	/// <summary>
	/// Stays true from ShowText until lateCall, which is how addText knows a message is still on
	/// screen.
	/// </summary>
	bool onTweening;

	
	void OnEnable () {

        displayText = DisplayObject.GetComponent<Text>();
		AceEvents.GratificationText+=addText;
        displayText.text = "   ";
		
	}
	
	private void OnDisable()
	{
		AceEvents.GratificationText-=addText;
	}

	void addText(System.Object obj, EventArgs args)
	{
		stringList.Add(obj.ToString());
		// While a message is on screen, or the next one is due, new ones only wait in the queue.
		if (!onTweening && !IsInvoking("ShowText")) {
			
			ShowText();
				
			
		}
		
	}

	void ShowText() {
	if (stringList.Count!=0) {
		DisplayObject.SetActive(true);
		Invoke("lateChangeText",0.15f);
		onTweening =true;
		
	}
	else
	{ 
		DisplayObject.SetActive(false);
	}
	}
	/// <summary>
	/// Reads the head of the list without removing it; only lateCall removes it.
	/// </summary>
	void lateChangeText() {
		if (stringList.Count!=0) {
				displayText.text = stringList[0].ToString();
		}
	}

	void OnComplete() {
		Invoke("lateCall",2f);
	}
	
	/// <summary>
	/// Clearing onTweening before the next ShowText lets that call start the next message.
	/// </summary>
	void lateCall() {
		
		DisplayObject.SetActive(false);
		onTweening = false;
		
		if (stringList.Count!=0) {
			stringList.RemoveAt(0);
		}
		displayText.text = "   ";
		Invoke("ShowText",1.4f);
	}
	
}
