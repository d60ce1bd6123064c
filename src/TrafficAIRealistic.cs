using UnityEngine;

/// <summary>
/// Needs a Rigidbody on the same object, a trigger collider for the front checks, and at least one
/// entry in wayPoints, since every frame indexes it.
/// </summary>
public class TrafficAIRealistic : MonoBehaviour
{
    //Control states available.
    private enum VehicleStates
    {
        /// <summary>
        /// First member, so CurrentState starts as Speeding before any state check has run.
        /// </summary>
        Speeding,
        /// <summary>
        /// Coasting: no motor torque, no brake torque and no drag.
        /// </summary>
        SpeedClamper,
        NotSpeeding,
        /// <summary>
        /// Slows through Rigidbody drag only; brake torque is left as it was.
        /// </summary>
        Braking,
        empty
    }
    //Current state.
    VehicleStates CurrentState;
    //Wheels.
    public WheelCollider WheelFR;
    public WheelCollider WheelFL;
    public WheelCollider WheelRR;
    /// <summary>
    /// Only the rear pair gets motor and brake torque; the front pair only steers.
    /// </summary>
    public WheelCollider WheelRL;
    //For visual usage.
    //Wheel mesh/graphics.
    public Transform WheelFRTransform;
    /// <summary>
    /// Spun with Rotate, which adds up, while steering goes to the separate pivots below, which are
    /// overwritten each frame. On one shared transform, the steer assignment would wipe out the
    /// spin.
    /// </summary>
    public Transform WheelFLTransform;
    //Wheel steerings special pivots.
    public Transform WheelFRTransformS;
    public Transform WheelFLTransformS;
    //Wheel mesh/graphics.
    public Transform WheelRRTransform;
    public Transform WheelRLTransform;
    //Waypoints for the vehicle to follow.
    public Transform[] wayPoints;
    //Distance between the vehicle and its current waypoint.
    public float PointRemainingDistance;
    //Driving values: motor torque, maximum steering, brake torque and top speed.
    public float maxTorque;
    /// <summary>
    /// Steering cap in degrees. The angle to the waypoint is clamped to it, then scaled by the
    /// waypoint's side offset, clamped to -1..1. With 30, an angle of 45 and an offset of 0.4 to
    /// the right, the target is 12.
    /// </summary>
    public float steerValue;
    /// <summary>
    /// Used only in NotSpeeding.
    /// </summary>
    public float brakeValue;
    /// <summary>
    /// Compared with the rounded speed. Must be above zero, because the braking drag divides by it.
    /// </summary>
    public float topSpeed;
    //Animation controller.
    public GameObject animationController;
    //Current vehicle speed.
    float currentSpeed;
    //Current steering value.
    float steerUsedValue;
    //Current steering factor for fixing a bug.
    float steeringFactor;
    //Current waypoint number.
    int wayPointNumber;
    //Number of vehicles detected on the front triggers.
    int noOfVehiclesDetected;
    //Stop control for the vehicle.
    [HideInInspector]
    public bool stop;
    /// <summary>
    /// Only read in this class; when true, the car brakes while moving and holds once stopped, the
    /// same as stop.
    /// </summary>
    [HideInInspector]
    public bool trafficStop;
    //Turn blinkers variables.
    bool blinkerOnce;
    //Control if the vehicle should use headlights always.
    public bool UseHeadLights;


    /// <summary>
    /// steeringFactor multiplies every steer angle, and nothing here changes it, so steering equals
    /// steerUsedValue.
    /// </summary>
    void Start()
    {
        //Right at the start, the vehicle doesnt detect anything.
        noOfVehiclesDetected = 0;
        //Initial factor of 1, it will change if bugged.
        steeringFactor = 1F;
        //Current waypoint is the first.
        wayPointNumber = 0;
    }
    /// <summary>
    /// The state is picked every frame from the rounded speed, so the == 0 checks hold for any
    /// speed under about half a unit per second.
    /// </summary>
    void Update()
    {
        //Call the state controller.
        StateController();
    }
    void LateUpdate()
    {
        //Call the visual wheel movements. All what is shown on the screen.
        WheelVisualMovements();
    }
    /// <summary>
    /// Torque, brakes and drag are written only at the physics rate, from whatever state the last
    /// frames left.
    /// </summary>
    void FixedUpdate()
    {
        //Make this to be at fixed update. The actions needed to make the vehicle move.
        VehicleMovements();
    }
    //Controller of states.
    void StateController()
    {
        //Current vehicle speed rounded up.
        currentSpeed = Mathf.Round(GetComponent<Rigidbody>().velocity.magnitude);
        //Distance between the vehicle and the next waypoint.
        float distanceFromNextWayPoint = Vector3.Distance(transform.position, wayPoints[wayPointNumber].position);
        //When the distance is closer to the remaining distance...
        if (distanceFromNextWayPoint < PointRemainingDistance)
        {
            //Switch to the next waypoint in the list.
            wayPointNumber++;
            // Wraps back to the first point, so the route loops.
            wayPointNumber %= wayPoints.Length;
        }
        else
        {
            //Current waypoint. For calculations.
            int currentWay = wayPointNumber % wayPoints.Length;
            //Next waypoint. For calculations.
            int nextWay = (wayPointNumber + 1) % wayPoints.Length;
            //Quaternion which stores the current waypoint rotation value.
            Quaternion currentNodeRot = Quaternion.LookRotation(wayPoints[currentWay].position - transform.position, Vector3.up);
            //Quaternion which stores the next waypoint rotation value.
            Quaternion nextNodeRot = Quaternion.LookRotation(wayPoints[nextWay].position - wayPoints[currentWay].position, Vector3.up);
            //Stores the current rotation angle between the vehicle and the current waypoint.
            float Angle = Quaternion.Angle(currentNodeRot, transform.rotation);
            //Stores the angle for when the vehicle must speed down because the next turn requires it.
            float nextAngle = Quaternion.Angle(nextNodeRot, currentNodeRot);
            //Check the local position of the vehicle, checking the X value for knowing if its facing wrongly.
            float localPosition = transform.InverseTransformPoint(wayPoints[currentWay].position).x;
            //Clamping the local position.
            localPosition = Mathf.Clamp(localPosition, -1, 1);
            //Storing the current transform.
            Transform currentWayTransform = wayPoints[currentWay];
            //The current waypoint is turned to face the same way as the vehicle.
            currentWayTransform.forward = transform.forward;
            //Check the local position of the next waypoint...
            float localPosition2 = currentWayTransform.InverseTransformPoint(wayPoints[nextWay].position).x;
            //Clamping the value.
            localPosition2 = Mathf.Clamp(localPosition2, -1, 1);
            //Using Lerp, we change the value of the steerUsedValue for an smooth turn.
            steerUsedValue = Mathf.Lerp(steerUsedValue, (Mathf.Clamp(Angle, 0, steerValue) * localPosition), 10 * Time.deltaTime);
            #region ifs for state control.
            //If the speed is below the normal speed...
            if (currentSpeed < 5 && !stop && !trafficStop)
            {
                //If the current state is braking...
                if (CurrentState == VehicleStates.Braking)
                {
                    //Switch to speed clamper state.
                    CurrentState = VehicleStates.SpeedClamper;
                }
                //IF the angle to go to the next waypoint is higher...
                else if (nextAngle > 60)
                {
                    //Switch to speeding state.
                    CurrentState = VehicleStates.Speeding;
                }
                //If its none of the previous ones...
                else
                {
                    //Switch again to speeding state...
                    CurrentState = VehicleStates.Speeding;
                }
            }
            //If the vehicle speed is higher than 5, the angle to follow the next waypoint is greater then 60, the distance to the next way point is below 20, greater then the remaining distance plus 5 and it hasnt detected anything, or the angle to the current waypoint is higher than 60, start braking...
            else if (currentSpeed > 5 && nextAngle > 60 && distanceFromNextWayPoint < 20 && distanceFromNextWayPoint > PointRemainingDistance + 5 && !trafficStop && !stop || Angle > 60)
            {
                //Switch the state to braking.
                CurrentState = VehicleStates.Braking;
            }
            //If the current speed is below the top speed but above 0...
            else if (currentSpeed > 0 && currentSpeed <= topSpeed && !stop && !trafficStop && CurrentState != VehicleStates.Braking)
            {
                //Speed the vehicle.
                CurrentState = VehicleStates.Speeding;
            }
            //If the current speed is greater then the top speed...
            else if (currentSpeed > 0 && currentSpeed > topSpeed && !stop && !trafficStop)
            {
                //Put the vehicle below the top speed.
                CurrentState = VehicleStates.SpeedClamper;
                // Applied at once, because the state is overwritten on the next line and
                // FixedUpdate would never see SpeedClamper. This zeroes motor torque before
                // NotSpeeding, which does not touch it.
                VehicleMovements();
                //Stop the vehicle.
                CurrentState = VehicleStates.NotSpeeding;
            }
            //If the current speed is 0 and you detect stuff ahead...
            else if (currentSpeed == 0 && trafficStop)
            {
                //Stop the vehicle.
                CurrentState = VehicleStates.NotSpeeding;
            }
            //If the current speed is higher than 0 and you detect stuff ahead...
            else if (currentSpeed > 0 && trafficStop)
            {
                //Brake the vehicle.
                CurrentState = VehicleStates.Braking;
            }
            //If the vehicle almost stops and the current speed is zero and it detects something...
            else if (currentSpeed == 0 && stop)
            {
                //Stop the vehicle completely.
                CurrentState = VehicleStates.NotSpeeding;
            }
            //If the vehicle almost stops and the current speed is higher than 0 and it detects something...
            else if (currentSpeed > 0 && stop)
            {
                //Brake the vehicle.
                CurrentState = VehicleStates.Braking;
            }
            #endregion
            #region IFS for blinking lights.
            //If the local value of the next waypoint is below 0, the angle to the next waypoint is higher than 60 and the distance to the next waypoint is below 40...
            if (localPosition2 < 0 && distanceFromNextWayPoint < 40 && nextAngle > 60)
            {
                //Switch the right blinker on.
                RightBlinker();
            }
            //If the local value of the next waypoint is greater than 0, the angle to the next waypoint is higher than 60 and the distance to the next waypoint is below 40...
            else if (localPosition2 > 0 && distanceFromNextWayPoint < 40 && nextAngle > 60)
            {
                //Switch the left blinker on.
                LeftBlinker();
            }
            #endregion
        }
    }
    //Wheel movements function. IMPORTANT, WHEEL COLLIDERS MOVEMENT.
    void VehicleMovements()
    {
        //If the vehicle will do a normal speed.
        if (CurrentState == VehicleStates.Speeding)
        {
            //The rigidbody drag is set to 0.
            GetComponent<Rigidbody>().drag = 0;
            //The wheels are moved to speed up the vehicle.
            WheelRL.motorTorque = maxTorque;
            WheelRR.motorTorque = maxTorque;
            // Clears brake torque that NotSpeeding left, or the car would stay held.
            WheelRL.brakeTorque = 0;
            WheelRR.brakeTorque = 0;
            //Front wheels steering movement.
            WheelFL.steerAngle = steerUsedValue * steeringFactor;
            // Steering is written in every state, so the car keeps tracking the route while it
            // slows or holds.
            WheelFR.steerAngle = steerUsedValue * steeringFactor;
        }
        //If the speed must get clamped.
        else if (CurrentState == VehicleStates.SpeedClamper)
        {
            //No movement at all.
            WheelRL.motorTorque = 0;
            // Clears the torque Speeding left.
            WheelRR.motorTorque = 0;
            //The brakes are set to zero.
            WheelRL.brakeTorque = 0;
            WheelRR.brakeTorque = 0;
            //Front wheels steering movement.
            WheelFL.steerAngle = steerUsedValue * steeringFactor;
            WheelFR.steerAngle = steerUsedValue * steeringFactor;
            //The Drag is returned to 0.
            GetComponent<Rigidbody>().drag = 0;
        }
        //If the vehicle must brake...
        else if (CurrentState == VehicleStates.Braking)
        {
            //Motor torque turned off.
            WheelRL.motorTorque = 0;
            WheelRR.motorTorque = 0;
            //Front wheels steering movement.
            WheelFL.steerAngle = steerUsedValue * steeringFactor;
            // Drag here is 4*(2*speed+topSpeed)/(2*topSpeed). With topSpeed 20, it is 6 at speed
            // 20 and falls to 2 at speed 0, so braking eases as the car slows.
            WheelFR.steerAngle = steerUsedValue * steeringFactor;
            //The drag now changes for a more realistic deceleration.
            GetComponent<Rigidbody>().drag = 4 * (2 * currentSpeed + topSpeed) / (2 * topSpeed);
        }
        //If the vehicle must stop completely...
        else if (CurrentState == VehicleStates.NotSpeeding)
        {
            //The wheels brakes are set to the brake value.
            WheelRL.brakeTorque = brakeValue;
            // Motor torque is not changed here and keeps the value the previous state left.
            WheelRR.brakeTorque = brakeValue;
            //Front wheels steering movement.
            WheelFL.steerAngle = steerUsedValue * steeringFactor;
            WheelFR.steerAngle = steerUsedValue * steeringFactor;
            //Reset the drag.
            GetComponent<Rigidbody>().drag = 0;
        }
    }
    //This function handles visual movements.
    private void WheelVisualMovements()
    {
        //Wheels spinning/movement/steering.
        #region
        WheelFLTransformS.localEulerAngles = new Vector3(0, WheelFL.steerAngle, 0);
        // Absolute local angles, so each pivot's rest rotation must be zero on X and Z.
        WheelFRTransformS.localEulerAngles = new Vector3(0, WheelFR.steerAngle, 0);

        // Spin rate is the rounded speed times 100 degrees per second: 10 gives 1000. Below about
        // 0.5 there is no spin. It uses the speed magnitude, so the wheels turn the same way in
        // reverse.
        WheelFLTransform.Rotate(Mathf.Round(GetComponent<Rigidbody>().velocity.magnitude) * 100 * Time.deltaTime, 0, 0);
        WheelFRTransform.Rotate(Mathf.Round(GetComponent<Rigidbody>().velocity.magnitude) * 100 * Time.deltaTime, 0, 0);
        WheelRLTransform.Rotate(Mathf.Round(GetComponent<Rigidbody>().velocity.magnitude) * 100 * Time.deltaTime, 0, 0);
        WheelRRTransform.Rotate(Mathf.Round(GetComponent<Rigidbody>().velocity.magnitude) * 100 * Time.deltaTime, 0, 0);
        #endregion
    }
    //Detect vehicles on front, just when they trigger inside the collider...
    void OnTriggerEnter(Collider other)
    {
        //If the tag of the vehicle ahead is vehicle, player or its the collider at the end of the path...
        if (other.tag == "Vehicle" || other.tag == "Player" || other.gameObject.name == "LastPoint")
        {
            //The amount detected ahead get increased by 1.
            noOfVehiclesDetected++;
            //If its greater than 0...
            if (noOfVehiclesDetected > 0)
            {
                //Stop the vehicle.
                stop = true;
            }
        }
    }
    //Detect vehicles on front, just when they go out the collider...
    void OnTriggerExit(Collider other)
    {
        //If the tag of the vehicle ahead is vehicle or its the player...
        if (other.tag == "Vehicle" || other.tag == "Player")
        {
            //The amount detected decrease by 1.
            noOfVehiclesDetected--;
            //If there are no vehicles detected...
            if (noOfVehiclesDetected == 0)
            {
                //Start moving again.
                stop = false;
            }
        }
    }
    //Left Blinker control.
    void LeftBlinker()
    {
        //Start the blinker cycle just one time.
        if (!blinkerOnce)
        {
            // Set before the Invoke, so calls made every frame through a turn do not stack timers.
            // Both blinkers share this flag, so a second request within the cycle is ignored.
            blinkerOnce = true;
            // Called by name, so renaming OffBlinker or OnBlinker breaks the cycle without an
            // error. The flag stays set for 0.5 + 0.5 = 1 second.
            Invoke("OffBlinker", .5f);
        }
    }
    //Right Blinker control.
    void RightBlinker()
    {
        //Start the blinker cycle just one time.
        if (!blinkerOnce)
        {
            blinkerOnce = true;
            Invoke("OffBlinker", .5f);
        }
    }
    //Invoked .5 seconds after a blinker starts.
    void OffBlinker()
    {
        //Re-enables the blinker after another .5 seconds.
        Invoke("OnBlinker", .5f);
    }
    //Functon called only once each time.
    void OnBlinker()
    {
        //Enabling again the function to be called only once.
        blinkerOnce = false;
    }
}
