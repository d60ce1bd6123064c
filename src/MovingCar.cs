using UnityEngine;

public class MovingCar : MonoBehaviour {
    public GameObject[] movingPoint;
    // Use this for initialization
    void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
