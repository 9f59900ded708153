using UnityEngine;
using Xunit;

/// <summary>Jobs 22 to 25: action camera, orbit camera, rings, small parts.</summary>
public class CameraTests : TestBase
{
    [Fact]
    public void TheActionCameraTakesOverSlowsTimeMovesAndGivesTheViewBack()
    {
        GameObject main = Scenes.Obj("Main", null, "MainCamera");
        main.transform.position = new Vector3(0, 5, 0);
        GameObject go = Scenes.Obj("Action");
        ActionCameraOnEnd action = go.AddComponent<ActionCameraOnEnd>();
        action.ActionCamera = Scenes.Obj("ActionCamera", go, "Untagged", false);
        action.points = new[] { Scenes.Obj("Point", go).transform };
        action.points[0].position = new Vector3(10, 5, 0);
        action.target = Scenes.Obj("Target", go).transform;
        Scenes.Activate();
        EngineHost.Step();
        action._startAction("GameOver");
        Assert.True(action.isGameOver);
        Assert.False(main.activeSelf);
        Assert.True(action.ActionCamera.activeSelf);
        // The action camera is placed at the main camera's height: the main camera sits at y 5, so
        // the action camera's y must also be 5.
        Assert.Equal(5f, action.ActionCamera.transform.position.y);
        Scenes.Steps(40);
        // Forty frames in, slow motion is partway down, with timeScale between 0.6 and 0.7;
        // fixedDeltaTime follows it, for example 0.02 × 0.65 = 0.013.
        Assert.InRange(Time.timeScale, 0.6f, 0.7f);
        Assert.Equal(0.02f * Time.timeScale, Time.fixedDeltaTime, 5);
        Assert.True(action.ActionCamera.transform.position.x > 0f);
        // After 180 frames in all, the action phase is on with time held at 0.2. After 25 more
        // frames it ends and time is back at 1.
        Scenes.Steps(140);
        Assert.True(action.StartAction);
        Assert.Equal(0.2f, Time.timeScale);
        Scenes.Steps(25);
        Assert.False(action.StartAction);
        Assert.Equal(1f, Time.timeScale);
        action.resetCamera();
        Assert.True(main.activeSelf);
        Assert.False(action.ActionCamera.activeSelf);
    }

    [Fact]
    public void TheOrbitCameraTurnsWhileHeldZoomsWithinLimitsAndPullsInWhenBlocked()
    {
        GameObject cam = Scenes.Obj("Camera");
        cam.transform.position = new Vector3(0, 0, -10);
        CameraCustomControls orbit = cam.AddComponent<CameraCustomControls>();
        orbit.target = Scenes.Obj("Target").transform;
        Scenes.Activate();
        Input.SetAxis("Mouse X", 1f);
        EngineHost.Step();
        // The mouse button is not held, so a Mouse X of 1 leaves the orbit angle at 0 and the
        // cursor visible.
        Assert.Equal(0f, orbit.x);
        Assert.True(Cursor.visible);
        Assert.Equal(11f, orbit.distance);
        Input.SetMouseButton(0, true);
        Input.SetAxis("Mouse ScrollWheel", 3f);
        EngineHost.Step();
        // With button 0 held, the same axis turns the angle to 5 and hides the cursor. A scroll of
        // 3 is large, so the distance of 4 the test expects is where the zoom limit stops it.
        Assert.Equal(5f, orbit.x);
        Assert.False(Cursor.visible);
        Assert.Equal(4f, orbit.distance);

        Input.SetAxis("Mouse ScrollWheel", 0f);
        // The camera is put back 10 units from the target, and a sphere collider is placed halfway
        // at z -5. The blocked view must pull the distance in to 4.5.
        cam.transform.position = new Vector3(0, 0, -10);
        GameObject wall = Scenes.Obj("Wall");
        wall.transform.position = new Vector3(0, 0, -5);
        wall.AddComponent<SphereCollider>();
        Scenes.Activate();
        EngineHost.Step();
        Assert.Equal(4.5f, orbit.distance, 3);
    }

    [Fact]
    public void RingsTakeOneOfFourColoursWithItsPoints()
    {
        var seen = new System.Collections.Generic.HashSet<int>();
        // All four point values must turn up across 24 rings.
        for (int i = 0; i < 24; i++)
        {
            CircleRings ring = Scenes.Obj("Ring").AddComponent<CircleRings>();
            ring.gameObject.AddComponent<MeshRenderer>();
            Scenes.Activate();
            EngineHost.Step();
            Color c = ring.GetComponent<MeshRenderer>().materials[0].color;
            // The four colours map to 150, 200, 250 and 300 points. Any other colour maps to -1,
            // so it cannot match a real points counter.
            int points = c.Equals(Color.red) ? 150 : c.Equals(Color.green) ? 200 : c.Equals(Color.blue) ? 250 : c.Equals(Color.cyan) ? 300 : -1;
            Assert.Equal(points, ring.RingPointsCounter);
            seen.Add(points);
        }
        Assert.Equal(4, seen.Count);
    }

    [Fact]
    public void SmallPartsFaceTheirTargetResetRotationGiveTheirPoseAndOrbit()
    {
        CamRotation orbit = Scenes.Obj("Orbit").AddComponent<CamRotation>();
        orbit.center = Scenes.Obj("Center").transform;
        orbit.center.position = new Vector3(0, 1, 0);
        orbit.transform.position = new Vector3(5, 1, 0);
        GameObject bar = Scenes.Obj("Bar");
        FollowSlider follow = bar.AddComponent<FollowSlider>();
        follow.target = Scenes.Obj("Camera").transform;
        follow.target.position = new Vector3(-5, 0, 0);
        Heli heli = Scenes.Obj("Heli").AddComponent<Heli>();
        heli.transform.localRotation = Quaternion.Euler(0, 45, 0);
        GameObject car = Scenes.Obj("Car");
        car.transform.position = new Vector3(10, 0, 0);
        car.transform.rotation = Quaternion.Euler(0, 90, 0);
        PlayerVehicleSpawnPoint exit = Scenes.Obj("Exit", car).AddComponent<PlayerVehicleSpawnPoint>();
        exit.transform.localPosition = new Vector3(0, 0, 2);
        Scenes.Activate();
        EngineHost.Step();
        // The bar at the origin faces its target at x -5, which is a yaw of 270 degrees.
        Assert.Equal(270f, bar.transform.eulerAngles.y, 2);
        // The heli starts with a local yaw of 45; SetRotaion must bring it back to 0.
        heli.SetRotaion();
        Assert.Equal(0f, heli.transform.eulerAngles.y);
        // The exit point sits 2 units along the car's local z. The car is yawed 90 degrees, which
        // turns that offset into +2 on world x, so 10 + 2 = 12. The local pose stays at z 2 with
        // no yaw.
        Assert.Equal(12f, exit.getPosition().x, 4);
        Assert.Equal(2f, exit.getLocalPosition().z);
        Assert.Equal(90f, exit.getRotation().eulerAngles.y, 2);
        Assert.Equal(0f, exit.getLocalRotation().eulerAngles.y);

        // The orbit object starts 5 units from the centre. After one frame it is 4.99 away and
        // about -1.6 degrees around the y axis; 57.29578 converts radians to degrees.
        Assert.Equal(4.99f, Vector3.Distance(orbit.transform.position, orbit.center.position), 4);
        Assert.Equal(-1.6f, (float)System.Math.Atan2(orbit.transform.position.z, orbit.transform.position.x) * 57.29578f, 3);
        Scenes.Steps(400);
        // After 400 frames it has settled 2 units from the centre, still at the centre's height of
        // 1.
        Assert.Equal(2f, Vector3.Distance(orbit.transform.position, orbit.center.position), 4);
        Assert.Equal(1f, orbit.transform.position.y, 4);
    }
}
