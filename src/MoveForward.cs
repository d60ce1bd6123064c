/*
 * Empty component: Start and Update run but do no work.
 */
using UnityEngine;

public class MoveForward : MonoBehaviour {

    void Start () {
	
	}
    void Update () {

	}
}
