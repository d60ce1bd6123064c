// Stand-in for Realistic Car Controller, a paid Unity asset that no registry serves: the car's
// controller, which the scripts only switch on and off, and the camera that picks the car the
// player drives.
using UnityEngine;

public class RCC_CarControllerV3 : MonoBehaviour { }

public class RCC_Camera : MonoBehaviour
{
    public RCC_CarControllerV3[] cars;
    // The car the camera follows and the player drives.
    public RCC_CarControllerV3 playerCar;

    public void CarSwitch(int index)
    {
        playerCar = cars[index];
        for (int i = 0; i < cars.Length; i++) cars[i].enabled = i == index;
    }
}
