/*
 * Drives a wheel-collider car around a looping list of waypoints, slowing for sharp corners and
 * stopping while any trigger overlaps it. Each physics step, StateController measures speed and
 * the angles to the current waypoint and to the leg after it, then picks a VehicleStates value.
 * VehicleMovements turns that state into motor torque, brake torque, drag and front-wheel steer.
 * In the overspeed cases StateController calls VehicleMovements itself before leaving the state on
 * Turning. Update only copies the collider results onto the wheel meshes, and the blinker methods
 * run a timed on/off cycle through Invoke.
 */
using UnityEngine;

public class BackupTrafficAIRealistic : MonoBehaviour {

    private enum VehicleStates
    {
        Speeding,
        SpeedClamper,
        NotSpeeding,
        Braking,
        Turning,
        empty
    }

    private VehicleStates CurrentState;
    public WheelCollider WheelFR;
    public WheelCollider WheelFL;        
    public WheelCollider WheelRR;
    public WheelCollider WheelRL;        
    public Transform WheelFRTransform;
    public Transform WheelFLTransform;
    public Transform WheelFRTransformS;
    public Transform WheelFLTransformS;
    public Transform WheelRRTransform;
    public Transform WheelRLTransform;
    public GameObject HeadLights;
    public GameObject BrakeLights;
    public GameObject BlinkerLeft;
    public GameObject BlinkerRight;
    public Transform[] wayPoints;
    /// <summary>
    /// Distance in world units at which the current waypoint counts as reached and the index moves
    /// on.
    /// </summary>
    public float PointRemainingDistance;
    public float maxTorque;
    /// <summary>
    /// Upper limit in degrees on the front-wheel steer angle; it also scales the corner speed
    /// limit.
    /// </summary>
    public float steerValue;
    /// <summary>
    /// Brake torque applied to the rear wheels in the NotSpeeding state.
    /// </summary>
    public float brakeValue;
    public float topSpeed;

    private float currentSpeed;
    private float steerUsedValue;
    /// <summary>
    /// Multiplier on the steer angle, set to 1 in Start.
    /// </summary>
    private float steeringFactor;
    private int   wayPointNumber;

    /// <summary>
    /// Public, so the inspector or other scripts can set it, but the trigger callbacks overwrite it
    /// on every enter and exit.
    /// </summary>
    public bool   stop;
    /// <summary>
    /// Latch that keeps a blink cycle from restarting until OnBlinker clears it.
    /// </summary>
    private bool  blinkerOnce;
    private int   triggersInside;

	void Start () {

        steeringFactor = 1;
        wayPointNumber = 0;

	}
	
	void Update () {

        WheelVisualMovements();

	}

    void FixedUpdate ()
    {

        // The state is chosen before movement so that each step's torque and steer follow this
        // step's measurements.
        StateController();
        VehicleMovements();

    }

    void StateController ()
    {
        // Rounding to whole units makes any speed under 0.5 count as zero, which the == 0 tests
        // below rely on.
        currentSpeed = Mathf.Round(GetComponent<Rigidbody>().velocity.magnitude);

        // wayPoints must hold at least one entry, since it is indexed before any other check.
        float RemainingDistance = Vector3.Distance(transform.position, wayPoints[wayPointNumber].position);
        Debug.Log(RemainingDistance);

        // On the step a waypoint is reached, the index only advances and wraps (with 5 waypoints,
        // 4 goes to 0); no new state is picked, so VehicleMovements repeats the last one.
        if (RemainingDistance < PointRemainingDistance)
        {
            wayPointNumber++;
            wayPointNumber %= wayPoints.Length;
        }
        
        else
        {           

            int CarWayPoint = wayPointNumber % wayPoints.Length;
            int CarWayPointPlusOne = (wayPointNumber + 1) % wayPoints.Length;  
                  
            // TurnAngle is how far the car must still turn to face the current waypoint;
            // TargetTurnAngle is how sharply the path bends at that waypoint into the next leg.
            Quaternion VehicleTargetRotation = Quaternion.LookRotation(wayPoints[CarWayPoint].position - transform.position, Vector3.up);
            Quaternion NextLegRotation = Quaternion.LookRotation(wayPoints[CarWayPointPlusOne].position - wayPoints[CarWayPoint].position, Vector3.up);
            float TurnAngle = Quaternion.Angle(VehicleTargetRotation, transform.rotation);
            float TargetTurnAngle = Quaternion.Angle(NextLegRotation, VehicleTargetRotation);
            // The waypoint's local X tells which side of the car it lies on; only the sign beyond a
            // 0.01 dead zone is kept below.
            float steeringDir = transform.InverseTransformPoint(wayPoints[CarWayPoint].position).x;

            if (steeringDir > 0.01f)
            {
                steeringDir = 1.0f;
            }

            else if (steeringDir < -0.01f)
            {
                steeringDir = -1.0f;
            }
            
            else
            {
                steeringDir = 0.0f;
            }

            // The four branches split on whether each angle is under or over 60 degrees; a value
            // of exactly 60 matches none, leaving the previous state in place.
            if (TurnAngle < 60 && TargetTurnAngle < 60)
            {
                // Within a branch the first matching test wins, so a car at rest with stop false
                // always gets Speeding.
                if (currentSpeed == 0 && !stop)
                {
                    CurrentState = VehicleStates.Speeding;
                }

                else if (currentSpeed > 0 && WheelRL.motorTorque == 0 && !stop)
                {
                    CurrentState = VehicleStates.Speeding;
                }

                else if (currentSpeed > 0 && currentSpeed <= topSpeed && !stop)
                {
                    CurrentState = VehicleStates.Turning;
                    // The steer target is TurnAngle capped at steerValue and signed by side:
                    // TurnAngle 45, steerValue 30 and a waypoint on the left give -30. Lerp covers
                    // 20*deltaTime of the gap, which is 40% per step at the default 0.02 s fixed
                    // step.
                    steerUsedValue = Mathf.Lerp(steerUsedValue, (Mathf.Clamp(TurnAngle, 0, steerValue)) * steeringDir, 20 * Time.deltaTime);
                }                

                else if (currentSpeed > 0 && currentSpeed > topSpeed && !stop)
                {
                    // Over the limit, the throttle is cut and the rear brakes are set through two
                    // direct VehicleMovements calls. Turning is then left for FixedUpdate's own
                    // call, which applies steerUsedValue as it stood.
                    CurrentState = VehicleStates.SpeedClamper;

                    VehicleMovements();

                    CurrentState = VehicleStates.NotSpeeding;

                    VehicleMovements();

                    CurrentState = VehicleStates.Turning;
                }                

                else if (currentSpeed == 0 && stop)
                {
                    CurrentState = VehicleStates.NotSpeeding;
                }

                else if (currentSpeed > 0 && stop)
                {
                    CurrentState = VehicleStates.Braking;
                }
            }
            else if (TurnAngle < 60 && TargetTurnAngle > 60)
            {
                if (currentSpeed == 0 && !stop)
                {
                    CurrentState = VehicleStates.Speeding;
                }                

                else if (currentSpeed > topSpeed * (steerValue / (3 * steerValue + TurnAngle)) && RemainingDistance < 15 &&
                      RemainingDistance > 12 && !stop)
                {
                    CurrentState = VehicleStates.Braking;
                }                

                else if (currentSpeed > 0 && WheelRL.motorTorque == 0 && RemainingDistance < 12 &&
                  RemainingDistance > PointRemainingDistance && !stop)
                {
                    CurrentState = VehicleStates.Speeding;
                }                

                else if (currentSpeed > 0 && currentSpeed <= topSpeed * (steerValue / (3 * steerValue + TurnAngle)) && !stop)
                {
                    CurrentState = VehicleStates.Turning;
                    steerUsedValue = Mathf.Lerp(steerUsedValue, (Mathf.Clamp(TurnAngle, 0, steerValue)) * steeringDir, 20 * Time.deltaTime);
                }                

                else if (currentSpeed > 0 && currentSpeed > topSpeed * (steerValue / (3 * steerValue + TurnAngle)) && !stop)
                {
                    CurrentState = VehicleStates.SpeedClamper;

                    VehicleMovements();

                    CurrentState = VehicleStates.NotSpeeding;

                    VehicleMovements();

                    CurrentState = VehicleStates.Turning;
                }                

                else if (currentSpeed == 0 && stop)
                {
                    CurrentState = VehicleStates.NotSpeeding;
                }

                else if (currentSpeed > 0 && stop)
                {
                    CurrentState = VehicleStates.Braking;
                }

                // Blinkers run only in this branch, within 25 units of the waypoint, and only when
                // the waypoint lies outside the steering dead zone.
                if (steeringDir > 0 && RemainingDistance < 25)
                {
                    RightBlinker();
                }

                else if (steeringDir < 0 && RemainingDistance < 25)
                {
                    LeftBlinker();
                }
            }
            else if (TurnAngle > 60 && TargetTurnAngle < 60)
            {
                if (currentSpeed == 0 && !stop)
                {
                    CurrentState = VehicleStates.Speeding;
                }

                else if (currentSpeed > 0 && WheelRL.motorTorque == 0 && !stop)
                {
                    CurrentState = VehicleStates.Speeding;
                }

                else if (currentSpeed > 0 && currentSpeed <= topSpeed && !stop)
                {
                    CurrentState = VehicleStates.Turning;
                    steerUsedValue = Mathf.Lerp(steerUsedValue, (Mathf.Clamp(TurnAngle, 0, steerValue)) * steeringDir, 20 * Time.deltaTime);
                }                

                else if (currentSpeed > 0 && currentSpeed > topSpeed && !stop)
                {
                    CurrentState = VehicleStates.SpeedClamper;

                    VehicleMovements();

                    CurrentState = VehicleStates.NotSpeeding;

                    VehicleMovements();

                    CurrentState = VehicleStates.Turning;
                }

                else if (currentSpeed == 0 && stop)
                {
                    CurrentState = VehicleStates.NotSpeeding;
                }

                else if (currentSpeed > 0 && stop)
                {
                    CurrentState = VehicleStates.Braking;
                }

            }
            else if (TurnAngle > 60 && TargetTurnAngle > 60)
            {
                if (currentSpeed == 0 && !stop)
                {
                    CurrentState = VehicleStates.Speeding;
                }

                else if (currentSpeed > topSpeed * (steerValue / (3 * steerValue + TurnAngle)) && RemainingDistance < 15 &&
                     RemainingDistance > 12 && !stop)
                {
                    CurrentState = VehicleStates.Braking;
                }

                else if (currentSpeed > 0 && WheelRL.motorTorque == 0 && RemainingDistance < 12 &&
                    RemainingDistance > PointRemainingDistance && !stop)
                {
                    CurrentState = VehicleStates.Speeding;
                }

                else if (currentSpeed > 0 && currentSpeed <= topSpeed * (steerValue / (3 * steerValue + TurnAngle)) && !stop)
                {
                    CurrentState = VehicleStates.Turning;
                    steerUsedValue = Mathf.Lerp(steerUsedValue, (Mathf.Clamp(TurnAngle, 0, steerValue)) * steeringDir, 20 * Time.deltaTime);
                }                

                else if (currentSpeed > 0 && currentSpeed > topSpeed * (steerValue / (3 * steerValue + TurnAngle)) && !stop)
                {
                    CurrentState = VehicleStates.SpeedClamper;

                    VehicleMovements();

                    CurrentState = VehicleStates.NotSpeeding;

                    VehicleMovements();

                    CurrentState = VehicleStates.Turning;
                }

                else if (currentSpeed == 0 && stop)
                {
                    CurrentState = VehicleStates.NotSpeeding;
                }

                else if (currentSpeed > 0 && stop) 
                {
                    CurrentState = VehicleStates.Braking;
                }
            }
        } 

    }

    //VEHICLE MOVEMENTS
    void VehicleMovements ()
    {
        // Each state writes only some settings and the rest keep what an earlier state set; for
        // example, Turning leaves torque as it is and Braking leaves brakeTorque.
        if (CurrentState == VehicleStates.Speeding)
        {
            GetComponent<Rigidbody>().drag = 0;
            // Only the rear wheels are driven and braked; the front ones only steer.
            WheelRL.motorTorque = maxTorque;
            WheelRR.motorTorque = maxTorque;
            WheelRL.brakeTorque = 0;
            WheelRR.brakeTorque = 0;
            BrakeLights.SetActive(false);

        }

        else if (CurrentState == VehicleStates.SpeedClamper)
        {
            WheelRL.motorTorque = 0;
            WheelRR.motorTorque = 0;
            WheelRL.brakeTorque = 0;
            WheelRR.brakeTorque = 0;
            GetComponent<Rigidbody>().drag = 0;
            BrakeLights.SetActive(false);
        }
       
        else if (CurrentState == VehicleStates.Braking)
        {
            WheelRL.motorTorque = 0;
            WheelRR.motorTorque = 0;
            // Drag grows with speed: with topSpeed 20 it is 2 at rest, 3 at speed 10 and 4 at
            // speed 20.
            GetComponent<Rigidbody>().drag = 4 * (currentSpeed + topSpeed) / (2 * topSpeed);
            BrakeLights.SetActive(true);
        }

        else if (CurrentState == VehicleStates.NotSpeeding)
        {
            // Motor torque is not cleared here; in StateController this state follows
            // SpeedClamper, which has already zeroed it.
            WheelRL.brakeTorque = brakeValue;
            WheelRR.brakeTorque = brakeValue;
            GetComponent<Rigidbody>().drag = 0;
            BrakeLights.SetActive(false);
        }

        else if (CurrentState == VehicleStates.Turning)
        {
            GetComponent<Rigidbody>().drag = 0;
            WheelFL.steerAngle = steerUsedValue * steeringFactor;
            WheelFR.steerAngle = steerUsedValue * steeringFactor;
        }
        
    }
    //WHEEL MOVEMENTS
    void WheelVisualMovements ()
    {
        // The S transforms take only the steer yaw, while the other wheel transforms below take
        // only the spin about local X.
        WheelFLTransformS.localEulerAngles = new Vector3(0, WheelFL.steerAngle, 0);
        WheelFRTransformS.localEulerAngles = new Vector3(0, WheelFR.steerAngle, 0);

        // The spin rate is rounded speed times 100 degrees per second, so 10 units/s gives 1000
        // degrees per second.
        WheelFLTransform.Rotate(Mathf.Round(GetComponent<Rigidbody>().velocity.magnitude)* 100 * Time.deltaTime, 0, 0);
        WheelFRTransform.Rotate(Mathf.Round(GetComponent<Rigidbody>().velocity.magnitude)* 100 * Time.deltaTime, 0, 0);
        WheelRLTransform.Rotate(Mathf.Round(GetComponent<Rigidbody>().velocity.magnitude)* 100 * Time.deltaTime, 0, 0);
        WheelRRTransform.Rotate(Mathf.Round(GetComponent<Rigidbody>().velocity.magnitude)* 100 * Time.deltaTime, 0, 0);
    }
    //COLLIDERS
    void OnTriggerEnter(Collider other)
    {
        // Any trigger entering sets stop, and it clears only once every trigger has left.
        triggersInside++;
        stop = true;
    }

    void OnTriggerExit(Collider other)
    {
        triggersInside--;
        stop = triggersInside > 0;
    }

    //LIGHTS
    void LeftBlinker ()
    {
        // When this is called every physics step near a turn, it gives a 1 s cycle: 0.5 s on, then
        // OffBlinker, then 0.5 s until OnBlinker frees the latch.
        if (!blinkerOnce)
        {
            BlinkerLeft.SetActive(true);
            blinkerOnce = true;
            // Invoke looks the method up by name, so renaming OffBlinker or OnBlinker breaks the
            // cycle without a compile error.
            Invoke("OffBlinker", 0.5f);
        }

    }

    void RightBlinker ()
    {
        if (!blinkerOnce)
        {
            BlinkerRight.SetActive(true);
            blinkerOnce = true;
            Invoke("OffBlinker", 0.5f);
        }
    }

    void OffBlinker ()
    {
        // Clears both sides, whichever one was lit.
        BlinkerLeft.SetActive(false);
        BlinkerRight.SetActive(false);
        Invoke("OnBlinker", 0.5f);
    }

    void OnBlinker ()
    {
        blinkerOnce = false;
    }
    //SPHERE CASTING 
    void SphereCasting ()
    {
        RaycastHit hit;
    }

}
