/*
 * Runs a sequential checkpoint route: Start makes the first checkpoint active, and each Checkpoint
 * trigger calls CheckPointsEnter to advance counter. Each advance greens the next UI icon, hides
 * the previous one, and moves the active flag and green material to the next checkpoint. Reaching
 * the final index shows levelClear and sets stopUpdating, which freezes further progress.
 */
using UnityEngine;
using UnityEngine.UI;

public class CheckPoints : MonoBehaviour
{
    /// <summary>
    /// Ordered route; the entry at index counter is the only checkpoint accepting entries, green
    /// with clearCheckPoint set, while all others are red.
    /// </summary>
    public GameObject[] checkPoints;
    private int counter;
    public Material greenMaterial;
    public Material RedMaterial;
    /// <summary>
    /// Set once the final index is reached; after that, CheckPointsEnter ignores calls.
    /// </summary>
    bool stopUpdating;
    public GameObject levelClear;

    public GameObject[] checkPointsIcons;
    public Material green;
    public Material orange;
    // Start is called before the first frame update
    void Start()
    {
        stopUpdating = false;
        counter = 0;
        levelClear.SetActive(false);
        Debug.Log(checkPoints[counter].GetComponentInChildren<MeshRenderer>());
        // Assumes both arrays are non-empty; the first icon starts green to match checkpoint 0.
        checkPointsIcons[0].GetComponent<Image>().color = Color.green;
        for (int i = 0; i < checkPoints.Length; i++)
        {
            if(i == counter)
            {
                Debug.Log(checkPoints[counter].name);
                checkPoints[i].GetComponent<Checkpoint>().clearCheckPoint = true;

                checkPoints[i].GetComponentInChildren<MeshRenderer>().material = greenMaterial;
            }
            else
            {
                Debug.Log(checkPoints[counter].name);
                checkPoints[i].GetComponent<Checkpoint>().clearCheckPoint = false;
                checkPoints[i].GetComponentInChildren<MeshRenderer>().material = RedMaterial;
            }
        }


    }


    // Update is called once per frame
    void Update()
    {
        
    }

    public void CheckPointsEnter()
    {
        Debug.Log("CounterCall");
        if(stopUpdating == true)
        {
            return;
        }

        // Example with three checkpoints: the third entry finds counter 2, shows levelClear, turns
        // the last checkpoint red, then counter becomes 3 and no checkpoint is reactivated.
        if(counter == checkPoints.Length - 1)
        {
            levelClear.SetActive(true);
            checkPoints[counter].GetComponentInChildren<MeshRenderer>().material = RedMaterial;
            stopUpdating = true;
           
        }
        counter++;


        
        // Keeps the icon index in range once counter passes the last icon.
        if(checkPointsIcons.Length > counter)
        {
            checkPointsIcons[counter].GetComponent<Image>().color = Color.green;
        
        }
            for (int i = 0; i < checkPointsIcons.Length; i++)
            {
            checkPointsIcons[counter - 1].SetActive(false);

        }
        
        if(stopUpdating == false)
        {

           
            for (int i = 0; i < checkPoints.Length; i++)
            {
                if (i == counter)
                {
                    Debug.Log(checkPoints[counter].name);
                    checkPoints[i].GetComponent<Checkpoint>().clearCheckPoint = true;


                    checkPoints[i].GetComponentInChildren<MeshRenderer>().material = greenMaterial;
                }
                else
                {
                    Debug.Log(checkPoints[counter].name);
                    checkPoints[i].GetComponent<Checkpoint>().clearCheckPoint = false;
                    checkPoints[i].GetComponentInChildren<MeshRenderer>().material = RedMaterial;
                }
            }
        }
       



    }
}
