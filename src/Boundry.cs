/*
 * Fails the level when an object tagged BusCollider or Player enters this trigger, using the
 * GamePlayController-tagged manager.
 */
using UnityEngine;

public class Boundry : MonoBehaviour
{
    private void OnTriggerEnter(Collider Other)
    {
        if (Other.gameObject.tag == "BusCollider" || Other.gameObject.tag == "Player")
        {
            GameObject.FindGameObjectWithTag("GamePlayController").GetComponent<GamplayManuManager>().LevelFailed();
        }
    }
}
