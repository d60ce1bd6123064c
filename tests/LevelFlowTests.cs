/*
 * Checks the in-level menu of a bus level: which panels and controls it shows, the time scale, ad
 * requests, saved progress and scene loads. Each test steps the engine so start-up code runs,
 * calls one menu action, then asserts on panels, PlayerPrefs, SceneManager.sceneLoaded or
 * Application.loadedLevel.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

public class LevelFlowTests : EngineTest
{
    BusLevel level;
    GamplayManuManager menu;

    /// <summary>
    /// xUnit builds a new instance for each test, so each test gets its own BusLevel and the menu
    /// taken from it.
    /// </summary>
    public LevelFlowTests()
    {
        level = new BusLevel();
        menu = level.menu;
    }

    [Fact]
    public void StartShowsTheInstructionsUntilStartGame()
    {
        // The panel is hidden before the first frame, so the later assertion passes only if
        // start-up turns it back on.
        menu.StartInstructionPanel.SetActive(false);
        Engine.Frame();
        Assert.False(menu.LoadingPanel.activeSelf || menu.PausePanel.activeSelf || menu.ComletetLevelPanel.activeSelf || menu.GameOverPanel.activeSelf || menu.TPCControls.activeSelf);
        Assert.True(menu.StartInstructionPanel.activeSelf);
        menu.StartGame();
        Assert.False(menu.StartInstructionPanel.activeSelf);
        Assert.True(menu.RccControls.activeSelf);
    }

    [Fact]
    public void WaitAtStartLeavesTheInstructionsHidden()
    {
        // This is the same setup as the test above, but with the wait flag set the panel must stay
        // hidden after start-up.
        menu.IsWaitAtStart = true;
        menu.StartInstructionPanel.SetActive(false);
        Engine.Frame();
        Assert.False(menu.StartInstructionPanel.activeSelf);
    }

    [Fact]
    public void PauseSlowsTimeAndAsksForAdsUntilResume()
    {
        Engine.Frame();
        menu.Pause();
        Assert.Equal(0.01f, Time.timeScale);
        Assert.True(menu.PausePanel.activeSelf);
        Assert.False(menu.RccControls.activeSelf);
        // AdsManager.asked records ad requests in order: the Unity ad first, then the AdMob
        // interstitial.
        Assert.Equal(new[] { "UnityAd", "AdmobInterstitial" }, AdsManager.asked);
        menu.Resume();
        Assert.Equal(1f, Time.timeScale);
        Assert.False(menu.PausePanel.activeSelf);
        Assert.True(menu.RccControls.activeSelf);
    }

    [Fact]
    public void AShowingUnityAdSkipsTheInterstitial()
    {
        Engine.Frame();
        // With a Unity ad already on screen, failing the level still asks for that ad but requests
        // no interstitial.
        UnityEngine.Advertisements.Advertisement.isShowing = true;
        menu.LevelFailed();
        Assert.Equal(new[] { "UnityAd" }, AdsManager.asked);
    }

    [Theory]
    [InlineData(3, "levelReachedPractice", 4)]
    [InlineData(10, "levelReachedDuty", 4)]
    [InlineData(25, "levelReachedTime", 6)]
    [InlineData(7, null, 0)]
    public void LevelCompleteShowsThePanelAndSavesTheModesProgress(int levelIndex, string key, int reached)
    {
        PlayerPrefs.SetInt("LevelIndex", levelIndex);
        Engine.Frame();
        menu.StartGame();
        menu.LevelComplete();
        Assert.True(menu.ComletetLevelPanel.activeSelf);
        Assert.False(menu.RccControls.activeSelf || menu.TPCControls.activeSelf || level.kgf.activeSelf);
        // Only the key named by the case holds a value. For example, index 25 must store 6 under
        // levelReachedTime and leave the other two at 0, and index 7 writes none of them.
        foreach (string mode in new[] { "levelReachedPractice", "levelReachedDuty", "levelReachedTime" })
            Assert.Equal(mode == key ? reached : 0, PlayerPrefs.GetInt(mode));
    }

    [Fact]
    public void LevelFailedShowsGameOver()
    {
        Engine.Frame();
        menu.StartGame();
        menu.LevelFailed();
        Assert.True(menu.GameOverPanel.activeSelf);
        Assert.Equal(0.01f, Time.timeScale);
        Assert.False(menu.RccControls.activeSelf || menu.TPCControls.activeSelf || level.kgf.activeSelf);
    }

    [Fact]
    public void NextLevelLoadsTheEnvironmentWhileTheSliderFollows()
    {
        Engine.scenes = new[] { "Menu", "Environment" };
        PlayerPrefs.SetInt("LevelIndex", 4);
        Engine.Frame();
        Slider slider = level.slider.GetComponent<Slider>();
        menu.NextLevel();
        Assert.Equal(5, PlayerPrefs.GetInt("LevelIndex"));
        Assert.True(menu.LoadingPanel.activeSelf);
        // There are two steps of 0.06 s. After the first, the slider is part way (0.5 to 0.9);
        // after the second, scene 1 is loaded and the menu compares equal to null.
        Engine.Run(0.06f);
        Assert.InRange(slider.value, 0.5f, 0.9f);
        Engine.Run(0.06f);
        Assert.Equal(1, Application.loadedLevel);
        Assert.True(menu == null);
    }

    [Fact]
    public void RestartReloadsTheActiveSceneAndMainMenuLoadsSceneZero()
    {
        int loaded = -1;
        SceneManager.sceneLoaded += (scene, mode) => loaded = scene.buildIndex;
        Engine.Frame();
        SceneManager.LoadScene(2);
        // A new BusLevel is built in the freshly loaded scene. RestartGame must reload scene 2,
        // the active one, and MainMnu must load scene 0.
        new BusLevel().menu.RestartGame();
        Assert.Equal(2, loaded);
        Engine.Frame();
        new BusLevel().menu.MainMnu();
        Assert.Equal(0, loaded);
        Assert.Equal(0, Application.loadedLevel);
    }
}
