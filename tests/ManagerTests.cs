/*
 * Checks GameManager, CameraFollow2D and SoundManager through their static entry points on a
 * freshly built level.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class ManagerTests : SceneTest
{
    [Fact]
    public void GameManagerStartsTheLevelAndGameOverStopsIt()
    {
        Level level = Level.Build(0);
        Engine.Run(0.1f);
        Assert.Equal(2, sector.secspeed);
        Assert.False(level.gameover.activeSelf);

        // GameOver acts at once: the next assertions hold without running another frame.
        GameManager.Instance.GameOver();
        Assert.True(level.gameover.activeSelf);
        Assert.Equal(0, sector.secspeed);
    }

    [Fact]
    public void CameraFollowsAlongXAndShakesBrieflyAroundThatPlace()
    {
        Level level = Level.Build(0);
        level.ship.transform.position = new Vector3(5, 2, 0);
        Engine.Run(0.1f);
        Vector3 place = new Vector3(5, 0, -10);
        // With the ship at (5, 2) the camera sits at (5, 0, -10), so it takes only the ship's x.
        Assert.Equal(place, level.camera.transform.position);

        CameraFollow2D.ShakeScene();
        Engine.Run(0.02f);
        Vector3 shaken = level.camera.transform.position;
        Assert.NotEqual(place, shaken);
        // The shake moves the camera at most 0.3 from that place, and 0.5 seconds later it is back
        // exactly.
        Assert.InRange((shaken - place).magnitude, 0, 0.3f);
        Engine.Run(0.5f);
        Assert.Equal(place, level.camera.transform.position);
    }

    [Fact]
    public void PlaySFXPlaysTheClipOfThatNameOnly()
    {
        Level level = Level.Build(0);
        SoundManager.PlaySFX("pickup");
        // An unknown name plays nothing and throws nothing.
        SoundManager.PlaySFX("no such clip");
        Assert.Equal(new[] { "pickup" }, level.speaker.played.Select(clip => clip.name));
    }
}
