/*
 * Plays a turn animation on the object tagged DriverAnim, then one second later plays that clip
 * backwards; when IsCar is set, neither turn does anything.
 */
using UnityEngine;
using System.Collections;

public class playturnanimdummydriver : MonoBehaviour {
    GameObject Driver;
    public bool IsCar;
	// Use this for initialization
	void Start () {
        // Driver is looked up only here, so Turnleft and TurnRight need Start to have run first.
        Driver = GameObject.FindGameObjectWithTag("DriverAnim");
    }

    public void Turnleft()
    {
        if (!IsCar)
        {
            Driver.GetComponent<Animation>()["turn left"].speed = 1.0F;
            Driver.GetComponent<Animation>().Play("turn left");
            StartCoroutine(ReverTurnLeft());
        }
    }
    public void TurnRight()
    {
        if (!IsCar)
        {
            Driver.GetComponent<Animation>()["turn right"].speed = 1.0F;
            Driver.GetComponent<Animation>().Play("turn right");
            StartCoroutine(ReverTurnRight());
        }
    }
    IEnumerator ReverTurnLeft()
    {
        yield return new WaitForSeconds(1);
        // A negative speed makes the same clip run in reverse.
        Driver.GetComponent<Animation>()["turn left"].speed = -1.0F;
        Driver.GetComponent<Animation>().Play("turn left");

    }
    IEnumerator ReverTurnRight()
    {
        yield return new WaitForSeconds(1);
        Driver.GetComponent<Animation>()["turn right"].speed = -1.0F;
        Driver.GetComponent<Animation>().Play("turn right");

    }
}
