using UnityEngine;

/// <summary>
/// Trigger volume on one road side, used to hold or release vehicles while its state is StopAll or
/// AllowAll.
/// </summary>
public class RoadTrafficControl : MonoBehaviour {

    public enum TrafficState
    {
        StopAll,
        AllowAll,
        Empty       
    }
    public TrafficState States;

    private GameObject CurrentVehicle;
    private bool VehicleDetected;

    void Start () {
        
        VehicleDetected = false;
        InvokeRepeating("TrafficUpdater", 2f, 1f);

	}
   
    void OnTriggerEnter (Collider other)
    {
        // Only vehicles arriving while the light is StopAll are held. The collider's root must
        // have TrafficAIRealistic, or this throws.
        if (other.tag == "Vehicle" && States == TrafficState.StopAll)
        {
            other.transform.root.GetComponent<TrafficAIRealistic>().trafficStop = true;
            VehicleDetected = true;
            // Only the last held vehicle is remembered, so an earlier car waiting here is released
            // only when it leaves the trigger.
            CurrentVehicle = other.gameObject;
        }
    }

    void OnTriggerExit (Collider other)
    {
        if (other.tag == "Vehicle")
        {
            other.transform.root.GetComponent<TrafficAIRealistic>().trafficStop = false;
        }

    }

    void TrafficUpdater ()
    {
        // Once a vehicle has been detected, this keeps clearing its stop flag every second while
        // AllowAll lasts, and VehicleDetected is never reset.
        if (States == TrafficState.AllowAll && VehicleDetected)
        {
            CurrentVehicle.transform.root.GetComponent<TrafficAIRealistic>().trafficStop = false;
        }
    }



}
