/*
 * Shows each listed brake zone in the editor as a translucent red box matching its BoxCollider.
 */
using UnityEngine;
using System.Collections.Generic;

[AddComponentMenu("BoneCracker Games/Realistic Car Controller/AI/Brake Zones Container")]
public class RCC_AIBrakeZonesContainer : MonoBehaviour {

	public List<Transform> brakeZones = new List<Transform>();		// Brake zones list.

	// Draws brake zones.
	void OnDrawGizmos(){

		// Looping all brake zones.
		for (int i = 0; i < brakeZones.Count; i++) {

			// The zone's matrix places the origin-centred cube at its position, rotation and
			// scale.
			Gizmos.matrix = brakeZones [i].transform.localToWorldMatrix;
			Gizmos.color = new Color (1f, 0f, 0f, 0.25f);

			Vector3 size = brakeZones [i].GetComponent<BoxCollider> ().size;
			Gizmos.DrawCube (Vector3.zero, size);

		}

	}

}
