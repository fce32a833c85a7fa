/*
 * Shows a loading screen while another scene loads asynchronously. Start picks an offset from the
 * current build index, then the LoadLevel coroutine loads that scene and updates a fill image and
 * percentage label each frame until loading finishes.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;
using UnityEngine.Advertisements;


public class SplashScript : MonoBehaviour
{


    public Image filler;
    public Text percentageLabel;
    float value;
    int levelNumberNeedToLoad;

    public int[] sceneNumberNeedToLoad;

    public static bool isMenuShown = false;

    void Start()
    {
        int selected = PlayerPrefs.GetInt("SelectedLevel");

        Screen.sleepTimeout = SleepTimeout.NeverSleep;
        print("DDD" + selected);
        if (isMenuShown)
        {
            // Level numbers start at 1, so level 3 reads sceneNumberNeedToLoad[2].
            levelNumberNeedToLoad = sceneNumberNeedToLoad[selected-1];
            print("Level " + levelNumberNeedToLoad);
        }
        else
        {
            // Offset 1 loads the scene right after this one in build order.
            levelNumberNeedToLoad = 1;
        }

        Screen.orientation = ScreenOrientation.LandscapeLeft;
        value = 0;
        StartCoroutine(LoadLevel());
    }


    void Update()
    {

    }
    IEnumerator LoadLevel()
    {


        AsyncOperation async = Application.LoadLevelAsync(Application.loadedLevel + levelNumberNeedToLoad);

        while (!async.isDone)
        {
            percentageLabel.text = (int)(100 * async.progress) + "%";
            filler.fillAmount = async.progress;


            yield return null;

        }
    }

}
