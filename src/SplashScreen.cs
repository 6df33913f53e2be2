/*
 * Splash scene that moves on to the next scene in build order. It does so straight away when
 * ReadXML.isAddSkip is set, otherwise when a button calls loadMenuLevel.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class SplashScreen : MonoBehaviour
{
    bool isLoaded;

    void NeverRuns()
    {
        Handheld.Vibrate();
    }
    private void Start()
    {

          if (ReadXML.isAddSkip == true)
            {
            loadMenuLevel(0);

            } 

    }

 public void loadMenuLevel(int btnStatus)
    {
        // A value of 0 only loads. Any other value first opens ReadXML.crossPromoLink. isLoaded
        // makes repeated presses start just one load.
        if (btnStatus == 0)
        {
            if (!isLoaded)
            {
                loadLevel();
            }

            isLoaded = true;
        }
        else
        {
            Application.OpenURL(ReadXML.crossPromoLink);
            if (!isLoaded)
            {
                loadLevel();
            }

            isLoaded = true;
        }
    }
        void loadLevel()
    {
        SceneManager.LoadSceneAsync(SceneManager.GetActiveScene().buildIndex + 1);
    }
}
