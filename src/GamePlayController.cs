/*
 * Runs a bus level's passenger stops, switching between the bus and a third-person character,
 * moving cameras, playing door animations and awarding coins saved in PlayerPrefs under "Coins". A
 * pickup runs PickPassenger, then after two seconds PickPassengerCameraWaite sends passengers
 * walking to goal and freezes the bus; Update moves arrivals toward the door and starts CloseDoor,
 * which chains to WaitForBusStart and SwitchToBus. A drop runs DropPassenger, then
 * PassengerDropWaite spawns drop passengers one at a time and either completes the level or closes
 * the door for another stop. IsnotTraining chooses between one passenger and whole passenger
 * arrays.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;
using KGFUtils.Settings;
using VacuumShaders.TerrainToMesh;

public class GamePlayController : MonoBehaviour {
	//Bool
	public bool IsTPCStart;
	/// <summary>
	/// When true, finishing a drop closes the door and returns to driving instead of completing the
	/// level; PassengerDropWaite clears it at bus stop 1.
	/// </summary>
	public bool DropMultiStop;
	//Gmae Objects
	public GameObject[] PassengersDrop;
	public GameObject[] PassengersDropExtra1;
	public GameObject Bus;
	public GameObject TPC;
	public GameObject RccContols;
	public GameObject TPCControls;
	public GameObject RccCamera;
	public GameObject DoorCamera;
	public GameObject PassengerCamera ;
	//
	public Transform goal ;
	public bool IsMove ;
	public GameObject [] PassengersPick;
	public GameObject[] PassengersPickExtra1;
	public GameObject[] PassengersPickExtra2;
	private GameObject BusCollider;
	public GameObject doorAnim;
	//Transform
	public Transform DoorUpPoint;
	public Transform DoorDownPoint;
	//
	private bool drop ;
	private bool IsdoorClosed ;
	public bool IsWaitAtStart;
	public bool IsnotTraining;
	private GameObject PassengerSpwanPoint;
	/// <summary>
	/// Index of the next drop passenger to spawn; reset by DropPassenger and at bus stop 1,
	/// advanced once per spawn.
	/// </summary>
	int PassNoToDrop;
	//
	public Text CoinsText;
	private int Coins;
	private GameObject SettingPassengers;
	/// <summary>
	/// Lets Update start CloseDoor only once per non-training pickup; PickPassengerCameraWaite
	/// re-arms it for bus stops 1 and 2.
	/// </summary>
	bool once=true;
	// Use this for initialization
	void Start () {
		if (IsnotTraining) {
			Coins = PlayerPrefs.GetInt ("Coins");
			CoinsText.text = Coins.ToString ();
			RccContols.SetActive (true);
			RccCamera.SetActive (true);
			PassengerCamera = GameObject.FindGameObjectWithTag ("PassCam");
			DoorCamera = GameObject.FindGameObjectWithTag ("DoorCam");
			doorAnim = GameObject.FindGameObjectWithTag ("DoorAnim");
			Bus = GameObject.FindGameObjectWithTag ("Bus");
			goal = GameObject.FindGameObjectWithTag ("PassNaveMesh").transform;
			DoorUpPoint = GameObject.FindGameObjectWithTag ("DoorUpPoint").transform;
			DoorDownPoint = GameObject.FindGameObjectWithTag ("DoorDownPoint").transform;
			TPC = GameObject.FindGameObjectWithTag ("TPC");
			PassengerSpwanPoint = GameObject.FindGameObjectWithTag ("PassengerSpawn");
			// The seated passengers stay hidden until CloseDoor shows them after a pickup, and
			// PassengerDropWaite hides them again when a drop begins.
			SettingPassengers = GameObject.FindGameObjectWithTag ("BusPassengers");
			SettingPassengers.SetActive (false);

		} 
		if (!IsnotTraining) {
			if (IsTPCStart) {
				SwitchToTPC ();
			} else {

				Bus.SetActive (true);
				TPC.SetActive (false);
				RccCamera.SetActive (true);
			}

		}

		BusCollider = GameObject.FindGameObjectWithTag("BusCollider");
		// In training the single passenger's agent is held still until the pickup sends it to
		// goal.
		if (PassengersPick[0] != null && !IsnotTraining) {
			PassengersPick [0].GetComponent<UnityEngine.AI.NavMeshAgent> ().isStopped = true;
		}


		PassengerCamera.SetActive(false);
		DoorCamera.SetActive (false);
		// Level 17 shows the seated passengers from the start.
		if (Application.loadedLevel == 17) {
			SettingPassengers.SetActive (true);
		}
	}
	//switch to different vehicle 
	public void SwitchToTPC(){

		// turnoff all camera
			RccCamera.SetActive(false);
			PassengerCamera.SetActive(false);
		DoorCamera.SetActive (false);
		//curr vehicle
		Bus.GetComponent<RCC_CarControllerV3>().enabled = false;
		// Freezing every axis keeps the parked bus from moving while the character is controlled.
		Bus.GetComponent<Rigidbody>().constraints = RigidbodyConstraints.FreezeAll;

		TPC.SetActive(true);
		RccContols.SetActive(false);
		TPCControls.SetActive(true);


	}
	public void SwitchToCar(){

		//turnoff all camera
		RccCamera.SetActive(true);
		PassengerCamera.SetActive(false);
		//enable curr vehicle
		Bus.GetComponent<RCC_CarControllerV3>().enabled = true;
		Bus.GetComponent<Rigidbody>().constraints = RigidbodyConstraints.None;
		Bus.SetActive(true);
		if (TPC != null) {
			TPC.SetActive (false);
		}
		RccContols.SetActive(true);
		TPCControls.SetActive(false);

	}
	/// <summary>
	/// Differs from SwitchToCar by reactivating BusCollider, which PickPassengerCameraWaite turns
	/// off while passengers board.
	/// </summary>
	public void SwitchToBus(){
		RccCamera.SetActive(true);
		PassengerCamera.SetActive(false);
		BusCollider.SetActive (true);
		Bus.GetComponent<RCC_CarControllerV3>().enabled = true;
		Bus.GetComponent<Rigidbody>().constraints = RigidbodyConstraints.None;
		Bus.SetActive(true);
		if (TPC != null) {
			TPC.SetActive (false);
		}
		RccContols.SetActive(true);
		TPCControls.SetActive(false);

	}

	//pick and drop 
	public void PickPassenger(int BusStop){
		//enable door camera
		DoorCamera.SetActive(true);
		 GameObject.FindGameObjectWithTag("DoorSound").GetComponent<AudioSource>().Play();
		//disable curr cameras
		RccCamera.SetActive(false);
	
		//open door
		doorAnim.GetComponent<Animation>()["OpenDoor"].speed = 0.1f;
		doorAnim.GetComponent<Animation>().Play("OpenDoor");
		//start coroutine
		StartCoroutine(PickPassengerCameraWaite(BusStop));

	}

	IEnumerator PickPassengerCameraWaite(int BusStop){

		yield return new WaitForSeconds (2);
		PassengerCamera.SetActive(true);
		DoorCamera.SetActive (false);
		//move bot in running
		if (!IsnotTraining) {
			PassengersPick[0].GetComponent<Animator> ().SetBool ("Walk", true);
			PassengersPick [0].GetComponent<UnityEngine.AI.NavMeshAgent> ().isStopped = false;
			UnityEngine.AI.NavMeshAgent agent = PassengersPick [0].GetComponent<UnityEngine.AI.NavMeshAgent> ();
			agent.destination = goal.position;
		}
		//
		if (IsnotTraining) {
			// Bus stops 1 and 2 swap in the extra passenger sets and re-arm the door-close guards
			// so Update can close the door again; any other stop number reuses the current array.
			if (BusStop == 1) {
				PassengersPick = PassengersPickExtra1;
				once = true;
				IsdoorClosed = false;
			}
			if (BusStop == 2) {
				PassengersPick = PassengersPickExtra2;
				once = true;
				IsdoorClosed = false;
			}
			for (int i = 0; i < PassengersPick.Length; i++) {
				PassengersPick [i].GetComponent<Animator> ().SetBool ("Walk", true);
				PassengersPick [i].GetComponent<UnityEngine.AI.NavMeshAgent> ().isStopped = false;
				UnityEngine.AI.NavMeshAgent agent = PassengersPick [i].GetComponent<UnityEngine.AI.NavMeshAgent> ();
				agent.destination = goal.position;
			}
		}
			//freeze car
			Bus.GetComponent<RCC_CarControllerV3>().enabled = false;
		Bus.GetComponent<Rigidbody>().constraints = RigidbodyConstraints.FreezeAll;
		//disable colide
		BusCollider = GameObject.FindGameObjectWithTag("BusCollider");
		BusCollider.SetActive (false);
	
		IsMove = true;


	}
	IEnumerator CloseDoor(){
		// IsdoorClosed, set before the wait, stops Update from starting another close in training.
		IsdoorClosed = true;
		yield return new WaitForSeconds (4);
		if (IsnotTraining) {
			SettingPassengers.SetActive (true);
			Coins = PlayerPrefs.GetInt ("Coins");
			// Each completed pickup adds 200 coins to the saved total and the on-screen count.
			Coins += 200;
			PlayerPrefs.SetInt ("Coins",Coins);
			CoinsText.text = Coins.ToString ();
		}
		//close door
		doorAnim.GetComponent<Animation>()["CloseDoor"].speed=0.1f;
		doorAnim.GetComponent<Animation>().Play("CloseDoor");
		 GameObject.FindGameObjectWithTag("DoorSound").GetComponent<AudioSource>().Play();
		StartCoroutine (WaitForBusStart ());

	}
	// wit to start
	IEnumerator WaitForBusStart(){
		
		yield return new WaitForSeconds (3);
		if (!IsnotTraining) {
			PassengersPick [0].SetActive (false);
		}
		// Shows the start instructions panel held by the GamplayManuManager on this same object
		// before driving resumes.
		if (IsWaitAtStart) {
			GetComponent<GamplayManuManager> ().StartInstructionPanel.SetActive (true);

		}

		SwitchToBus();


	}

	//Drop Passengers
	public void DropPassenger(int BusStop){
		PassNoToDrop = 0;
		//freeze vecicle
		Bus.GetComponent<RCC_CarControllerV3>().enabled = false;
		Bus.GetComponent<Rigidbody>().constraints = RigidbodyConstraints.FreezeAll;
		//door Cam
		DoorCamera.SetActive(true);
		RccCamera.SetActive(true);
		//open door
		doorAnim.GetComponent<Animation>()["OpenDoor"].speed = 0.1f;
		doorAnim.GetComponent<Animation>().Play("OpenDoor");

		StartCoroutine (PassengerDropWaite(BusStop));

	}
	IEnumerator PassengerDropWaite(int BusStop){

		yield return new WaitForSeconds (2);
		// Bus stop 1 switches to the extra drop set, restarts counting and clears DropMultiStop,
		// so that drop always ends with LevelComplete.
		if (BusStop == 1) {
			PassengersDrop = PassengersDropExtra1;
			PassNoToDrop = 0;
			DropMultiStop = false;
		}
		SettingPassengers.SetActive (false);
		//passengeCamera
		PassengerCamera.SetActive(true);
		DoorCamera.SetActive(false);
		drop = true;

		//instantiate passenger
		GameObject inst = Instantiate (PassengersDrop [PassNoToDrop], PassengerSpwanPoint.transform.position, PassengerSpwanPoint.transform.rotation);
		inst.GetComponent<Animator>().SetBool("GoDown",true);
		PassNoToDrop++;
		if (PassNoToDrop == PassengersDrop.Length) {
			Coins = PlayerPrefs.GetInt ("Coins");
			Coins += 200;
			PlayerPrefs.SetInt ("Coins",Coins);
			CoinsText.text = Coins.ToString ();
			//close door
			if (!DropMultiStop) {
				GameObject.FindGameObjectWithTag ("GamePlayController").GetComponent<GamplayManuManager>().LevelComplete();
			} 
			else {
				StartCoroutine (CloseDoor());
			}
		}
		if (PassNoToDrop < PassengersDrop.Length) {
			// The argument 3 is a bus stop number, not a delay: it matches no branch above, so the
			// drop array and count carry over, and each further passenger appears after the
			// two-second wait at the top.
			StartCoroutine (PassengerDropWaite (3)); //timegap
		}



	}
	public void CoinsDisPlay(){
		Coins = PlayerPrefs.GetInt ("Coins");
		PlayerPrefs.SetInt ("Coins",Coins);
		CoinsText.text = Coins.ToString ();

	}

	// Update is called once per frame
	void Update () {
		// Before a drop the passenger camera follows the first pick passenger; once dropping
		// starts it aims at the door.
		if (!drop ) {
			if (PassengersPick [0] != null && !IsnotTraining) {
				PassengerCamera.transform.LookAt (PassengersPick [0].transform);
			}
			if (IsnotTraining) {
				PassengerCamera.transform.LookAt (PassengersPick [0].transform);
			}
		}
		if (drop) {
			PassengerCamera.transform.LookAt (doorAnim.transform);
		}
		if (IsMove) {
			if (!IsnotTraining) {
				float dist = Vector3.Distance (goal.position, PassengersPick [0].transform.position);
				// Within one unit of goal the passenger is stepped 0.02 units per frame toward
				// DoorUpPoint, and its agent is disabled so navigation no longer moves it.
				if (dist < 1) {
					//drop the animation and start going up
					PassengersPick [0].transform.position = Vector3.MoveTowards (PassengersPick [0].transform.position, DoorUpPoint.position, 0.02f);
					PassengersPick [0].GetComponent<Animator> ().SetBool ("GoUp", true);
					PassengersPick [0].GetComponent<UnityEngine.AI.NavMeshAgent> ().enabled = false;
					if (dist < 1) {
						if (!IsdoorClosed) {
							StartCoroutine (CloseDoor ());
						}

					}

				}
			}
			if (IsnotTraining) {
				
				Debug.Log("no of passenger = "+PassengersPick.Length);
				float[] dist2;
                dist2= new float[PassengersPick.Length];
			for (int i = 0; i < PassengersPick.Length; i++) {
					
						dist2 [i] = Vector3.Distance(goal.position, PassengersPick [i].transform.position);

						if (dist2[i] < 1) {
							//drop the animation and start going up
							PassengersPick [i].transform.position = Vector3.MoveTowards (PassengersPick [i].transform.position, DoorUpPoint.position, 0.02f);
							PassengersPick [i].GetComponent<Animator> ().SetBool ("GoUp", true);
							PassengersPick [i].GetComponent<UnityEngine.AI.NavMeshAgent> ().enabled = false;
							if (dist2[i] < 1) {
								// Each boarding passenger is hidden 2.5 seconds after reaching the
								// goal.
								StartCoroutine (MakePassengersInvisible(PassengersPick[i]));
							}

						}
					
				}
				// Only the last passenger in the array decides when the door closes; once limits
				// this to one CloseDoor per pickup.
				if (dist2 [PassengersPick.Length - 1] < 1) {
					if (!IsdoorClosed && once) {
						StartCoroutine (CloseDoor ());
						once = false;
					}
				}
			}
		}



	}
	IEnumerator MakePassengersInvisible(GameObject passenger){
		yield return new WaitForSeconds(2.5f);
		passenger.SetActive(false);
	}
}
