/*
 * Tests the two traffic car AIs, the intersection lights and the brake-zone gizmos. Car builds a
 * tuned car by reflection, Speed sets its velocity and steps physics, and Drives reads rear-wheel
 * torques captured by PhysicsStep to tell driving from holding. The intersection test places real
 * cars on the road sides to check that trafficStop follows the lights.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class TrafficTests : EngineTest
{
    // A traffic car at the origin facing +Z, its wheels, pivots and lights filled in as a scene would.
    static T Car<T>(params Vector3[] route) where T : MonoBehaviour, new()
    {
        GameObject car = Make("Car", "Vehicle");
        car.AddComponent<Rigidbody>();
        car.AddComponent<BoxCollider>();
        T ai = car.AddComponent<T>();
        car.AddComponent<PhysicsStep>();
        // Each public WheelCollider, Transform and GameObject field gets a child object named
        // after the field. GameObject fields are lights, which start inactive.
        foreach (var field in typeof(T).GetFields())
        {
            if (field.FieldType == typeof(WheelCollider)) field.SetValue(ai, Make(field.Name, "Untagged", car).AddComponent<WheelCollider>());
            if (field.FieldType == typeof(Transform)) field.SetValue(ai, Make(field.Name, "Untagged", car).transform);
            if (field.FieldType == typeof(GameObject))
            {
                GameObject light = Make(field.Name, "Untagged", car);
                light.SetActive(false);
                field.SetValue(ai, light);
            }
        }
        // These values are the ones the asserts rely on: motor 100, brake 50, steering lock 30,
        // top speed 20. One waypoint is made per route point.
        var values = new (string, object)[] { ("PointRemainingDistance", 5f), ("maxTorque", 100f), ("steerValue", 30f), ("brakeValue", 50f), ("topSpeed", 20f),
            ("wayPoints", route.Select(p => Make("WayPoint", "Untagged", null, p.x, p.z).transform).ToArray()) };
        foreach (var (name, value) in values) typeof(T).GetField(name).SetValue(ai, value);
        return ai;
    }

    /// <summary>
    /// Sets the velocity straight along +Z, then runs 0.06 s of frames.
    /// </summary>
    static void Speed(Component car, float z) { car.GetComponent<Rigidbody>().velocity = new Vector3(0, 0, z); Engine.Run(0.06f); }
    static float Drag(Component car) { return car.GetComponent<Rigidbody>().drag; }
    // Keeps the rear wheels as the physics step that follows FixedUpdate sees them.
    public class PhysicsStep : MonoBehaviour
    {
        /// <summary>
        /// Holds the motor and brake torque of each wheel whose name starts with WheelR.
        /// </summary>
        public (float motor, float brake)[] rear;
        void FixedUpdate()
        {
            rear = GetComponentsInChildren<WheelCollider>().Where(w => w.name.StartsWith("WheelR")).Select(w => (w.motorTorque, w.brakeTorque)).ToArray();
        }
    }

    // Driving: motor torque on both rear wheels and no brake; held: both rear wheels braked.
    static void Drives(Component ai, bool drives)
    {
        // When holding, only the brake is checked; motor torque is asserted separately where a
        // test needs it.
        foreach (var rear in ai.GetComponent<PhysicsStep>().rear)
        {
            if (drives) Assert.Equal(100, rear.motor);
            Assert.Equal(drives ? 0 : 50, rear.brake);
        }
    }

    [Fact]
    public void TheCarSteersAroundItsLoopOfWaypoints()
    {
        // From the origin, the first waypoint (10,40) lies ahead and to the right, so steering is
        // positive but under the 30 lock.
        TrafficAIRealistic ai = Car<TrafficAIRealistic>(new Vector3(10, 0, 40), new Vector3(-30, 0, 40));
        Speed(ai, 0);
        Drives(ai, true);
        Assert.Equal(0, Drag(ai));
        Assert.InRange(ai.WheelFL.steerAngle, 0.1f, 30);
        // (9,38) is about 2.2 units from the first waypoint. The next target, (-30,40), lies far
        // left, so the wheels go to full -30.
        ai.transform.position = new Vector3(9, 0, 38);
        Engine.Run(1);
        Assert.Equal(-30, ai.WheelFR.steerAngle, 2);
        Assert.True(ai.WheelFLTransformS.rotation.y < 0);
        // (-29,39) is about 1.4 units from the last waypoint. The route wraps to (10,40), on the
        // right, giving +30.
        ai.transform.position = new Vector3(-29, 0, 39);
        Engine.Run(1);
        Assert.Equal(30, ai.WheelFL.steerAngle, 2);
    }

    [Fact]
    public void OverTopSpeedTheCarBrakesUntilBackUnder()
    {
        TrafficAIRealistic ai = Car<TrafficAIRealistic>(new Vector3(0, 0, 100), new Vector3(0, 0, 200));
        // 30 is above the top speed of 20, so the car brakes with no motor; at 10 it drives again.
        Speed(ai, 30);
        Drives(ai, false);
        Assert.Equal(0, ai.WheelRL.motorTorque);
        Speed(ai, 10);
        Drives(ai, true);
    }

    [Fact]
    public void TheCarBrakesAndHoldsForTrafficAheadAndLightsThenDrivesOn()
    {
        TrafficAIRealistic ai = Car<TrafficAIRealistic>(new Vector3(0, 0, 100), new Vector3(0, 0, 200));
        ai.trafficStop = true;
        // While trafficStop is set, a moving car gets drag 4 and no motor. Once stopped, it is
        // braked and drag returns to 0.
        Speed(ai, 10);
        Assert.Equal(4, Drag(ai));
        Assert.Equal(0, ai.WheelRR.motorTorque);
        Speed(ai, 0);
        Drives(ai, false);
        Assert.Equal(0, Drag(ai));
        ai.trafficStop = false;
        Collider car = Touch("Vehicle"), player = Touch("Player");
        // An Untagged collider does not stop this car. Vehicle and Player colliders do, and the
        // car is held until both have left. A collider named LastPoint also holds it.
        ai.gameObject.SendMessage("OnTriggerEnter", Touch("Untagged"));
        Speed(ai, 0);
        Drives(ai, true);
        ai.gameObject.SendMessage("OnTriggerEnter", car);
        ai.gameObject.SendMessage("OnTriggerEnter", player);
        Speed(ai, 10);
        Assert.Equal(4, Drag(ai));
        ai.gameObject.SendMessage("OnTriggerExit", car);
        Speed(ai, 0);
        Drives(ai, false);
        ai.gameObject.SendMessage("OnTriggerExit", player);
        Speed(ai, 0);
        Drives(ai, true);
        ai.gameObject.SendMessage("OnTriggerEnter", Make("LastPoint").AddComponent<BoxCollider>());
        Speed(ai, 0);
        Drives(ai, false);
    }

    [Fact]
    public void TheBackupCarTurnsTowardItsWaypointAndKeepsUnderTopSpeed()
    {
        BackupTrafficAIRealistic ai = Car<BackupTrafficAIRealistic>(new Vector3(5, 0, 50), new Vector3(10, 0, 100));
        Speed(ai, 10);
        Drives(ai, true);
        Assert.InRange(ai.WheelFR.steerAngle, 0.1f, 30);
        Assert.False(ai.BrakeLights.activeSelf);
        Speed(ai, 30);
        Drives(ai, false);
        Assert.Equal(0, ai.WheelRL.motorTorque);
        Speed(ai, 10);
        Drives(ai, true);
        ai.transform.position = new Vector3(0, 0, 100);
        ai.transform.rotation = Quaternion.Euler(0, -170, 0);
        Speed(ai, 5);
        Assert.InRange(ai.WheelFR.steerAngle, -30, -0.1f);
    }

    [Theory]
    [InlineData(1)]
    [InlineData(-1)]
    public void TheBackupCarSignalsASharpNextLegAndShowsBrakeLightsOnlyWhileBraking(int side)
    {
        // With side 1 the right blinker lights and with -1 the left; both are off after 0.5 s.
        BackupTrafficAIRealistic ai = Car<BackupTrafficAIRealistic>(new Vector3(2 * side, 0, 20), new Vector3(40 * side, 0, 20));
        Speed(ai, 5);
        Assert.Equal(side > 0, ai.BlinkerRight.activeSelf);
        Assert.Equal(side < 0, ai.BlinkerLeft.activeSelf);
        Engine.Run(0.5f);
        Assert.False(ai.BlinkerRight.activeSelf || ai.BlinkerLeft.activeSelf);
        // Unlike TrafficAIRealistic, this car counts Untagged colliders. Two entries give brake
        // lights and drag 2.5 while moving, with the lights off once stopped, and the car drives
        // only after both have exited.
        ai.gameObject.SendMessage("OnTriggerEnter", Touch("Untagged"));
        ai.gameObject.SendMessage("OnTriggerEnter", Touch("Untagged"));
        Speed(ai, 5);
        Assert.True(ai.BrakeLights.activeSelf);
        Assert.Equal(2.5f, Drag(ai));
        Speed(ai, 0);
        Drives(ai, false);
        Assert.False(ai.BrakeLights.activeSelf);
        ai.gameObject.SendMessage("OnTriggerExit", Touch("Untagged"));
        Speed(ai, 0);
        Drives(ai, false);
        ai.gameObject.SendMessage("OnTriggerExit", Touch("Untagged"));
        Speed(ai, 0);
        Drives(ai, true);
    }

    [Fact]
    public void TheIntersectionLetsOneSideGoAtATime()
    {
        TrafficIntersectionController lights = Make("Intersection").AddComponent<TrafficIntersectionController>();
        lights.SignalSwitchingTime = 5;
        lights.RoadSides = new[] { Make("Side0"), Make("Side1") };
        RoadTrafficControl[] side = lights.RoadSides.Select(s => s.AddComponent<RoadTrafficControl>()).ToArray();
        GameObject[] lamps(string colour) { return new[] { Make(colour + "0"), Make(colour + "1") }; }
        lights.RedLights = lamps("Red");
        lights.YellowLights = lamps("Yellow");
        lights.GreenLights = lamps("Green");
        // Gives the first letters of side i's lit lamps; for example "GR" means side 0 is green
        // and side 1 is red.
        string Shown(int i) { return string.Concat(new[] { lights.RedLights[i], lights.YellowLights[i], lights.GreenLights[i] }.Where(l => l.activeSelf).Select(l => l.name[0])); }
        TrafficAIRealistic held = Car<TrafficAIRealistic>(new Vector3(0, 0, 100), new Vector3(0, 0, 200));
        TrafficAIRealistic free = Car<TrafficAIRealistic>(new Vector3(0, 0, 100), new Vector3(0, 0, 200));
        Collider heldCar = held.GetComponent<Collider>();

        // With a 5 s switching time, the lights are yellow for the first second, then green and
        // red. At about 4.9 s side 1 is still stopped; at about 5.1 s the sides swap through
        // yellow, then release the side 1 cars. By about 10.1 s side 0 is allowed again.
        Engine.Frame();
        Assert.Equal(RoadTrafficControl.TrafficState.AllowAll, side[0].States);
        Assert.Equal(RoadTrafficControl.TrafficState.StopAll, side[1].States);
        Assert.Equal("YY", Shown(0) + Shown(1));
        Engine.Run(1);
        Assert.Equal("GR", Shown(0) + Shown(1));
        side[0].gameObject.SendMessage("OnTriggerEnter", free.GetComponent<Collider>());
        // Entering the stopped side sets trafficStop on that car and leaving clears it; the
        // allowed side leaves its car alone.
        side[1].gameObject.SendMessage("OnTriggerEnter", heldCar);
        Assert.True(held.trafficStop);
        Assert.False(free.trafficStop);
        side[1].gameObject.SendMessage("OnTriggerExit", heldCar);
        Assert.False(held.trafficStop);
        side[1].gameObject.SendMessage("OnTriggerEnter", heldCar);
        side[1].gameObject.SendMessage("OnTriggerEnter", free.GetComponent<Collider>());
        Engine.Run(3.9f);
        Assert.True(held.trafficStop);
        Assert.Equal(RoadTrafficControl.TrafficState.StopAll, side[1].States);
        Engine.Run(0.2f);
        Assert.Equal(RoadTrafficControl.TrafficState.AllowAll, side[1].States);
        Assert.Equal(RoadTrafficControl.TrafficState.StopAll, side[0].States);
        Assert.Equal("YY", Shown(0) + Shown(1));
        Engine.Run(1);
        Assert.False(held.trafficStop || free.trafficStop);
        Assert.Equal("RG", Shown(0) + Shown(1));
        Engine.Run(4);
        Assert.Equal(RoadTrafficControl.TrafficState.AllowAll, side[0].States);
    }

    [Fact]
    public void BrakeZonesAreDrawnAsTranslucentRedCubes()
    {
        RCC_AIBrakeZonesContainer container = Make("Zones").AddComponent<RCC_AIBrakeZonesContainer>();
        GameObject zone = Make("Zone", "Untagged", container.gameObject, 3, 7);
        zone.transform.rotation = Quaternion.Euler(0, 90, 0);
        zone.AddComponent<BoxCollider>().size = new Vector3(2, 1, 6);
        zone.AddComponent<RCC_AIBrakeZone>();
        container.brakeZones.Add(zone.transform);
        container.gameObject.SendMessage("OnDrawGizmos");
        var cube = Assert.Single(Gizmos.cubes);
        Assert.Equal(new Color(1, 0, 0, 0.25f), cube.color);
        // One translucent red cube is drawn in the zone's own space, with centre zero and the box
        // size. The matrix holds the (3,7) position and a 1 in row 0, column 2, the sine of the 90
        // degree turn.
        Assert.Equal((Vector3.zero, new Vector3(2, 1, 6)), (cube.center, cube.size));
        Assert.Equal(3, cube.matrix[0, 3], 4);
        Assert.Equal(7, cube.matrix[2, 3], 4);
        Assert.Equal(1, cube.matrix[0, 2], 4);
    }
}
