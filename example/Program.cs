// Starts one bus level on the Unity stand-in and plays it as a player would: a pick-up at the
// stop, then a drop-off, to the level complete panel.
using System;
using System.Linq;
using UnityEngine;

class Program
{
    static void Show(string moment, BusLevel level)
    {
        GamplayManuManager m = level.menu;
        GameObject[] panels = { m.StartInstructionPanel, m.ComletetLevelPanel, m.GameOverPanel, m.PausePanel, m.LoadingPanel, m.RccControls, m.TPCControls };
        Console.WriteLine(moment + ": shown " + string.Join(", ", panels.Where(p => p.activeSelf).Select(p => p.name)) + "; coins " + level.game.CoinsText.text);
    }

    static void Main()
    {
        // Keeps the scripts' log lines out of the output, so only the lines below are printed.
        Debug.unityLogger.logEnabled = false;
        BusLevel level = new BusLevel();
        // Runs one frame first, so the level's scripts have run once before the panels are
        // printed.
        Engine.Frame();
        Show("Level start", level);
        level.menu.StartGame();
        Show("Game started", level);

        level.game.PickPassenger(0);
        Engine.Run(2.5f);
        Console.WriteLine("Door open: passengers walking to the bus");
        BusLevel.Until(() => level.Driving);
        Show("Passengers picked up, door closed, driving", level);

        level.game.DropPassenger(0);
        BusLevel.Until(() => level.menu.ComletetLevelPanel.activeSelf);
        // Spawned drop passengers carry the "(Clone)" suffix. One that is not found prints as an
        // empty entry.
        Console.WriteLine("Passengers dropped off: " + string.Join(", ", level.game.PassengersDrop.Select(p => GameObject.Find(p.name + "(Clone)")?.name)));
        Show("Level complete", level);
        Console.WriteLine("Progress saved: levelReachedPractice " + PlayerPrefs.GetInt("levelReachedPractice") + ", coins " + PlayerPrefs.GetInt("Coins"));
    }
}
