/*
 * Tests the failure and completion triggers: a boundary, crash damage that counts only in some
 * scenes, and an instruction zone, each checked through the menu panels and the number of ad
 * requests made.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

public class HazardTests : EngineTest
{
    [Fact]
    public void CrossingTheBoundaryFailsTheLevel()
    {
        BusLevel level = new BusLevel();
        Boundry boundary = Make("Boundary").AddComponent<Boundry>();
        Engine.Frame();
        // A Vehicle-tagged touch does not fail the level, while the bus's own collider does.
        boundary.gameObject.SendMessage("OnTriggerEnter", Touch("Vehicle"));
        Assert.False(level.menu.GameOverPanel.activeSelf);
        boundary.gameObject.SendMessage("OnTriggerEnter", level.busCollider.GetComponent<Collider>());
        Assert.True(level.menu.GameOverPanel.activeSelf);
        // With a KGF-tagged object present, a further Player touch brings the recorded ad requests
        // to four.
        Make("KGF", "KGF");
        boundary.gameObject.SendMessage("OnTriggerEnter", Touch("Player"));
        Assert.Equal(4, AdsManager.asked.Count);
    }

    [Fact]
    public void InDamageScenesEachHitTakesAThirdOffTheMeterUntilTheLevelFails()
    {
        // Loading a scene marks every existing object destroyed, so the scene is loaded first and
        // the level built after it.
        SceneManager.LoadScene(27);
        BusLevel level = new BusLevel();
        Image meter = Make("Meter", "CrashFillAmount").AddComponent<Image>();
        Text percent = Make("Percent", "CrashText").AddComponent<Text>();
        meter.fillAmount = 0.2f;
        GameObject bus = level.bus;
        bus.AddComponent<Crash>();
        Engine.Frame();
        Assert.Equal("100%", percent.text);
        // The text read 100% although the meter was set to 0.2, and hits from Terrain-tagged
        // ground or the tpc object leave the meter full.
        bus.SendMessage("OnCollisionEnter", new Collision(Make("Ground", "Terrain")));
        bus.SendMessage("OnCollisionEnter", new Collision(level.tpc));
        Assert.Equal(1f, meter.fillAmount);
        Collision wall = new Collision(Make("Wall"));
        // One wall hit shows 65%.
        bus.SendMessage("OnCollisionEnter", wall);
        Assert.Equal("65%", percent.text);
        bus.SendMessage("OnCollisionEnter", wall);
        Assert.False(level.menu.GameOverPanel.activeSelf);
        // The third wall hit empties the meter and fails the level.
        bus.SendMessage("OnCollisionEnter", wall);
        Assert.Equal("0%", percent.text);
        Assert.True(level.menu.GameOverPanel.activeSelf);
        // A fourth hit after the failure leaves two ad requests in all.
        bus.SendMessage("OnCollisionEnter", wall);
        Assert.Equal(2, AdsManager.asked.Count);
    }

    [Fact]
    public void OutsideDamageScenesAHitChangesNothing()
    {
        SceneManager.LoadScene(23);
        BusLevel level = new BusLevel();
        Crash crash = level.bus.AddComponent<Crash>();
        crash.FillImage = Make("Meter", "CrashFillAmount").AddComponent<Image>();
        Engine.Frame();
        for (int i = 0; i < 3; i++) level.bus.SendMessage("OnCollisionEnter", new Collision(Make("Wall")));
        Assert.Equal(1f, crash.FillImage.fillAmount);
        // In scene 23 three wall hits leave the meter full and the level running.
        Assert.False(level.menu.GameOverPanel.activeSelf);
    }

    [Fact]
    public void TheInstructionZoneShowsThePanelThenCompletesTheLevelOnce()
    {
        BusLevel level = new BusLevel();
        IntructCollider zone = Make("Zone").AddComponent<IntructCollider>();
        zone.IntructionPanel = Make("Instructions");
        zone.GotIt = Make("GotIt");
        zone.IntructionPanel.SetActive(false);
        zone.GotIt.SetActive(false);
        Collider bus = level.busCollider.GetComponent<Collider>();
        Engine.Frame();
        // A Player touch does nothing, and only the bus collider opens the instruction panel.
        zone.gameObject.SendMessage("OnTriggerEnter", Touch("Player"));
        Assert.False(zone.IntructionPanel.activeSelf);
        zone.gameObject.SendMessage("OnTriggerEnter", bus);
        Assert.True(zone.IntructionPanel.activeSelf);
        Assert.False(zone.GotIt.activeSelf);
        zone.gotit = true;
        zone.gameObject.SendMessage("OnTriggerEnter", bus);
        Assert.True(zone.GotIt.activeSelf);
        Engine.Run(1f);
        zone.gameObject.SendMessage("OnTriggerEnter", bus);
        // The completion panel is still hidden 4.9 s after the first GotIt entry and 3.9 s after
        // the repeat, and shows 0.2 s later.
        Engine.Run(3.9f);
        Assert.False(level.menu.ComletetLevelPanel.activeSelf);
        Engine.Run(0.2f);
        Assert.True(level.menu.ComletetLevelPanel.activeSelf);
        Assert.False(zone.GotIt.activeSelf);
        // After the repeated entry there are two ad requests in all.
        Engine.Run(1f);
        Assert.Equal(2, AdsManager.asked.Count);
    }
}
