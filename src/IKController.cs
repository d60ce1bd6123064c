/*
 * Pins the animated character's hands to two target transforms and turns its head toward a third
 * during the IK pass.
 */
using UnityEngine;

public class IKController : MonoBehaviour {

    public Transform LeftHand;
    public Transform RightHand;
    public Transform Head;
    

    void Start () {
	
	}
	
	void Update () {
	
	}

    /// <summary>
    /// Unity calls this only for Animator layers with IK Pass enabled; the full weights let the
    /// targets override the animation completely.
    /// </summary>
    void OnAnimatorIK ()
    {

        GetComponent<Animator>().SetIKPositionWeight(AvatarIKGoal.LeftHand, 1);
        GetComponent<Animator>().SetIKPosition(AvatarIKGoal.LeftHand, LeftHand.position);
        GetComponent<Animator>().SetIKRotationWeight(AvatarIKGoal.LeftHand, 1);
        GetComponent<Animator>().SetIKRotation(AvatarIKGoal.LeftHand, LeftHand.rotation);

        GetComponent<Animator>().SetIKPositionWeight(AvatarIKGoal.RightHand, 1);
        GetComponent<Animator>().SetIKPosition(AvatarIKGoal.RightHand, RightHand.position);
        GetComponent<Animator>().SetIKRotationWeight(AvatarIKGoal.RightHand, 1);
        GetComponent<Animator>().SetIKRotation(AvatarIKGoal.RightHand, RightHand.rotation);

        // The arguments are overall, body, head, eyes and clamp weight; a clamp of 0 puts no limit
        // on how far the look turns.
        GetComponent<Animator>().SetLookAtWeight(1, 1, 1, 1, 0f);
        GetComponent<Animator>().SetLookAtPosition(Head.position);
       
    }
}
