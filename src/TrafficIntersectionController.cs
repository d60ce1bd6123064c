/*
 * Cycles right of way around an intersection's road sides. Every SignalSwitchingTime seconds one
 * side, in index order, is set to AllowAll and the rest to StopAll. Each side's light shows yellow
 * for one second before turning green or red. RoadSides, RedLights, YellowLights and GreenLights
 * are parallel arrays indexed by side.
 */
using UnityEngine;
using System.Collections;

public class TrafficIntersectionController : MonoBehaviour {

    public int SignalSwitchingTime;
    public GameObject[] RoadSides;
    public GameObject[] RedLights;
    public GameObject[] YellowLights;
    public GameObject[] GreenLights;
    private int Switcher;

	void Start ()
    {
        Switcher = 0;

        // The first tick runs at once and then repeats every SignalSwitchingTime seconds.
        InvokeRepeating("TrafficUpdater", 0, SignalSwitchingTime);

	}

    void TrafficUpdater ()
    {

        for (int i = 0; i < RoadSides.Length; i++)
        {
            // With three sides, successive ticks give green to side 0, 1, 2, then 0 again.
            if (Switcher == i)
            {
                // The traffic state changes at once, while the light lags a second behind on
                // yellow.
                RoadSides[i].GetComponent<RoadTrafficControl>().States = RoadTrafficControl.TrafficState.AllowAll;
                YellowToGreen(i);
                
            }

            else
            {
                RoadSides[i].GetComponent<RoadTrafficControl>().States = RoadTrafficControl.TrafficState.StopAll;                
                // Sides that are already red also show a second of yellow on each tick.
                YellowToRed(i);
            }
           
        }

        Switcher++;
        // Wraps the index so it stays within RoadSides.
        Switcher %= RoadSides.Length;

    }

    //Traffic Lights 

    void YellowToGreen (int j)
    {
        YellowLights[j].SetActive(true);
        RedLights[j].SetActive(false);
        GreenLights[j].SetActive(false);
        StartCoroutine(Green(j));
    }

    void YellowToRed (int j)
    {
        YellowLights[j].SetActive(true);
        GreenLights[j].SetActive(false);
        RedLights[j].SetActive(false);
        StartCoroutine(Red(j));
    }

    IEnumerator Red (int j)
    {
        yield return new WaitForSeconds(1);
        RedLights[j].SetActive(true);
        YellowLights[j].SetActive(false);
        GreenLights[j].SetActive(false);
    }

    IEnumerator Green (int j)
    {
        yield return new WaitForSeconds(1);
        GreenLights[j].SetActive(true);
        YellowLights[j].SetActive(false);
        RedLights[j].SetActive(false);
    }
}
