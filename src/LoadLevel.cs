using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;

/// <summary>
/// In every scene except build index 0, adds the saved level's scene on top of the current one.
/// </summary>
public class LoadLevel : MonoBehaviour {

    public string levelName;
   

	// Use this for initialization
	void Awake () {
        if (Application.loadedLevel!=0)
        {
            Debug.Log("hellloooooooooooooooooo");
            // LevelIndex is treated as a build index and loaded additively, so both scenes stay
            // loaded.
            StartCoroutine(LoadYourAsyncScene(PlayerPrefs.GetInt("LevelIndex")));
        }
	}

    IEnumerator LoadYourAsyncScene(int index)
    {
        // The Application loads the Scene in the background as the current Scene runs.

        AsyncOperation asyncLoad = SceneManager.LoadSceneAsync(index,LoadSceneMode.Additive);
      
       

        // Wait until the asynchronous scene fully loads
        while (!asyncLoad.isDone)
        {
           

            yield return null;
        }
    }
}
