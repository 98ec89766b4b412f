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
        Game.controls.CraneToVehicle();
        Assert.False(controls[10].activeSelf);
    }
}
