/*
 * Tests the camera scripts by building objects with Make, stepping frames and feeding mouse drags
 * through Input; eased positions are checked within a tolerance rather than exactly.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class CameraTests : EngineTest
{
    /// <summary>
    /// Passes when the forward axis, stretched to the distance, lands within 1e-3 of the point, so
    /// the transform looks straight at it.
    /// </summary>
    static void Faces(Transform t, Vector3 point)
    {
        Vector3 toPoint = point - t.position;
        Assert.True(Vector3.Distance(t.forward * toPoint.magnitude, toPoint) < 1e-3f);
    }

    static void Near(Vector3 expected, Vector3 actual) { Assert.True(Vector3.Distance(expected, actual) < 1e-2f, actual.ToString()); }

    /// <summary>
    /// A press at fromX in one frame and a release at toX in the next.
    /// </summary>
    static void Swipe(float fromX, float toX)
    {
        Input.mousePosition = new Vector3(fromX, 0, 0);
        Input.SetMouseButtonDown(0);
        Engine.Frame();
        Input.mousePosition = new Vector3(toX, 0, 0);
        Input.SetMouseButtonUp(0);
        Engine.Frame();
    }

    [Fact]
    public void TheFollowCameraEasesToItsTargetAndLongSwipesTurnTheOffset()
    {
        CameraFallow follow = Make("Camera").AddComponent<CameraFallow>();
        follow.target = Make("Bus", "Untagged", null, 10).transform;
        follow.offset = new Vector3(0, 0, -8);
        Engine.Frame();
        // One frame moves the camera an eighth of the way from the origin to bus plus offset, (10,
        // 0, -8): 10/8 = 1.25 and -8/8 = -1.
        Assert.Equal(new Vector3(1.25f, 0, -1), follow.transform.position);
        Faces(follow.transform, follow.target.position);
        Swipe(500, 350);
        // A 150-pixel drag leaves the offset alone.
        Assert.Equal(new Vector3(0, 0, -8), follow.offset);
        Swipe(500, 200);
        // A 300-pixel leftward drag turns the offset 30 degrees about Y: 8 sin 30 = 4 and -8 cos
        // 30 ≈ -6.928.
        Near(new Vector3(4, 0, -6.928f), follow.offset);
        Swipe(200, 500);
        Swipe(200, 500);
        Near(new Vector3(-4, 0, -6.928f), follow.offset);
        Engine.Run(2);
        // Two rightward 300-pixel drags turned it 60 degrees back, so the camera settles at bus
        // (10, 0, 0) plus offset (-4, 0, -6.928).
        Near(new Vector3(6, 0, -6.928f), follow.transform.position);
    }

    [Fact]
    public void TheBusSelectionShowsTheSavedBusAndOrbitsOnlyWhileSelecting()
    {
        PlayerPrefs.SetInt("BusIndex", 3);
        CameraFallowBus selection = Make("Camera").AddComponent<CameraFallowBus>();
        selection.target = Enumerable.Range(0, 5).Select(i => Make("Bus" + i, "Untagged", null, 10 * i).transform).ToArray();
        selection.CameraStartPosition = Make("Start", "Untagged", null, 0, -20).transform;
        selection.offset = new Vector3(0, 0, -8);
        string Shown() { return string.Concat(selection.target.Where(t => t.gameObject.activeSelf).Select(t => t.name)); }
        Engine.Frame();
        // The saved BusIndex of 3 decides which single bus is shown.
        Assert.Equal("Bus3", Shown());
        selection.Increamenter();
        selection.Increamenter();
        Assert.Equal("Bus4", Shown());
        for (int i = 0; i < 5; i++) selection.Decreamenter();
        Assert.Equal("Bus0", Shown());
        Assert.Equal(0, PlayerPrefs.GetInt("BusIndex"));
        selection.Increamenter();
        Swipe(500, 200);
        // Before FixCameraPosition a drag neither moves the camera nor turns the offset.
        Assert.Equal(Vector3.zero, selection.transform.position);
        Assert.Equal(new Vector3(0, 0, -8), selection.offset);
        selection.FixCameraPosition();
        Swipe(500, 200);
        Near(new Vector3(4, 0, -6.928f), selection.offset);
        Engine.Run(2);
        // Bus1 at x = 10 plus the turned offset's x of 4.
        Near(new Vector3(14, 0, -6.928f), selection.transform.position);
        Faces(selection.transform, selection.target[1].position);
        // After UnfallowBus, switching to Bus2 keeps the Bus1 view for 1.9 seconds; by 3.9 seconds
        // the camera holds Bus2's view, 20 + 4.
        selection.UnfallowBus();
        selection.Increamenter();
        Engine.Run(1.9f);
        Near(new Vector3(14, 0, -6.928f), selection.transform.position);
        Engine.Run(2);
        Near(new Vector3(24, 0, -6.928f), selection.transform.position);
        selection.BackCameraPosition();
        Engine.Run(1);
        Assert.Equal(new Vector3(0, 0, -20), selection.transform.position);
        Assert.Equal(new Quaternion(0, 0, 0, 1), selection.transform.rotation);
    }

    [Fact]
    public void ABillboardFacesItsCamera()
    {
        LookAt sign = Make("Sign").AddComponent<LookAt>();
        sign.mainCamera = Make("Camera", "Untagged", null, 3, 4);
        Engine.Frame();
        Faces(sign.transform, new Vector3(3, 0, 4));
        sign.mainCamera.transform.position = new Vector3(-5, 2, -1);
        Engine.Frame();
        Faces(sign.transform, new Vector3(-5, 2, -1));
    }
}
