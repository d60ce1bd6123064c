/*
 * Counts cars reported as parked and calls LevelComplete on GamplayManuManager when the count
 * equals TotalCars.
 */
using UnityEngine;

public class CarFinished : MonoBehaviour {
    public int TotalCars;
    int cars;
    public void ReiceivedParkedCars()
    {
        cars = cars + 1;
        if (cars==TotalCars)
        {
            GameObject.FindGameObjectWithTag("GamePlayController").GetComponent<GamplayManuManager>().LevelComplete();
        }
    }
}
