using System.Linq;
using Assets.Scripts.Interfaces;
using UnityEngine;
using Xunit;
using static GlobalInventory.ResourceType;
using Stance = PlayerStance.Stance;

public class PlayingTests
{
    private static Transform Player => GameObject.FindGameObjectWithTag("Player").transform;

    [Fact]
    public void WalkingFollowsTheCameraRunningIsFasterAndPauseStops()
    {
        Play.Start();
        Play.Run("Vertical 1", "wait 1");
        Assert.InRange(Player.position.z, 5f, 5.2f);
        Assert.InRange(Player.forward.z, 0.99f, 1.01f);
        Assert.Equal("FootStep", Player.GetComponent<AudioSource>().lastPlayed.name);
        Play.Run("Running", "wait 1");
        Assert.InRange(Player.position.z, 13.2f, 13.3f);
        Assert.Equal("FootStepRun", Player.GetComponent<AudioSource>().lastPlayed.name);
        var paused = Play.Run("Pause");
        Assert.Contains("Wood: 0", paused);
        var position = Player.position;
        Play.Run("wait 1");
        Assert.Equal(position.z, Player.position.z);
    }

    [Fact]
    public void WalkingIntoTheCratePushesItAndAFallenCrateIsPutBack()
    {
        Play.Start();
        var crate = Play.Named("Crate");
        Play.Run("Vertical -1", "wait 1.2");
        Assert.True(crate.transform.position.z < -6.5f);
        crate.transform.position = new Vector3(0, -2, -20);
        Assert.Contains("Obstacle Crate (0.00, 0.10,", Play.Run("Vertical 0"));
    }

    [Fact]
    public void CameraFollowsAtItsHeight()
    {
        Play.Start();
        var camera = GameObject.FindGameObjectWithTag("MainCamera").transform;
        Play.Run("Vertical 1", "wait 0.1");
        Assert.Equal(-10f, camera.position.z);
        Play.Run("wait 2");
        Assert.InRange(camera.position.z, -4f, -1f);
        Assert.Equal(10f, camera.position.y);
    }
}
