using UnityEngine;
using System;

/// <summary>
/// One back-key step: if DeactivateMenu is visible, it is hidden and ActivateMenu is shown.
/// </summary>
[Serializable]
public class ActivateAndDeactivateMenu
{
	public GameObject DeactivateMenu;
	public GameObject ActivateMenu;
	public bool isDisable;
}

public class BackButtonHandler : MonoBehaviour
{

	public ActivateAndDeactivateMenu[] MenusCombinations;

	public GameObject backButton;
	public GameObject QuitMenu;
	/// <summary>
	/// Matched by substring, so any button name that contains this text also acts as back.
	/// </summary>
	public string backButtoName = "Back";

	public void Update()
	{
		//Check For anyback button press
		if (Input.GetKeyUp(KeyCode.Escape))
		{
			OnBackButtonPress();
		}
	}


	void OnEnable()
	{
		SybefenButton.buttonDown += OnButtonClick;//Listen To Sybefen Button Events
	}

	void OnDisable()
	{
		SybefenButton.buttonDown -= OnButtonClick;//Stop Listen To Sybefen Button Events
	}

	void OnButtonClick(System.Object obj, System.EventArgs args)
	{
		Debug.Log(obj.ToString());
		if (obj.ToString().Contains(backButtoName))
		{
			OnBackButtonPress();
		}

	}


	//To Show Upper Menu When Tapped Back Button
	public void OnBackButtonPress()
	{

		SybefenEvents.playSingleshotsounds("Click", null);//Plays Clicking Audio Music

		Vibration.Vibrate(5);

		foreach (ActivateAndDeactivateMenu Item in MenusCombinations)
		{
			// Checked on each loop pass, so with an empty MenusCombinations array the quit menu
			// never closes the app.
			if (QuitMenu != null && QuitMenu.activeSelf)
			{
				Application.Quit();//Call Application Quit Method
			}

			// Entries are checked in array order and only the first visible DeactivateMenu is
			// handled, so more specific menus must come first.
			if (Item.DeactivateMenu.activeSelf)
			{

				// isDisable hides the on-screen back button, for screens where there is nothing
				// left to go back to.
				if (Item.isDisable)
				{
					backButton.SetActive(false);//Diable Again
				}
				Item.ActivateMenu.SetActive(true);
				Item.DeactivateMenu.SetActive(false);

				break;
			}
		}
	}
}
