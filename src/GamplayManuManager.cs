/*
 * Drives the level's UI panels and scene changes. Start resets time and shows the instruction
 * panel unless IsWaitAtStart is set, and StartGame swaps that panel for the driving controls.
 * Pause, LevelComplete and LevelFailed each slow time to 0.01, hide the controls, show their panel
 * and request a Unity ad, falling back to an AdMob interstitial when none is showing.
 * LevelComplete also saves per-mode progress to PlayerPrefs, while NextLevel, RestartGame and
 * MainMnu load scenes behind LoadingPanel.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using UnityEngine.Advertisements;

public class GamplayManuManager : MonoBehaviour
{
    public GameObject StartInstructionPanel, ComletetLevelPanel, GameOverPanel, PausePanel, LoadingPanel, RccControls, TPCControls;

    public bool IsWaitAtStart;
    void Start()
    {
        // Restores normal speed, because Time.timeScale is global and the pause and end screens
        // leave it at 0.01 when a scene is reloaded.
        Time.timeScale = 1.0f;
        LoadingPanel.SetActive(false);
        if (!IsWaitAtStart)
        {
            StartInstructionPanel.SetActive(true);
        }
        ComletetLevelPanel.SetActive(false);
        GameOverPanel.SetActive(false);
        PausePanel.SetActive(false);
        RccControls.SetActive(false);
        TPCControls.SetActive(false);
    }


    // Update is called once per frame
    void Update()
    {
        
    }

    public void StartGame()
    {
        StartInstructionPanel.SetActive(false);
        RccControls.SetActive(true);
    }
    public void Pause()
    {
        // Using 0.01 instead of 0 keeps time crawling, so scaled-time updates and coroutines still
        // advance slowly.
        Time.timeScale = 0.01f;
        PausePanel.SetActive(true);
        RccControls.SetActive(false);
        AdsManager.ShowUnityAd();
        // Checked right after the Unity ad request, so AdMob is shown only when no Unity ad is on
        // screen.
        if (!Advertisement.isShowing)
        {
            AdsManager.ShowAdmobInterstitial();
        }
    }
    public void Resume()
    {
        Time.timeScale = 1f;
        PausePanel.SetActive(false);
        RccControls.SetActive(true);
    }
    public void LevelComplete()
    {
        Time.timeScale = 0.01f;
        ComletetLevelPanel.SetActive(true);
        AdsManager.ShowUnityAd();
        if (!Advertisement.isShowing)
        {
            AdsManager.ShowAdmobInterstitial();
        }
        RccControls.SetActive(false);
        TPCControls.SetActive(false);
        if (PlayerPrefs.GetInt("LevelIndex") != 1)
        {
            GameObject.FindGameObjectWithTag("KGF").SetActive(false);

        }
        // For indices below 7, the next index is saved. For example, finishing level 3 sets
        // levelReachedPractice to 4.
        if (PlayerPrefs.GetInt("LevelIndex") < 7)
        {
            int levelReached = PlayerPrefs.GetInt("LevelIndex") + 1;
            PlayerPrefs.SetInt("levelReachedPractice", levelReached);
        }

        // Indices 8 through 19 subtract 6. For example, finishing level 10 sets levelReachedDuty
        // to 4.
        if (PlayerPrefs.GetInt("LevelIndex") > 7 && PlayerPrefs.GetInt("LevelIndex") < 20)
        {
            int levelReached = (PlayerPrefs.GetInt("LevelIndex")) - 6;
            PlayerPrefs.SetInt("levelReachedDuty", levelReached);
        }

        // Indices 21 through 29 subtract 19. For example, finishing level 25 sets levelReachedTime
        // to 6.
        if (PlayerPrefs.GetInt("LevelIndex") > 20 && PlayerPrefs.GetInt("LevelIndex") < 30)
        {
            int levelReached = (PlayerPrefs.GetInt("LevelIndex")) - 19;
            PlayerPrefs.SetInt("levelReachedTime", levelReached);
        }
        

    }
    public void NextLevel()
    {
        LoadingPanel.SetActive(true);
        // Saved before loading starts, so the next scene reads the new LevelIndex from
        // PlayerPrefs.
        int IndexIncreament = PlayerPrefs.GetInt("LevelIndex") + 1;
        PlayerPrefs.SetInt("LevelIndex", IndexIncreament);
        StartCoroutine(AsynchronousLoad("Environment"));
    }
    IEnumerator AsynchronousLoad(string sceneName)
    {
        // Waits one frame so the LoadingPanel turned on by NextLevel is drawn before loading
        // begins.
        yield return null;

        AsyncOperation operation = SceneManager.LoadSceneAsync(sceneName);
        while (!operation.isDone)
        {

            float progress = operation.progress;
            Debug.Log("Loading progress: " + (progress * 100) + "%");

            // Looked up by name every frame, so the scene must contain an active object named
            // Slider. Progress runs from 0 to 1, matching a Slider's default range.
            Slider LoadingSlider = GameObject.Find("Slider").GetComponent<Slider>();
            LoadingSlider.value = progress;

            yield return null;
        }
    }
    public void LevelFailed()
    {
        Time.timeScale = 0.01f;
        
        RccControls.SetActive(false);
        TPCControls.SetActive(false);
        GameOverPanel.SetActive(true);
        AdsManager.ShowUnityAd();
        if (!Advertisement.isShowing)
        {
            AdsManager.ShowAdmobInterstitial();
        }
        // As in LevelComplete, level index 1 has no object tagged KGF.
        if (PlayerPrefs.GetInt("LevelIndex") != 1)
        {
            GameObject.FindGameObjectWithTag("KGF").SetActive(false);
        }

    }
    public void RestartGame()
    {
        LoadingPanel.SetActive(true);
        // Reloads the current scene by build index, and Start then sets timeScale back to 1.
        SceneManager.LoadScene(Application.loadedLevel);
    }
    public void MainMnu()
    {
        LoadingPanel.SetActive(true);
        SceneManager.LoadScene(0);
    }
}
