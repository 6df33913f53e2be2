/*
 * Runs a loading screen: 5 seconds after enabling, it starts an asynchronous scene load. The
 * target is chosen by currentType: the next build index, a name or index stored in PlayerPrefs, or
 * the scene named in value. Meanwhile Update cycles TextArray each frame and, once loading has
 * begun, fills the progress image and percentage text.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using UnityEngine.UI;

using UnityEngine.SceneManagement;
public class Loading : MonoBehaviour {

	public Image progressBallImage;
	public loadingType currentType;

	public Text loadinTextCount;
	public string value = string.Empty;

	private AsyncOperation async;
	
	public GameObject TotalCoins;

    public Text loading;

    public string[] TextArray;

    int index;

	bool canUpdate;

	#region unity

     bool doOnce;

	void OnEnable()
	{

		StartCoroutine (loadLevel ());

		if (TotalCoins!=null) {
			TotalCoins.SetActive (false);	
		}

		if (progressBallImage!=null) {
			progressBallImage.fillAmount = 0;
		}
	}

	void Update()
	{
        // Shows one entry per frame and wraps to 0 after the last, so an empty TextArray would
        // fail on the first frame.
        loading.text = TextArray[index];
        index++;
        if (index >TextArray.Length-1)
        {
            index = 0;
        }


        // Only the text cycling runs before loadLevel sets canUpdate after its 5 second wait.
        if (!canUpdate) {
			return ;
		}

		if (progressBallImage != null && async != null) {
			// Scene loading reports at most 0.9 before activation, hence 0.9 as the top of the
			// input range.
			progressBallImage.fillAmount = ExtensionMethods.Remap (async.progress, 0f, 0.9f, 0, 1);
		}	

		if (loadinTextCount != null && progressBallImage != null && async != null) {
			// Rounds up, so a fill of 0.503 shows "51%".
			loadinTextCount.text = string.Empty + Mathf.Ceil(progressBallImage.fillAmount*100) + "%";
			
		}
	}

	#endregion



	#region NormalFunctins


	IEnumerator loadLevel()
	{
		
        yield return new WaitForSeconds(5f);

		canUpdate = true;
		switch (currentType) {
		case loadingType.NextLevel:
			// Loads the scene that follows the current one in build order.
			async = SceneManager.LoadSceneAsync (SceneManager.GetActiveScene().buildIndex + 1);

			break;
		case loadingType.LoadFromPlayerPrefence:

			string tempString = PlayerPrefs.GetString (value, "Level01" );
			// A stored value shorter than 3 characters is parsed as a build index, so "4" loads
			// build index 4. "Level01", the default for a missing key, is loaded by name.
			if (tempString.Length < 3) {
				int tempInt = int.Parse (tempString);
				Debug.Log ("loading int level" + tempInt);
				async = SceneManager.LoadSceneAsync (tempInt);

			} else {
				async = SceneManager.LoadSceneAsync (tempString);
			}
			break;

		case loadingType.LoadFromStringValue:

			async = SceneManager.LoadSceneAsync (value);
			break;
		// Leaves async null, so Update never updates the progress bar or percentage.
		default:
			break;
		}

		// Waits for the load to finish before the coroutine ends.
		yield return async;
		
	}

	public enum loadingType
	{
		NextLevel = 0,
		LoadFromStringValue = 1,
		LoadFromPlayerPrefence =2
	}

	#endregion

}
