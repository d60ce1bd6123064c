/*
 * Checks parking spots and the car pick-up zone. A spot fills a bar and a percentage text while
 * the player's car stays in it, then pays coins, hides itself and reports to a shared CarFinished.
 * Because TotalCars is 2, the second parked car completes the level. The pick-up zone shows its
 * switch button only to the on-foot character and hands control to the chosen car in RCC_Camera.
 */
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class ParkingTests : EngineTest
{
    BusLevel level;
    CarFinished finished;

    public ParkingTests()
    {
        level = new BusLevel();
        finished = Make("Parked").AddComponent<CarFinished>();
        finished.TotalCars = 2;
    }

    /// <summary>
    /// Builds one spot wired to its own fill image and text, and to the shared CarFinished
    /// receiver.
    /// </summary>
    CarCheckPoints Spot()
    {
        CarCheckPoints spot = Make("Spot").AddComponent<CarCheckPoints>();
        spot.FillImage = Make("Fill").AddComponent<Image>();
        spot.FillPecentage = Make("Percent").AddComponent<Text>();
        spot.RecieveParkedCar = finished.gameObject;
        return spot;
    }

    [Fact]
    public void StayingInTheSpotFillsTheBarThenPaysAndCountsTheCar()
    {
        Collider car = Touch("Player");
        CarCheckPoints spot = Spot();
        Engine.Frame();
        spot.gameObject.SendMessage("OnTriggerEnter", car);
        Engine.Run(1.5f);
        // After 1.5 s the bar is at 0.5 and reads "50%", so a full bar takes about 3 s.
        Assert.Equal(0.5f, spot.FillImage.fillAmount, 3);
        Assert.Equal("50%", spot.FillPecentage.text);
        spot.gameObject.SendMessage("OnTriggerExit", car);
        Engine.Frame();
        Assert.False(spot.FillImage.gameObject.activeSelf);
        // Leaving hides the bar. Coming back shows it again from zero, not from the earlier 50%.
        spot.gameObject.SendMessage("OnTriggerEnter", car);
        Assert.True(spot.FillImage.gameObject.activeSelf);
        Assert.Equal(0, spot.FillImage.fillAmount);
        BusLevel.Until(() => !spot.gameObject.activeSelf);
        // After the first car there are 200 coins and the on-foot controls are shown, but no
        // completion panel, since only one of the two cars is parked.
        Assert.Equal(200, PlayerPrefs.GetInt("Coins"));
        Assert.Equal("200", level.game.CoinsText.text);
        Assert.True(level.tpc.activeSelf && level.game.TPCControls.activeSelf);
        Assert.False(spot.FillImage.gameObject.activeSelf || level.menu.ComletetLevelPanel.activeSelf);

        CarCheckPoints second = Spot();
        Engine.Frame();
        second.gameObject.SendMessage("OnTriggerEnter", car);
        BusLevel.Until(() => !second.gameObject.activeSelf);
        Assert.Equal(400, PlayerPrefs.GetInt("Coins"));
        Assert.True(level.menu.ComletetLevelPanel.activeSelf);
    }

    [Fact]
    public void OnlyThePlayerFillsTheSpot()
    {
        CarCheckPoints spot = Spot();
        Engine.Frame();
        spot.gameObject.SendMessage("OnTriggerEnter", Touch("Vehicle"));
        // A Vehicle-tagged collider stays 4 s, yet the spot remains active.
        Engine.Run(4f);
        Assert.Equal(1f, spot.FillImage.fillAmount);
        Assert.True(spot.gameObject.activeSelf);
    }

    [Fact]
    public void TheCarSwitchButtonShowsWhileOnFootAndHandsOverTheCar()
    {
        RCC_Camera camera = Make("Camera", "RRCCamera").AddComponent<RCC_Camera>();
        camera.cars = new[] { Make("Car0").AddComponent<RCC_CarControllerV3>(), Make("Car1").AddComponent<RCC_CarControllerV3>() };
        CarPickCollider zone = Make("Zone").AddComponent<CarPickCollider>();
        zone.CarSwitchButton = Make("Button");
        zone.CarIndex = 1;
        zone.CarSwitchButton.SetActive(false);
        Collider walker = Touch("TPC");
        Engine.Frame();
        // A Player-tagged collider leaves the button hidden; only the TPC-tagged walker shows it.
        zone.gameObject.SendMessage("OnTriggerEnter", Touch("Player"));
        Engine.Frame();
        Assert.False(zone.CarSwitchButton.activeSelf);
        zone.gameObject.SendMessage("OnTriggerEnter", walker);
        Engine.Frame();
        Assert.True(zone.CarSwitchButton.activeSelf);
        zone.gameObject.SendMessage("OnTriggerExit", walker);
        Engine.Frame();
        Assert.False(zone.CarSwitchButton.activeSelf);
        zone.gameObject.SendMessage("OnTriggerEnter", walker);
        Engine.Frame();
        // CarIndex 1 selects cars[1], which becomes the camera's enabled player car. cars[0] is
        // disabled, and the zone and its button are hidden.
        zone.CallCarSwitch();
        Assert.Same(camera.cars[1], camera.playerCar);
        Assert.True(camera.cars[1].enabled);
        Assert.False(camera.cars[0].enabled || zone.gameObject.activeSelf || zone.CarSwitchButton.activeSelf);
    }
}
