/*
 * Loads the scene whose name is passed in, replacing the current scene.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class ButtonHandler: MonoBehaviour
{

	public void NewGameButtonHandler(string Name){
		SceneManager.LoadScene(Name);
	}

}
