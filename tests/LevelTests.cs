/*
 * Builds levels with Level.Build, advances time with Engine.Run, and checks what the level's
 * scripts have done by then: theme styling, spike colours and motion, and sectors and the
 * shockwave scrolling left. Play wipes the scene and statics first, so one test can build several
 * themes in turn. Each rebuild makes new objects, so each block looks up the ThemeChanger again.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class LevelTests : SceneTest
{
    static Level Play(int theme, float seconds = 0.02f)
    {
        // Without this reset, objects and PlayerPrefs from an earlier Play in the same test would
        // remain, and FindObjectOfType could return the previous level's ThemeChanger.
        Reset();
        Level level = Level.Build(theme);
        Engine.Run(seconds);
        return level;
    }

    static void AssertLooks(Level level, string shipSprite, Color32 shockwave, Color32 camera)
    {
        Assert.Equal(shipSprite, level.ship.GetComponent<SpriteRenderer>().sprite.name);
        Assert.Equal((Color)shockwave, level.shockwave.GetComponent<ParticleSystem>().startColor);
        Assert.Equal((Color)camera, level.camera.GetComponent<Camera>().backgroundColor);
    }

    [Fact]
    public void ThemesRestyleTheLevelTheTextsTheShipAndTheCamera()
    {
        Level level = Play(2);
        ThemeChanger themes = Object.FindObjectOfType<ThemeChanger>();
        Assert.All(themes.FG.Take(4).Concat(themes.MS.Take(4)).Concat(themes.MS2G.Take(4)), g => Assert.False(g.activeSelf));
        Assert.Equal("FGE1", themes.FG[4].GetComponent<SpriteRenderer>().sprite.name);
        Assert.Equal(-5.5f, themes.MS2G[4].transform.position.y);
        AssertLooks(level, "ShipT2", new Color32(255, 255, 255, 255), new Color32(82, 52, 79, 255));

        level = Play(3);
        themes = Object.FindObjectOfType<ThemeChanger>();
        Assert.Equal(new Vector3(0, 5.5f, 1), themes.MS2G[0].transform.position);
        Assert.Equal(new Vector3(16, -5.5f, 1), themes.MS2G[4].transform.position);
        Assert.Equal("MSE2", themes.MS[0].GetComponent<SpriteRenderer>().sprite.name);
        AssertLooks(level, "ShipT3", new Color32(107, 120, 116, 255), new Color32(96, 93, 93, 255));

        level = Play(4);
        themes = Object.FindObjectOfType<ThemeChanger>();
        Color black = new Color32(0, 0, 0, 255);
        Assert.All(new[] { themes.score.GetComponent<Text>(), themes.coins.GetComponent<Text>(), themes.Todaysbest, themes.Topscore }, t => Assert.Equal(black, t.color));
        Assert.Equal(black, themes.Line2.GetComponent<SpriteRenderer>().color);
        AssertLooks(level, "ShipT4", new Color32(255, 255, 255, 255), new Color32(244, 255, 148, 255));

        // Theme 0 gives the T5 ship, so theme numbers and sprite suffixes do not match one to one.
        level = Play(0);
        themes = Object.FindObjectOfType<ThemeChanger>();
        Assert.Equal("MS2E4", themes.MS2G[1].GetComponent<SpriteRenderer>().sprite.name);
        Assert.Equal((Color)new Color32(255, 255, 255, 255), themes.Todaysbest.color);
        AssertLooks(level, "ShipT5", new Color32(107, 120, 116, 255), new Color32(5, 166, 240, 255));
    }

    [Fact]
    public void SpikesTakeTheColourOfTheFirstSavedFlagOrYellow()
    {
        // The flag is set after the constructor's reset and before building. Build and Run are
        // called directly because Play would delete the flag.
        PlayerPrefs.SetInt("ST4", 1);
        Level level = Level.Build(3);
        Engine.Run(0.02f);
        foreach (GameObject spike in new[] { level.spike, level.vspike, level.wedge })
            Assert.Equal((Color)new Color32(225, 246, 11, 255), spike.GetComponent<SpriteRenderer>().color);

        // Play's reset deletes the flag, so this build falls back to yellow.
        level = Play(0);
        foreach (GameObject spike in new[] { level.spike, level.vspike, level.wedge })
            Assert.Equal((Color)new Color32(255, 222, 0, 255), spike.GetComponent<SpriteRenderer>().color);
    }

    [Fact]
    public void SpikeWithNoSpeedTurnsFifteenDegreesASecond()
    {
        Level level = Play(0, 1);
        // One second at fifteen degrees a second gives 15 on z, compared to three decimal places.
        Assert.Equal(15, level.spike.transform.eulerAngles.z, 3);
    }

    [Fact]
    public void VspikePlaysItsAnimationAfterTheDelay()
    {
        Level level = Play(0, 0.4f);
        Animator animator = level.vspike.GetComponent<Animator>();
        // At 0.4 seconds no state is set yet, and by 0.6 it is VspikeDown, so the delay ends in
        // between.
        Assert.Null(animator.state);
        Engine.Run(0.2f);
        Assert.Equal("VspikeDown", animator.state);
        Assert.Equal(1.5f, animator.speed);
    }

    [Fact]
    public void WedgespikeWithNoSpeedBobsUpToItsHeightAtTwo()
    {
        Level level = Play(0, 0.5f);
        // The heights fit 2 units a second: 1 at 0.5 seconds and 2 at 1.0, then 0.7 seconds back
        // down gives 2 - 1.4 = 0.6.
        Assert.Equal(1, level.wedge.transform.position.y, 4);
        Engine.Run(0.5f);
        Assert.Equal(2, level.wedge.transform.position.y, 4);
        Engine.Run(0.7f);
        Assert.Equal(0.6f, level.wedge.transform.position.y, 4);
    }

    [Fact]
    public void SectorScrollsLeftWithItsSpikesAndGoesBackToThePoolBehindTheCamera()
    {
        Level level = Level.Build(0);
        // The sector is moved before any time runs, which Play would not allow because it runs
        // time straight after building.
        level.section.transform.position = new Vector3(-17, 0, 0);
        Engine.Run(0.4f);
        // 0.4 seconds at 2 units a second gives -17 - 0.8 = -17.8, and the spike's matching x
        // shows it moves with the sector.
        Assert.Equal(-17.8f, level.section.transform.position.x, 4);
        Assert.Equal(level.section.transform.position.x, level.spike.transform.position.x, 4);
        Assert.True(level.section.activeSelf);
        // Another 0.2 seconds takes it to about -18.2, where it is deactivated along with its
        // spike.
        Engine.Run(0.2f);
        Assert.False(level.section.activeSelf);
        Assert.False(level.spike.activeInHierarchy);
    }

    [Fact]
    public void ShockwaveScrollsLeftAtTheSectorSpeed()
    {
        Level level = Play(0, 1);
        // One second at speed 2 gives -2, which fits a start at x = 0.
        Assert.Equal(-2, level.shockwave.transform.position.x, 4);
    }
}
