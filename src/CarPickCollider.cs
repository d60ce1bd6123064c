/*
 * Shows CarSwitchButton while an object tagged TPC is inside this trigger and hides it on exit.
 * CallCarSwitch asks RCC_Camera to switch to car CarIndex, then disables this pickup and the
 * button.
 */
using UnityEngine;

public class CarPickCollider : MonoBehaviour {
    bool IsStay;
    public GameObject CarSwitchButton;
    public int CarIndex;
    public int totalcars=4;
    // Use this for initialization
    void Start () {
		
	}
    private void OnTriggerEnter(Collider Other)
    {
        if (Other.gameObject.tag=="TPC")
        {
            IsStay = true;
           
        }
    }
    private void OnTriggerExit(Collider Other)
    {
        if (Other.gameObject.tag == "TPC" )
        {
            IsStay = false;
            CarSwitchButton.SetActive(false);
          
        }
    }
    public void CallCarSwitch()
    {
        GameObject.FindGameObjectWithTag("RRCCamera").GetComponent<RCC_Camera>().CarSwitch(CarIndex);
        gameObject.SetActive(false);
        CarSwitchButton.SetActive(false);

    }
    // Update is called once per frame
    void Update () {
        if (IsStay)
        {
            // Set every frame while IsStay holds, so the button comes back even if something else
            // hid it.
            CarSwitchButton.SetActive(true);
        }
	}
}
