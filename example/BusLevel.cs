// The engine's part for one bus level: builds the level's objects in code, the way the scripts
// look them up (tags, and the fields a scene would set), as the level's scene would in Unity.
using UnityEngine;
using UnityEngine.AI;
using UnityEngine.UI;

public class BusLevel
{
    public GameObject controller, bus, busCollider, door, doorSound, passengerCamera, doorCamera, rccCamera, goal, doorUp, tpc, spawn, seated, kgf, slider;
    public GamePlayController game;
    public GamplayManuManager menu;
    public GameObject[] passengers;

    /// <summary>
    /// Sets the position before parenting, and SetParent keeps the world position, so x and z are
    /// world coordinates and y is always 0.
    /// </summary>
    public static GameObject Make(string name, string tag = "Untagged", GameObject parent = null, float x = 0, float z = 0)
    {
        GameObject made = new GameObject(name) { tag = tag };
        made.transform.position = new Vector3(x, 0, z);
        if (parent != null) made.transform.SetParent(parent.transform);
        return made;
    }

    // A passenger, or with active false a passenger prefab to clone.
    public static GameObject Passenger(string name, float x, float z, bool active = true)
    {
        GameObject passenger = Make(name, "Untagged", null, x, z);
        passenger.AddComponent<Animator>();
        passenger.AddComponent<NavMeshAgent>();
        // An inactive passenger is skipped by tag and name lookups, but Instantiate still gives an
        // active clone of it.
        passenger.SetActive(active);
        return passenger;
    }

    /// <summary>
    /// Names run name0, name1 and so on, one unit apart along x: Group("Passenger", 3, 10) places
    /// Passenger0, 1 and 2 at x 10, 11 and 12.
    /// </summary>
    public static GameObject[] Group(string name, int count, float x)
    {
        GameObject[] group = new GameObject[count];
        for (int i = 0; i < count; i++) group[i] = Passenger(name + i, x + i, 0);
        return group;
    }

    public BusLevel()
    {
        controller = Make("GamePlayController", "GamePlayController");
        menu = controller.AddComponent<GamplayManuManager>();
        menu.StartInstructionPanel = Make("StartInstructionPanel");
        menu.ComletetLevelPanel = Make("ComletetLevelPanel");
        menu.GameOverPanel = Make("GameOverPanel");
        menu.PausePanel = Make("PausePanel");
        menu.LoadingPanel = Make("LoadingPanel");
        slider = Make("Slider", "Untagged", menu.LoadingPanel);
        slider.AddComponent<Slider>();
        menu.RccControls = Make("RccControls");
        menu.TPCControls = Make("TPCControls");

        bus = Make("Bus", "Bus");
        bus.AddComponent<RCC_CarControllerV3>();
        bus.AddComponent<Rigidbody>();
        busCollider = Make("BusCollider", "BusCollider", bus);
        busCollider.AddComponent<BoxCollider>();
        door = Make("DoorAnim", "DoorAnim", bus, 1, 0);
        door.AddComponent<Animation>();
        doorSound = Make("DoorSound", "DoorSound", bus);
        doorSound.AddComponent<AudioSource>();
        seated = Make("BusPassengers", "BusPassengers", bus);
        spawn = Make("PassengerSpawn", "PassengerSpawn", bus, 1, 0);
        doorUp = Make("DoorUpPoint", "DoorUpPoint", bus, 1, 0);
        Make("DoorDownPoint", "DoorDownPoint", bus, 2, 0);
        passengerCamera = Make("PassCam", "PassCam");
        doorCamera = Make("DoorCam", "DoorCam");
        rccCamera = Make("RccCamera");
        goal = Make("PassNaveMesh", "PassNaveMesh", null, 3, 0);
        tpc = Make("TPC", "TPC", null, 5, 5);
        kgf = Make("KGF", "KGF");
        passengers = Group("Passenger", 3, 10);

        game = controller.AddComponent<GamePlayController>();
        game.IsnotTraining = true;
        game.PassengersPick = passengers;
        game.PassengersPickExtra1 = new GameObject[0];
        game.PassengersPickExtra2 = new GameObject[0];
        // These are inactive templates. Program finds their clones as "DropPassenger0(Clone)" and
        // "DropPassenger1(Clone)".
        game.PassengersDrop = new[] { Passenger("DropPassenger0", 0, 0, false), Passenger("DropPassenger1", 0, 0, false) };
        game.PassengersDropExtra1 = new GameObject[0];
        game.RccContols = menu.RccControls;
        game.TPCControls = menu.TPCControls;
        game.RccCamera = rccCamera;
        game.CoinsText = Make("CoinsText").AddComponent<Text>();
        // What training finds on its fields rather than by tag.
        game.Bus = bus;
        game.TPC = tpc;
        game.PassengerCamera = passengerCamera;
        game.DoorCamera = doorCamera;
        game.doorAnim = door;
        game.goal = goal.transform;
        game.DoorUpPoint = doorUp.transform;
    }

    /// <summary>
    /// True only while the car controller, the RCC camera and the bus collider are all on. Program
    /// waits on this to know the pick-up has ended.
    /// </summary>
    public bool Driving => bus.GetComponent<RCC_CarControllerV3>().enabled && rccCamera.activeSelf && busCollider.activeSelf;

    // Runs frames until done holds, for at most a minute of play.
    public static void Until(System.Func<bool> done)
    {
        // 3000 frames in a minute is 50 frames a second. At the limit it returns without a word,
        // so a caller that needs done must test it again.
        for (int i = 0; i < 3000 && !done(); i++) Engine.Frame();
    }
}
