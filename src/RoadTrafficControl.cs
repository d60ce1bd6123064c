/*
 * Holds vehicles at one approach to an intersection. While set to StopAll, each Vehicle-tagged
 * collider entering the trigger gets its stop flag set and is remembered. A repeating timer
 * releases the remembered vehicles once the state becomes AllowAll, which
 * TrafficIntersectionController sets.
 */
using System.Collections.Generic;
using UnityEngine;

public class RoadTrafficControl : MonoBehaviour {

    public enum TrafficState
    {
        StopAll,
        AllowAll,
        Empty       
    }
    public TrafficState States;

    private List<GameObject> CurrentVehicles = new List<GameObject>();

    void Start () {
        
        // The first check comes after 2 s and then every 1 s, so a release can lag a state change
        // by up to a second.
        InvokeRepeating("TrafficUpdater", 2f, 1f);

	}
   
    void OnTriggerEnter (Collider other)
    {
        if (other.tag == "Vehicle" && States == TrafficState.StopAll)
        {
            // The tagged collider's root object must carry TrafficAIRealistic, or GetComponent
            // returns null and the assignment throws.
            other.transform.root.GetComponent<TrafficAIRealistic>().trafficStop = true;
            CurrentVehicles.Add(other.gameObject);
        }
    }

    void OnTriggerExit (Collider other)
    {
        if (other.tag == "Vehicle")
        {
            // Exit clears the flag in either state, so a vehicle driving out of the zone is
            // released at once.
            other.transform.root.GetComponent<TrafficAIRealistic>().trafficStop = false;
        }

    }

    void TrafficUpdater ()
    {
        // On the first AllowAll tick every held vehicle still in the scene is released, and the
        // list starts again empty.
        if (States == TrafficState.AllowAll && CurrentVehicles.Count > 0)
        {
            foreach (GameObject vehicle in CurrentVehicles)
            {
                // Unity's null check skips vehicles destroyed since they were added.
                if (vehicle != null)
                {
                    vehicle.transform.root.GetComponent<TrafficAIRealistic>().trafficStop = false;
                }
            }
            CurrentVehicles.Clear();
        }
    }



}
