/*
 * One second after Start, every Rigidbody on this object and its children becomes kinematic.
 */
using UnityEngine;

public class RagdollScript : MonoBehaviour {
    Component[] rigidBodies;
    void Start () {
        // Invoke finds RagdOff by name, so renaming it breaks this.
        Invoke("RagdOff", 1f);
	
	}
	void Update () {
	}



void RagdOff () {

        rigidBodies = GetComponentsInChildren<Rigidbody>();

        foreach (Rigidbody com in rigidBodies)
        {

            com.isKinematic = true;
        }
    }
}
