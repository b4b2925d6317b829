/*
 * Unlocks endless mode: reaching the GameWin scene stores a flag in PlayerPrefs, and on the
 * GameStart scene that flag hides BeginButton, otherwise NormalButton and EndlessButton.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class EndlessMode : MonoBehaviour {

	// Use this for initialization
	void Start () {

        Scene ActiveScene = SceneManager.GetActiveScene();

        if (ActiveScene.name == "GameWin")
        {
            PlayerPrefs.SetInt("EndlessModeEnabled", 1);
        }

        if (ActiveScene.name == "GameStart")
        {
            // An unset key reads as 0, so the flag is off until GameWin has been reached.
            if (PlayerPrefs.GetInt("EndlessModeEnabled") == 1)
            {
                GameObject.Find("BeginButton").SetActive(false);
            }
            else
            {
                GameObject.Find("NormalButton").SetActive(false);
                GameObject.Find("EndlessButton").SetActive(false);
            }
        }
		
	}
	

}
