using UnityEngine;


public class CameraFallow : MonoBehaviour
{
  
    public Transform target;           
    public Vector3 offset;            
    public Vector2 touchPosition;
    public float smoothSpeed = 0.125f;
    public float swipeResistance = 200.0f;

 
    void LateUpdate()
    {
        Vector3 desiredPosition = target.position + offset;
        Vector3 smoothedPosition = Vector3.Lerp(transform.position, desiredPosition, smoothSpeed);
        transform.position = smoothedPosition;

        transform.LookAt(target);
    }

    private void Update()
    {
#if UNITY_EDITOR
        if (Input.GetMouseButtonDown(0) || Input.GetMouseButtonDown(1))
        {
            touchPosition = Input.mousePosition;
        }

        if (Input.GetMouseButtonUp(0) || Input.GetMouseButtonUp(1))
        {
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
#else

        if (Input.GetMouseButtonDown(0) || Input.GetMouseButtonDown(1))
        {
            touchPosition = Input.mousePosition;
        }

        if (Input.GetMouseButtonUp(0) || Input.GetMouseButtonUp(1))
        {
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
#endif

    }
    public void SlideCamera(bool left)
    {
        if (left)
        {
            offset = Quaternion.Euler(0, 30, 0) * offset;
        }
        else
        {
            offset = Quaternion.Euler(0, -30, 0) * offset;
        }
    }
}
