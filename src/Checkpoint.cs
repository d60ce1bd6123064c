/*
 * Trigger for a single checkpoint: while active, a Player or PlayerCar entering either reports to
 * the parent CheckPoints or, if marked last, shows the level-clear object.
 */
using UnityEngine;

public class Checkpoint : MonoBehaviour
{
    public bool clearCheckPoint = false;
    public bool LastCheckPoint;
    public GameObject ActiveLevelClear;
    // Start is called before the first frame update
    void Start()
    {
        // Only the last checkpoint hides this object at start, since only it shows it again on
        // entry.
        if(LastCheckPoint)
        {
            ActiveLevelClear.SetActive(false);
        }
           
    }

    // Update is called once per frame
    void Update()
    {
        
    }
  
    private void OnTriggerEnter(Collider other)
    {
        Debug.Log(other.gameObject.name);
        if (clearCheckPoint)
        {
            if (other.gameObject.tag == "Player" || other.gameObject.tag == "PlayerCar")
            {
                if (!LastCheckPoint)
                {
                    gameObject.GetComponentInParent<CheckPoints>().CheckPointsEnter();
                    // Also cleared here, so this checkpoint stops reporting even when
                    // CheckPointsEnter returns early.
                    clearCheckPoint = false;
                }
                else
                {
                    ActiveLevelClear.SetActive(true);
                }
                
            }
                
            

        }
        
    }

}
