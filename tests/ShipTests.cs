/*
 * Drives the Ship's tap and trigger handlers on a freshly built level and checks the warp, coin
 * and crash sequences over time. Each outcome is partly identified by the name of the last sound
 * played.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class ShipTests : SceneTest
{
    readonly Level level;

    public ShipTests()
    {
        // xUnit creates a new instance for each test, so each test builds its own level after the
        // base constructor's reset.
        level = Level.Build(0);
    }

    string LastSound
    {
        // Last throws if no sound has been played yet.
        get { return level.speaker.played.Last().name; }
    }

    void Touch(string tag)
    {
        // The handler is called directly with the trap's collider, and the tag set just before
        // picks the branch the ship takes.
        Engine.Run(0.1f);
        level.trap.tag = tag;
        level.ship.SendMessage("OnTriggerEnter2D", level.trap.GetComponent<Collider2D>());
    }

    [Fact]
    public void WarpLandsWhereThePointerWasAtTheTapAndGrowsBack()
    {
        Engine.Run(0.1f);
        level.pointer.transform.position = new Vector3(3, 1.5f, 0);
        level.ship.GetComponent<Ship>().tapbtn();
        // Moving the pointer after the tap shows that the landing spot is fixed when the tap
        // happens.
        level.pointer.transform.position = new Vector3(-2, -2, 0);
        Assert.False(level.radar.activeSelf);
        Assert.Equal(1.5f, level.orb.transform.localScale.x);
        Assert.Equal("warpSound", LastSound);

        Engine.Run(0.1f);
        // At 0.1 seconds the ship is shrinking but still at the origin. It lands at (3, 1.5) by
        // 0.22 seconds and is full size again by 0.42, when the orb is gone.
        Assert.InRange(level.ship.transform.localScale.x, 0.2f, 0.9f);
        Assert.Equal(Vector3.zero, level.ship.transform.position);
        Engine.Run(0.12f);
        Assert.Equal(new Vector3(3, 1.5f, 0), level.ship.transform.position);
        Assert.True(level.radar.activeSelf);
        Assert.Equal(1.5f, level.orb.transform.localScale.x);
        Engine.Run(0.2f);
        Assert.Equal(1, level.ship.transform.localScale.x, 4);
        Assert.Equal(0, level.orb.transform.localScale.x);
    }

    [Fact]
    public void CoinLeavesAShockwaveAndCounts()
    {
        Engine.Run(0.1f);
        level.ship.SendMessage("OnTriggerEnter2D", level.coin.GetComponent<Collider2D>());
        shockwave copy = Object.FindObjectsOfType<shockwave>().Single(s => s.gameObject != level.shockwave);
        Assert.Equal(level.coin.transform.position, copy.transform.position);
        Assert.False(level.coin.activeSelf);
        Assert.Equal("pickup", LastSound);
        Assert.Equal(1, GameManager.coinscore);
    }

    [Theory]
    [InlineData("spike")]
    [InlineData("Trap2")]
    public void CrashSlicesTheShipAndEndsTheGameASecondLater(string tag)
    {
        Touch(tag);
        Assert.False(level.ship.activeSelf);
        Assert.NotEmpty(Object.FindObjectsOfType<Rigidbody2D>());
        Assert.Equal("ShipDestroyedSound", LastSound);
        // One frame later the camera is off y = 0 because of the shake. Game over shows between
        // 0.92 and 1.02 seconds after the crash.
        Engine.Run(0.02f);
        Assert.NotEqual(0, level.camera.transform.position.y);
        Engine.Run(0.9f);
        Assert.False(level.gameover.activeSelf);
        Engine.Run(0.1f);
        Assert.True(level.gameover.activeSelf);
    }

    [Theory]
    [InlineData("boundup", 5)]
    [InlineData("bounddown", -5)]
    public void BoundPinsTheShipThenSlicesItOnTheNextFrame(string tag, float y)
    {
        Touch(tag);
        // In the same frame the ship is pinned at y = ±5 and still active, though the crash sound
        // has already played.
        Assert.Equal(new Vector3(0, y, 1), level.ship.transform.position);
        Assert.True(level.ship.activeSelf);
        Assert.Equal("ShipDestroyedSound", LastSound);
        Engine.Run(0.02f);
        Assert.False(level.ship.activeSelf);
        Assert.NotEmpty(Object.FindObjectsOfType<Rigidbody2D>());
        Engine.Run(1);
        Assert.True(level.gameover.activeSelf);
    }
}
