/*
 * Checks the car scripts on a fresh RaceScene for each test, since xUnit makes a new GameTests for
 * every test. The constructor resets the static pause, wrong-way and input state and wakes the
 * player car. Each test then sets inputs, runs RaceScene.Frame and asserts on components, statics
 * and GUI.drawn. Statics that are not reset, such as the distance counters, are compared against
 * values read at the test's start.
 */
using System.Linq;
using UnityEngine;
using Xunit;

// The scripts keep static state.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

public class GameTests
{
    private readonly RaceScene scene = new RaceScene();
    private readonly Transform car;
    private readonly Rigidbody body;

    public GameTests()
    {
        // These statics outlive the test that set them, so each test starts unpaused, not flagged
        // wrong way, with no axis and no tilt.
        GamePause.gamePaused = false;
        DirectionScript.wrongDirection = false;
        Input.axes.Clear();
        Input.acceleration = Vector3.zero;
        car = scene.player.transform;
        body = scene.player.GetComponent<Rigidbody>();
        scene.player.SendMessage("Awake");
        scene.player.SendMessage("Start");
    }

    /// <summary>
    /// Turns the car 135° from +z, so that it faces (1, 0, -1), away from the track.
    /// </summary>
    private void Spin() => car.rotation = Quaternion.FromToRotation(Vector3.forward, new Vector3(1, 0, -1));

    private void Hit(string name) => scene.player.SendMessage("OnCollisionEnter", new Collision { gameObject = new GameObject(name) });

    /// <summary>
    /// Lists the player's material first, then those of the first cars enemies.
    /// </summary>
    private Material[] Colours(int cars) =>
        scene.enemies.Take(cars).Select(e => e.GetComponent<Renderer>().material).Prepend(scene.player.GetComponent<Renderer>().material).ToArray();

    [Fact]
    public void ColliderFriction_SetsAllFourFrictions()
    {
        var m = scene.player.GetComponent<Collider>().material;
        Assert.Equal(new[] { 0.8f, 0.8f, 0.8f, 0.8f }, new[] { m.staticFriction, m.staticFriction2, m.dynamicFriction, m.dynamicFriction2 });
    }

    [Fact]
    public void CarSelection_GivesTheFourEnemiesTheOtherMaterials()
    {
        SceneGUI.index = 2;
        scene.carSelection.gameObject.SendMessage("Start");
        // With index 2 the player gets Material 2 and the four enemies get 3, 1, 0 and 4, so each
        // material is used once.
        Assert.Equal(new[] { 2, 3, 1, 0, 4 }.Select(i => scene.mats[i]), Colours(4));
    }

    [Fact]
    public void CarSelection2_GivesTheThreeEnemiesThreeOtherMaterials()
    {
        SceneGUI.index = 0;
        scene.carSelection2.gameObject.SendMessage("Start");
        // Index 0 gives the player Material 0 and the three enemies 2, 1 and 4, leaving Material 3
        // unused.
        Assert.Equal(new[] { 0, 2, 1, 4 }.Select(i => scene.mats[i]), Colours(3));
    }

    [Fact]
    public void WrongWay_IsFlaggedAndDrawnWhenFacingAwayFromTheNearestSafePoint()
    {
        scene.Frame();
        Assert.False(DirectionScript.wrongDirection);
        Assert.Empty(GUI.drawn);
        Spin();
        scene.Frame();
        Assert.True(DirectionScript.wrongDirection);
        Assert.Equal(new[] { scene.direction.aTexture }, GUI.drawn);
    }

    [Fact]
    public void Reset_PutsTheCarAtTheNearestSafePointWithItsRotationAndStopsIt()
    {
        // Safe point 1 is turned so that the test can see the rotation copied too. At z 90 it is
        // nearer (10 away) than safe point 0 (90 away).
        scene.safePoints[1].rotation = Quaternion.FromToRotation(Vector3.forward, new Vector3(1, 0, 1));
        car.position = new Vector3(0, 0, 90);
        body.velocity = new Vector3(0, 0, 5);
        Input.keyDown = KeyCode.R;
        scene.Frame();
        Assert.Equal(scene.safePoints[1].position, car.position);
        Assert.Equal(scene.safePoints[1].rotation, car.rotation);
        Assert.Equal(Vector3.zero, body.velocity);
    }

    [Fact]
    public void Reset_IsRefusedFor150FramesAndFromTheButtonWhilePaused()
    {
        // No safe point within 150: nothing moves and no cooldown starts.
        car.position = new Vector3(160, 0, 0);
        Input.keyDown = KeyCode.R;
        scene.Frame();
        Assert.Equal(160, car.position.x);
        car.position = new Vector3(0, 0, 10);
        Input.keyDown = KeyCode.R;
        scene.Frame();
        Assert.Equal(0, car.position.z);
        car.position = new Vector3(0, 0, 40);
        // The car stays at 40 with R pressed on each of frames 2 to 150 after the reset, so the
        // wait covers them all.
        for (int frame = 2; frame <= 150; frame++)
        {
            Input.keyDown = KeyCode.R;
            scene.Frame();
        }
        Assert.Equal(40, car.position.z);
        GamePause.gamePaused = true;
        GUI.click = scene.ResetButton;
        scene.Frame();
        Assert.Equal(40, car.position.z);
        GamePause.gamePaused = false;
        // Once unpaused, the button moves the car to safe point 0, the nearest one to z 40.
        GUI.click = scene.ResetButton;
        scene.Frame();
        Assert.Equal(0, car.position.z);
    }

    [Fact]
    public void Distance_CountsAFrameDrivingForwardTheRightWay()
    {
        // The counters are static and not reset per test, so only their change is checked.
        int direction = DirectionScript.distanceCovered;
        float carDistance = PlayerCar_Script.distanceCovered;
        scene.car.FrontLeftWheel.rpm = scene.car.FrontRightWheel.rpm = 100;
        body.velocity = Vector3.forward;
        scene.Frame();
        Assert.Equal(direction + 1, DirectionScript.distanceCovered);
        Assert.Equal(carDistance + 1, PlayerCar_Script.distanceCovered);
    }

    [Fact]
    public void Distance_IsNotCountedReversingStoppedOrWrongWay()
    {
        scene.car.FrontLeftWheel.rpm = scene.car.FrontRightWheel.rpm = 100;
        int direction = DirectionScript.distanceCovered;
        float carDistance = PlayerCar_Script.distanceCovered;
        body.velocity = -Vector3.forward;
        scene.Frame();
        body.velocity = Vector3.zero;
        scene.Frame();
        Assert.Equal(direction, DirectionScript.distanceCovered);
        // PlayerCar_Script's counter still rises once per frame while reversing and while stopped.
        // Only DirectionScript's counter depends on the way the car goes.
        Assert.Equal(carDistance + 2, PlayerCar_Script.distanceCovered);
        Spin();
        body.velocity = car.forward;
        // This frame sets the wrong-way flag. The baselines are read after it, so the next frame
        // is one that is already flagged.
        scene.Frame();
        direction = DirectionScript.distanceCovered;
        carDistance = PlayerCar_Script.distanceCovered;
        scene.Frame();
        Assert.Equal(direction, DirectionScript.distanceCovered);
        Assert.Equal(carDistance, PlayerCar_Script.distanceCovered);
    }

    [Fact]
    public void Driving_TurnsJoystickTiltAndSpeedIntoTorqueSteerAndDrag()
    {
        Input.axes["Vertical"] = 0.5f;
        Input.acceleration = new Vector3(0, 0.5f, 0);
        body.velocity = new Vector3(0, 0, 50);
        scene.Frame();
        foreach (var wheel in new[] { scene.car.FrontLeftWheel, scene.car.FrontRightWheel })
        {
            // 600 / 4 × 0.5 × 50 = 3750 comes from the first gear ratio 4 and the vertical axis
            // 0.5. The 50 is not the speed, since the next test expects it with the car standing.
            Assert.Equal(600f / 4 * 0.5f * 50, wheel.motorTorque);
            Assert.Equal(25, wheel.steerAngle);
        }
        Assert.Equal(0.2f, body.drag);
        Assert.Equal(-1.5f, body.centerOfMass.y);
    }

    [Fact]
    public void Driving_WithoutJoystickGivesNoTorqueAndLongPushesAreShortened()
    {
        Input.axes["Vertical"] = Input.axes["Horizontal"] = 1;
        var joystick = scene.car.movementJoystick;
        scene.car.movementJoystick = null;
        scene.Frame();
        Assert.Equal(0, scene.car.FrontLeftWheel.motorTorque);
        scene.car.movementJoystick = joystick;
        scene.Frame();
        // Both axes at 1 make a push of length √2. Shortened to length 1, its vertical part is
        // 0.70711, so the torque is about 150 × 0.70711 × 50 ≈ 5303.3, checked to one decimal
        // place.
        Assert.Equal(600f / 4 * 0.70711f * 50, scene.car.FrontLeftWheel.motorTorque, 1);
    }

    [Fact]
    public void Gearbox_EngineRpmIsTheWheelsMeanTimesTheRatio()
    {
        scene.car.FrontLeftWheel.rpm = 300;
        scene.car.FrontRightWheel.rpm = 500;
        scene.Frame();
        Assert.Equal(0, scene.car.CurrentGear);
        // The wheels' mean, (300 + 500) / 2 = 400, times ratio 4 gives 1600 engine rpm. That makes
        // the pitch 1600/3000 + 1 ≈ 1.533, and the car stays in gear 0.
        Assert.Equal(1600f / 3000 + 1, scene.player.GetComponent<AudioSource>().pitch, 5);
    }

    [Fact]
    public void Gearbox_ShiftsUpAndDownOnTheLeftWheelAndCapsThePitch()
    {
        scene.car.FrontLeftWheel.rpm = scene.car.FrontRightWheel.rpm = 800;
        scene.Frame();
        Assert.Equal(1, scene.car.CurrentGear);
        // 800 × 4 = 3200 shifts up to gear 1, and the pitch is expected to be exactly 2.
        Assert.Equal(2, scene.player.GetComponent<AudioSource>().pitch);
        scene.car.CurrentGear = 4;
        scene.car.FrontLeftWheel.rpm = 500;
        scene.car.FrontRightWheel.rpm = 1500;
        // From gear 4, with the left wheel at 500 and the right at 1500, the car is expected to
        // drop straight to gear 1.
        scene.Frame();
        Assert.Equal(1, scene.car.CurrentGear);
    }

    [Fact]
    public void Sounds_MusicEngineAndCrashPlay()
    {
        Assert.Equal(new[] { scene.car.accelerate, scene.car.crash, scene.car.bgMusic },
            new[] { scene.car.accelerateAudio.clip, scene.car.crashAudio.clip, scene.car.backgroundScore.clip });
        scene.car.FrontLeftWheel.rpm = scene.car.FrontRightWheel.rpm = 50;
        scene.Frame();
        // isPlaying stays true until Stop is called, so the music is stopped by hand to see the
        // next frame start it again.
        scene.car.backgroundScore.Stop();
        scene.Frame();
        Assert.True(scene.car.backgroundScore.isPlaying);
        Assert.True(scene.car.accelerateAudio.isPlaying);
        Hit("Barrier");
        Assert.True(scene.car.crashAudio.isPlaying);
    }

    [Fact]
    public void Sounds_PauseStopsTheEngineAndTerrainMakesNoCrash()
    {
        scene.car.FrontLeftWheel.rpm = scene.car.FrontRightWheel.rpm = 50;
        scene.Frame();
        scene.Frame();
        GamePause.gamePaused = true;
        // The two frames before this one set the engine sound going, and the paused frame is
        // expected to stop it.
        scene.Frame();
        Assert.False(scene.car.accelerateAudio.isPlaying);
        Hit("Terrain");
        Assert.False(scene.car.crashAudio.isPlaying);
    }
}
