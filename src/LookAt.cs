using UnityEngine;

/// <summary>
/// Billboard that turns this object to face mainCamera every frame.
/// </summary>
public class LookAt : MonoBehaviour
{

    public GameObject mainCamera;
    // Use this for initialization
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {
        transform.LookAt(mainCamera.transform);
    }
}
