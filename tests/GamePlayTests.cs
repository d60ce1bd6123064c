/*
 * Tests the bus level's game flow on a fresh BusLevel per test: picking passengers at a stop,
 * boarding, paying coins, dropping passengers off, completing the level, and switching between
 * on-foot and driving control. Timed checks bracket each event with one value just before it and
 * one just after.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.AI;
using Xunit;

public class GamePlayTests : EngineTest
{
    BusLevel level;
    GamePlayController game;

    /// <summary>
    /// The base EngineTest constructor runs first and resets the engine, so every test builds its
    /// level into an empty world.
    /// </summary>
    public GamePlayTests()
    {
        level = new BusLevel();
        game = level.game;
    }

    /// <summary>
    /// Walking means the Walk animator flag is on and the passenger's agent is not stopped.
    /// </summary>
    static bool Walking(GameObject p) { return p.GetComponent<Animator>().GetBool("Walk") && !p.GetComponent<NavMeshAgent>().isStopped; }

    [Fact]
    public void TrainingHoldsTheFirstPassengerUntilTheDoorOpensThenBoardsIt()
    {
        game.IsnotTraining = false;
        game.IsWaitAtStart = level.menu.IsWaitAtStart = true;
        level.menu.StartInstructionPanel.SetActive(false);
        GameObject first = level.passengers[0];
        Engine.Frame();
        Assert.False(level.tpc.activeSelf);
        game.PickPassenger(0);
        // In training, at 1.9 s the first passenger's agent is still stopped while the door sound
        // and OpenDoor animation play, and by 2.1 s it walks.
        Engine.Run(1.9f);
        Assert.True(first.GetComponent<NavMeshAgent>().isStopped);
        Assert.True(level.doorSound.GetComponent<AudioSource>().isPlaying && level.door.GetComponent<Animation>().IsPlaying("OpenDoor"));
        Engine.Run(0.2f);
        Assert.True(Walking(first));
        // While boarding, the bus cannot be driven and its collider is off.
        Assert.False(level.bus.GetComponent<RCC_CarControllerV3>().enabled || level.busCollider.activeSelf);
        BusLevel.Until(() => first.GetComponent<Animator>().GetBool("GoUp"));
        Assert.False(first.GetComponent<NavMeshAgent>().enabled);
        BusLevel.Until(() => level.door.GetComponent<Animation>().IsPlaying("CloseDoor"));
        Assert.True(first.activeSelf);
        BusLevel.Until(() => level.Driving);
        // Once driving resumes, the boarded passenger and the passenger camera are hidden and the
        // start panel is back.
        Assert.False(first.activeSelf || level.passengerCamera.activeSelf);
        Assert.True(level.menu.StartInstructionPanel.activeSelf);
        level.menu.StartGame();
        Engine.Run(2);
        Assert.False(level.menu.StartInstructionPanel.activeSelf);
        // A training stop pays no coins.
        Assert.Equal(0, PlayerPrefs.GetInt("Coins"));
    }

    [Fact]
    public void ARouteStopBoardsItsGroupAndPaysForIt()
    {
        PlayerPrefs.SetInt("Coins", 50);
        Engine.Frame();
        Assert.False(level.seated.activeSelf);
        game.PickPassenger(0);
        Engine.Run(2.1f);
        // Outside training the whole group is walking 2.1 s after the pick.
        Assert.True(level.passengers.All(Walking));
        GameObject first = level.passengers[0];
        BusLevel.Until(() => first.GetComponent<Animator>().GetBool("GoUp"));
        // A passenger disappears between 2.4 and 2.6 s after climbing up, before the door starts
        // closing.
        Engine.Run(2.4f);
        Assert.True(first.activeSelf);
        Engine.Run(0.2f);
        Assert.False(first.activeSelf);
        Assert.False(level.door.GetComponent<Animation>().IsPlaying("CloseDoor"));
        BusLevel.Until(() => level.Driving);
        Assert.True(level.door.GetComponent<Animation>().IsPlaying("CloseDoor") && level.seated.activeSelf);
        Assert.True(level.passengers.All(p => !p.activeSelf));
        // The stop pays 200 on top of the 50 saved, 250, which the coins text shows too.
        Assert.Equal(250, PlayerPrefs.GetInt("Coins"));
        Assert.Equal("250", game.CoinsText.text);
        Assert.Equal(RigidbodyConstraints.None, level.bus.GetComponent<Rigidbody>().constraints);
    }

    [Fact]
    public void StopsOneAndTwoBoardTheirOwnGroups()
    {
        game.PassengersPickExtra1 = BusLevel.Group("One", 2, 20);
        game.PassengersPickExtra2 = BusLevel.Group("Two", 1, 30);
        Engine.Frame();
        foreach (int stop in new[] { 1, 2 })
        {
            game.PickPassenger(stop);
            Engine.Run(2.1f);
            BusLevel.Until(() => level.Driving);
        }
        Assert.True(game.PassengersPickExtra1.Concat(game.PassengersPickExtra2).All(p => !p.activeSelf));
        // Stop 0's group is left standing and unpicked.
        Assert.True(level.passengers.All(p => p.activeSelf && !p.GetComponent<Animator>().GetBool("Walk")));
        // Each extra stop pays 200 whatever its group size, two and one passengers here: 0 + 200 +
        // 200 = 400.
        Assert.Equal(400, PlayerPrefs.GetInt("Coins"));
    }

    [Fact]
    public void DropOffSpawnsAPassengerEveryTwoSecondsThenCompletesTheLevel()
    {
        level.spawn.transform.position = new Vector3(4, 0, 1);
        Engine.Frame();
        game.DropPassenger(0);
        Engine.Run(2.1f);
        GameObject first = GameObject.Find("DropPassenger0(Clone)");
        // A dropped passenger is a clone placed at the spawn point, while the seated original
        // never gets GoDown.
        Assert.Equal(new Vector3(4, 0, 1), first.transform.position);
        Assert.True(first.GetComponent<Animator>().GetBool("GoDown"));
        Assert.False(game.PassengersDrop[0].GetComponent<Animator>().GetBool("GoDown") || level.seated.activeSelf);
        Assert.Null(GameObject.Find("DropPassenger1(Clone)"));
        Assert.False(level.menu.ComletetLevelPanel.activeSelf);
        // The second clone appears between 2.1 and 4.1 s, by which time the drop has paid 200 and
        // completed the level.
        Engine.Run(2f);
        Assert.NotNull(GameObject.Find("DropPassenger1(Clone)"));
        Assert.Equal(200, PlayerPrefs.GetInt("Coins"));
        Assert.Equal("200", game.CoinsText.text);
        Assert.True(level.menu.ComletetLevelPanel.activeSelf);
    }

    [Fact]
    public void AMultiStopDropClosesTheDoorAndDrivesOn()
    {
        game.DropMultiStop = true;
        Engine.Frame();
        game.DropPassenger(0);
        Engine.Run(4.1f);
        Assert.False(level.Driving);
        BusLevel.Until(() => level.Driving);
        // With DropMultiStop the bus drives on after the drop and the level is not completed.
        Assert.False(level.menu.ComletetLevelPanel.activeSelf);
    }

    [Fact]
    public void StopOneDropsItsOwnGroupAndEndsTheLevel()
    {
        game.DropMultiStop = true;
        game.PassengersDropExtra1 = new[] { BusLevel.Passenger("Last", 0, 0, false) };
        Engine.Frame();
        game.DropPassenger(1);
        Engine.Run(2.1f);
        Assert.NotNull(GameObject.Find("Last(Clone)"));
        Assert.Null(GameObject.Find("DropPassenger0(Clone)"));
        // Stop 1 drops its own group instead of stop 0's and completes the level even with
        // DropMultiStop set.
        Assert.True(level.menu.ComletetLevelPanel.activeSelf);
    }

    [Fact]
    public void SwitchingBetweenOnFootAndDriving()
    {
        Engine.Frame();
        RCC_CarControllerV3 car = level.bus.GetComponent<RCC_CarControllerV3>();
        Rigidbody body = level.bus.GetComponent<Rigidbody>();
        game.SwitchToTPC();
        Assert.False(car.enabled || level.rccCamera.activeSelf || game.RccContols.activeSelf);
        Assert.True(level.tpc.activeSelf && game.TPCControls.activeSelf);
        Assert.Equal(RigidbodyConstraints.FreezeAll, body.constraints);
        game.SwitchToCar();
        Assert.True(car.enabled && level.rccCamera.activeSelf && game.RccContols.activeSelf);
        Assert.False(level.tpc.activeSelf || game.TPCControls.activeSelf);
        Assert.Equal(RigidbodyConstraints.None, body.constraints);
        // With the bus collider switched off beforehand, SwitchToBus still has to leave the level
        // Driving with the car controls shown.
        level.busCollider.SetActive(false);
        game.SwitchToTPC();
        game.SwitchToBus();
        Assert.True(level.Driving && game.RccContols.activeSelf);
        Assert.False(level.tpc.activeSelf || game.TPCControls.activeSelf);
    }
}
