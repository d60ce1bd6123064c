/*
 * When the bus collider enters this trigger it either shows the instruction panel or, if gotit is
 * set, shows the got-it message and completes the level five seconds later.
 */
using UnityEngine;
using System.Collections;

public class IntructCollider : MonoBehaviour {
	public GameObject IntructionPanel;
	public GameObject GotIt;
	public bool gotit;
	bool once = true;
	void OnTriggerEnter(Collider other){
		if(other.gameObject.tag == "BusCollider" && !gotit){
			IntructionPanel.SetActive (true);
			}
		else if (other.gameObject.tag == "BusCollider" && gotit) {
			GotControls ();
			
		}
	}
	public void GotControls(){
		GotIt.SetActive (true);
		StartCoroutine (WaitToCloseMeassge ());

	}
	IEnumerator WaitToCloseMeassge(){
		yield return new WaitForSeconds(5);
		// once keeps repeated GotControls calls from completing the level more than once.
		if (once) {
			GotIt.SetActive (false);
			GameObject.FindGameObjectWithTag ("GamePlayController").GetComponent<GamplayManuManager>().LevelComplete();
			once = false;
		}



	}


}
