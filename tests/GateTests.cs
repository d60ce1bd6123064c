/*
 * Tests gate-by-gate progress: three gates, each with an arch renderer and an icon, must be
 * entered in order by a Player or PlayerCar, and only after the last one does a level-clear object
 * show.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class GateTests : EngineTest
{
    CheckPoints gates;
    Checkpoint[] gate;
    Material green = new Material(), red = new Material();

    public GateTests()
    {
        gates = Make("Gates").AddComponent<CheckPoints>();
        gates.levelClear = Make("LevelClear");
        gates.greenMaterial = green;
        gates.RedMaterial = red;
        gate = new Checkpoint[3];
        for (int i = 0; i < gate.Length; i++)
        {
            gate[i] = Make("Gate" + i, "Untagged", gates.gameObject).AddComponent<Checkpoint>();
            Make("Arch", "Untagged", gate[i].gameObject).AddComponent<MeshRenderer>();
        }
        gates.checkPoints = gate.Select(g => g.gameObject).ToArray();
        gates.checkPointsIcons = gate.Select(g => Make("Icon").AddComponent<Image>().gameObject).ToArray();
    }

    /// <summary>
    /// A gate counts as open only when its arch shows the green instance and its clearCheckPoint
    /// flag is set.
    /// </summary>
    bool Green(int i) { return gate[i].GetComponentInChildren<MeshRenderer>().material == green && gate[i].clearCheckPoint; }
    Color Icon(int i) { return gates.checkPointsIcons[i].GetComponent<Image>().color; }
    void Enter(int i, string tag) { gate[i].gameObject.SendMessage("OnTriggerEnter", Touch(tag)); }

    [Fact]
    public void GatesArePassedInOrderToTheLevelClear()
    {
        Engine.Frame();
        Assert.True(Green(0) && !Green(1) && !Green(2));
        Assert.Equal(Color.green, Icon(0));
        // Entering gate 1 out of order, or gate 0 with a Vehicle tag, leaves gate 0 as the only
        // open gate.
        Enter(1, "Player");
        Enter(0, "Vehicle");
        Assert.True(Green(0));
        Enter(0, "Player");
        // Passing a gate closes it, opens the next, colours that icon green and hides the passed
        // icon.
        Assert.True(!Green(0) && Green(1) && !Green(2));
        Assert.Equal(Color.green, Icon(1));
        Assert.False(gates.checkPointsIcons[0].activeSelf);
        // A PlayerCar tag passes gate 1 too, but the level clear waits for the last gate.
        Enter(1, "PlayerCar");
        Assert.False(gates.levelClear.activeSelf);
        Enter(2, "Player");
        Assert.True(gates.levelClear.activeSelf);
        Assert.False(Green(2) || gates.checkPointsIcons[2].activeSelf);
        gates.levelClear.SetActive(false);
        // After the last gate nothing reopens, so repeated entries change nothing.
        Enter(2, "Player");
        Enter(0, "Player");
        Assert.False(gates.levelClear.activeSelf || Green(0) || Green(1) || Green(2));
    }

    [Fact]
    public void ALastCheckPointShowsItsOwnLevelClear()
    {
        gate[1].LastCheckPoint = true;
        gate[1].ActiveLevelClear = Make("OwnClear");
        Engine.Frame();
        Assert.False(gate[1].ActiveLevelClear.activeSelf);
        Enter(1, "Player");
        Assert.False(gate[1].ActiveLevelClear.activeSelf);
        Enter(0, "Player");
        Enter(1, "Player");
        // A LastCheckPoint gate reached in order shows its own clear object, leaving the shared
        // one hidden.
        Assert.True(gate[1].ActiveLevelClear.activeSelf);
        Assert.False(gates.levelClear.activeSelf);
    }
}
