/*
 * Checks three scene-changing components: adding the saved level on top of scene 1, moving to the
 * next build index after a delay, and reloading on the R key. Each load is logged as a build index
 * and mode pair.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

public class SceneFlowTests : EngineTest
{
    List<(int, LoadSceneMode)> loaded = new List<(int, LoadSceneMode)>();

    public SceneFlowTests()
    {
        SceneManager.sceneLoaded += (scene, mode) => loaded.Add((scene.buildIndex, mode));
    }

    [Fact]
    public void LoadLevelAddsTheSavedLevelOutsideSceneZero()
    {
        PlayerPrefs.SetInt("LevelIndex", 12);
        Make("Loader").AddComponent<LoadLevel>();
        Engine.Run(0.2f);
        Assert.Empty(loaded);
        SceneManager.LoadScene(1);
        GameObject loader = Make("Loader");
        loader.AddComponent<LoadLevel>();
        Engine.Run(0.2f);
        // Nothing loads from scene 0. In scene 1 the saved index 12 is added in Additive mode,
        // scene 1 stays active and the loader survives.
        Assert.Equal(new[] { (1, LoadSceneMode.Single), (12, LoadSceneMode.Additive) }, loaded);
        Assert.Equal(1, Application.loadedLevel);
        Assert.True(loader != null);
    }

    [Fact]
    public void MoveToNextLoadsTheNextSceneFourSecondsAfterStart()
    {
        SceneManager.LoadScene(3);
        // Time runs at 0.01 here, yet the move is still expected between 3.9 and 4.1 s of
        // Engine.Run.
        Time.timeScale = 0.01f;
        Make("Next").AddComponent<movetonext>();
        Engine.Run(3.9f);
        Assert.Equal(3, Application.loadedLevel);
        Engine.Run(0.2f);
        Assert.Equal(4, Application.loadedLevel);
    }

    [Fact]
    public void ReleasingRReloadsTheActiveScene()
    {
        SceneManager.LoadScene(5);
        Make("Reset").AddComponent<RCCResetScene>();
        Engine.Run(0.2f);
        Assert.Single(loaded);
        Input.SetKeyUp(KeyCode.R);
        Engine.Frame();
        // loaded[0] is the first load of scene 5; releasing R must add a Single reload of it.
        Assert.Equal((5, LoadSceneMode.Single), loaded[1]);
    }
}
