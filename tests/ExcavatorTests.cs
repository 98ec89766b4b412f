/*
 * Opens the Level1 scene that Game builds and checks what the excavator's scripts do with it: the
 * swap between driving and crane controls, the joints turning under the crane axes, the boom
 * stopping at its limit, nothing moving inside the dead zone, the load picked up and dropped into
 * the truck until the level ends, and where the follow camera sits. Each test opens the level
 * itself, sets axes with Hold or touches a detector with Game.Touch, and then runs frames with
 * Game.Run before asserting.
 */
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class ExcavatorTests : GameTest
{
    [Fact]
    public void ControlsSwapBetweenDrivingAndCraneOncePerPress()
    {
        Game.Open("Level1");
        var controls = Game.controls.controls;
        var body = Game.excavator.GetComponent<Rigidbody>();
        Assert.True(controls[10].activeSelf);

        body.velocity = Vector3.one;
        Game.controls.VehicleToCrane();
        Assert.True(controls[0].GetComponent<Image>().enabled);
        Assert.True(controls[4].activeSelf);
        Assert.False(controls[10].activeSelf);
        Assert.True(controls[11].activeSelf);
        // The first VehicleToCrane zeroes the body's velocity. The second press below finds the
        // crane controls already shown, and the test expects it to leave the velocity of 5
        // untouched.
        Assert.Equal(0, body.velocity.x);
        body.velocity = Vector3.one * 5;
        Game.controls.VehicleToCrane();
        Assert.Equal(5, body.velocity.x);

        Game.controls.CraneToVehicle();
        Assert.False(controls[0].GetComponent<Image>().enabled);
        Assert.False(controls[4].activeSelf);
        Assert.True(controls[10].activeSelf);
        Assert.False(controls[11].activeSelf);
        controls[10].SetActive(false);
        // Control 10 is hidden by hand while driving controls are already shown, so a second
        // CraneToVehicle is expected to change nothing.
        Game.controls.CraneToVehicle();
        Assert.False(controls[10].activeSelf);
    }

    [Fact]
    public void AxesTurnTheJointsWithTheSoundOnAndCraneControlsSwitchOn()
    {
        Game.Open("Level1");
        var crane = Game.crane;
        Hold(1, -1, 1, -1);
        Game.Run(0.2f);
        // 0.2 s is 12 frames at full axis and crane speed 30, so 30 × 0.2 = 6°. The dipper turns
        // the other way, and -6° reads as 354 because angles are kept in 0 to 360.
        Assert.InRange(crane.cab.transform.localEulerAngles.y, 5.9f, 6.1f);
        Assert.InRange(crane.boom.transform.localEulerAngles.x, 5.9f, 6.1f);
        Assert.InRange(crane.dipper.transform.localEulerAngles.x, 353.9f, 354.1f);
        Assert.InRange(crane.bucket.transform.localEulerAngles.x, 5.9f, 6.1f);
        Assert.True(crane.excavatorSound.activeSelf);
        Hold(0, 0, 0, 0);
        Game.Run(Game.frame);
        Assert.False(crane.excavatorSound.activeSelf);

        // These three are switched off by hand so the test can see the static
        // changeControlsToCrane switch each of them back on.
        Game.excavator.GetComponent<RCC_CarControllerV3>().enabled = false;
        Game.excavator.GetComponent<Rigidbody>().isKinematic = true;
        Game.controls.enabled = false;
        CraneControlsController.changeControlsToCrane();
        Assert.True(Game.excavator.GetComponent<RCC_CarControllerV3>().enabled);
        Assert.False(Game.excavator.GetComponent<Rigidbody>().isKinematic);
        Assert.True(Game.controls.enabled);
    }

    [Fact]
    public void BoomStopsPastItsWindowEdgeAndNothingMovesInsideTheDeadZone()
    {
        Game.Open("Level1");
        var crane = Game.crane;
        Hold(0, 1, 0, 0);
        Game.Run(2);
        // Two seconds at speed 30 would turn the boom 60°, but it is expected to end in a narrow
        // window just below 346, so it stops past its edge.
        Assert.InRange(crane.boom.transform.localEulerAngles.x, 345.4f, 346);

        // An axis of 0.05 is below the crane's inputValue of 0.1, so the cab stays at 0 even
        // though the sound is expected to be on.
        Hold(0.05f, 0, 0, 0);
        Game.Run(1);
        Assert.Equal(0, crane.cab.transform.localEulerAngles.y);
        Assert.True(crane.excavatorSound.activeSelf);
    }

    [Fact]
    public void LoadIsPickedUpDroppedInTheTruckAndCompletesTheLevel13sLater()
    {
        Game.Open("Level1");
        var bucket = Game.crane.bucket.transform;
        var dust = Game.mud.GetComponentInChildren<ParticleSystem>();
        // The truck detector is hidden first so the test can show that the pickup turns it back
        // on.
        Game.truckDetector.SetActive(false);
        Game.Touch(Game.mudDetector);
        Assert.True(bucket.GetChild(0).gameObject.activeSelf);
        Assert.True(Game.truckDetector.activeSelf);
        Assert.False(Game.mudDetector.activeSelf);
        Assert.True(dust.isPlaying);

        Game.Touch(Game.truckDetector);
        Assert.False(bucket.GetChild(0).gameObject.activeSelf);
        Assert.False(bucket.GetChild(1).gameObject.activeSelf);
        Assert.True(Game.truckDetector.transform.parent.GetComponent<MeshRenderer>().enabled);
        Assert.False(Game.truckDetector.activeSelf);
        Assert.True(Game.follow1.enabled);
        Assert.False(Game.follow.enabled);
        Assert.Equal(RigidbodyConstraints.None, Game.truck.GetComponent<Rigidbody>().constraints);
        Assert.True(Game.truck.GetComponent<RCC_CarControllerV3>().enabled);
        Assert.False(Game.excavator.GetComponent<RCC_CarControllerV3>().enabled);
        Assert.False(Game.controls.controls[4].activeSelf);
        Assert.False(Game.controls.controls[11].activeSelf);
        Assert.False(dust.isPlaying);

        // The steps add up to 10.1, 12.9 and then 13.1 s after the drop. The follow camera is off
        // by the first step, the HUD has not reached its end at the second, and the result is
        // saved with Game Over open by the third.
        Game.Run(10.1f);
        Assert.False(Game.follow1.enabled);
        Game.Run(2.8f);
        Assert.False(Game.hud.endPosition);
        Game.Run(0.2f);
        Assert.Equal("LevelComplete", PlayerPrefs.GetString("GameOver"));
        Assert.Equal("Game Over", Engine.scene);
    }

    [Fact]
    public void CameraTakesTheLevelsDistanceAndKeepsBehindAndAboveItsTarget()
    {
        Game.Open("Level1");
        Assert.Equal(Game.cameraConfigure.distance, Game.follow1.distance);
        Assert.Equal(Game.cameraConfigure.height, Game.follow1.height);

        // With yaw 90 the stub's forward is (1,0,0), so the camera sits at (2 - 10, 0 + 5, 3) =
        // (-8, 5, 3). The asserts compare to 3 decimal places because sin and cos are computed in
        // float.
        Game.excavator.transform.position = new Vector3(2, 0, 3);
        Game.excavator.transform.localEulerAngles = new Vector3(0, 90, 0);
        Game.Run(Game.frame);
        var camera = Game.follow.transform.position;
        Assert.Equal(-8, camera.x, 3);
        Assert.Equal(5, camera.y, 3);
        Assert.Equal(3, camera.z, 3);
    }
}
