/*
 * Writes the five stored high scores into the Highscores text, one numbered line each; unset
 * entries show 0.
 */
using UnityEngine;
using UnityEngine.UI;

public class HighScoreHandler : MonoBehaviour {

	// Use this for initialization
	void Start () {
        Text HighScoresText = GameObject.Find("Highscores").GetComponent<Text>();
        HighScoresText.text = "1: " + PlayerPrefs.GetInt("Score1") + "\n2: " + PlayerPrefs.GetInt("Score2") + "\n3: " + PlayerPrefs.GetInt("Score3") + "\n4: " + PlayerPrefs.GetInt("Score4") + "\n5: " + PlayerPrefs.GetInt("Score5") + "\n";
	}
	
}
