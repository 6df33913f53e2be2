using System;
using UnityEngine;
using UnityEngine.EventSystems;

/// <summary>
/// The events are static, so every subscriber receives presses from all buttons with this
/// component.
/// </summary>
public class OnpointerDown : MonoBehaviour , IPointerDownHandler , IPointerUpHandler
{

	public static EventHandler buttonDown; //Create a Event Handler
	
	public static EventHandler buttonUp; //Create a Event Handler
	
	public void OnPointerDown(PointerEventData data) //The PointerDown method
	{
		if (buttonDown != null) { //Check if the event is subscribed
			
			// The sender is the object's name as a string, so handlers tell buttons apart by name.
			buttonDown(this.gameObject.name, null); //Call the event if it's subscribed
		}
	}
	
	public void OnPointerUp(PointerEventData data)
	{
		if (buttonUp !=null ) {
			buttonUp(this.gameObject.name,null);
		}
	}
}
