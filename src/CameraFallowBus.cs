/*
 * Lets the player pick one of five buses and moves the camera around the chosen one. The choice is
 * kept in PlayerPrefs under BusIndex, and Start, Increamenter and Decreamenter each save it and
 * show only that target. After FixCameraPosition sets IsBusSelection, Update turns horizontal
 * swipes into 30-degree turns of the offset, and LateUpdate eases the camera toward the bus unless
 * UnfallowBus has paused following. BackCameraPosition ends all of this and snaps the camera back.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class CameraFallowBus : MonoBehaviour {
    /// <summary>
    /// Needs at least five elements, because every loop below visits indices 0 through 4.
    /// </summary>
    public Transform[] target;
    public Vector3 offset;
    Vector3 offset1;
    public Vector2 touchPosition;
    public float smoothSpeed = 0.125f;
    public float swipeResistance = 200.0f;
    bool IsBusSelection;
    /// <summary>
    /// Counts the two-second pauses still running, and LateUpdate follows only while it is zero.
    /// </summary>
    int unfollowPauses;
    public Transform CameraStartPosition;
    public  int BusIndex;


    // Use this for initialization
    void Start () {
        // GetInt returns 0 for a key that was never saved, so the first bus is shown by default.
        BusIndex = PlayerPrefs.GetInt("BusIndex");
        PlayerPrefs.SetInt("BusIndex", BusIndex);

        for (int i = 0; i <= 4; i++)
        {
            if (i == BusIndex)
            {
                target[i].gameObject.SetActive(true);
            }
            else
            {
                target[i].gameObject.SetActive(false);
            }
        }

	}
    public void Increamenter()
    {
      
        // Capped at 4, the last target. A call at 4 still saves the index and refreshes which
        // target is active.
        if (BusIndex < 4)
        {
            BusIndex = BusIndex + 1;
        }
        PlayerPrefs.SetInt("BusIndex", BusIndex);

        for (int i = 0; i <= 4; i++)
        {
            if (i == BusIndex)
            {
                target[i].gameObject.SetActive(true);
            }
            else
            {
                target[i].gameObject.SetActive(false);
            }
        }
    }
    public void Decreamenter()
    {
      
        // Floored at 0, matching the cap in Increamenter.
        if (BusIndex > 0)
        {
            BusIndex = BusIndex - 1;
        }
        PlayerPrefs.SetInt("BusIndex", BusIndex);

        for (int i = 0; i <= 4; i++)
        {
            if (i == BusIndex)
            {
                target[i].gameObject.SetActive(true);
            }
            else
            {
                target[i].gameObject.SetActive(false);
            }
        }
    }
    // Update is called once per frame
    void LateUpdate()
    {
        if (IsBusSelection && unfollowPauses == 0)
        {
            Vector3 desiredPosition = target[BusIndex].position + offset;
            // With smoothSpeed 0.125, each frame covers an eighth of the remaining distance, so
            // the camera closes in gradually instead of jumping.
            Vector3 smoothedPosition = Vector3.Lerp(transform.position, desiredPosition, smoothSpeed);
            transform.position = smoothedPosition;

            transform.LookAt(target[BusIndex]);
        }
    }
    void Update()
    {
        if (IsBusSelection)
        {
            if (Input.GetMouseButtonDown(0) || Input.GetMouseButtonDown(1))
            {
                touchPosition = Input.mousePosition;
            }

            if (Input.GetMouseButtonUp(0) || Input.GetMouseButtonUp(1))
            {
                // Start minus end. Pressing at x=100 and releasing at x=400 gives -300, and 300
                // exceeds swipeResistance 200, so SlideCamera(true) runs. A 150-pixel drag does
                // nothing.
                float deltaX = touchPosition.x - Input.mousePosition.x;
                if (Mathf.Abs(deltaX) > swipeResistance)
                {
                    if (deltaX < 0)
                    {
                        SlideCamera(true);
                    }
                    else
                    {
                        SlideCamera(false);
                    }

                }
            }
        }
    }
    public void SlideCamera(bool left)
    {
        if (left)
        {
            // Turns the offset 30 degrees about the world Y axis, keeping its height and length.
            // Twelve turns in one direction bring it back to its start.
            offset = Quaternion.Euler(0, 30, 0) * offset;
        }
        else
        {
            offset = Quaternion.Euler(0, -30, 0) * offset;
        }
    }
    public void FixCameraPosition()
    {
        IsBusSelection = true;
    }
    public void BackCameraPosition()
    {
        IsBusSelection = false;
        // Snaps without smoothing. LateUpdate no longer moves the camera because IsBusSelection is
        // now false.
        transform.position = CameraStartPosition.position;
        transform.rotation = CameraStartPosition.rotation;
    }
    public void UnfallowBus()
    {
        // Each call starts another coroutine; following resumes only when the last one ends.
        unfollowPauses++;
        StartCoroutine(fallowBus());
    }
    IEnumerator fallowBus()
    {
        // WaitForSeconds counts scaled time, so a lowered Time.timeScale stretches this pause.
        yield return new WaitForSeconds(2);
        unfollowPauses--;
    }
}
