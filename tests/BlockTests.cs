/*
 * Checks the blocks the player hits from below on the first map and the pickups it touches there.
 * JumpUnder places the player under a block, holds Z and returns two peaks that the tests compare
 * with the block's rest height. Each test calls Play.Start first, so every test begins from a new
 * game.
 */
using System;
using System.Linq;
using UnityEngine;
using Xunit;

public class BlockTests
{
    /// <summary>Jumps from under x with Z held, and gives the highest y of the player and of the watched object.</summary>
    static (float player, float watched) JumpUnder(float x, GameObject watched)
    {
        Play.Player.transform.position = new Vector3(x, -2);
        Play.Keys("x3");
        // Both peaks start from the current heights, so an object that never moves reports its own
        // rest y.
        float player = -2, top = watched.transform.position.y;
        for (int i = 0; i < 60; i++)
        {
            // Z is held only for the first 30 of the 60 frames, and the peaks are read after every
            // frame.
            Play.Keys(i < 30 ? "Z" : "");
            player = Math.Max(player, Play.Player.transform.position.y);
            top = Math.Max(top, watched.transform.position.y);
        }
        return (player, top);
    }

    [Fact]
    public void BrickBoxVanishesAndStopsTheRise()
    {
        Play.Start();
        var brick = Play.Find("BrickBox1");
        // The brick stops the rise: the player's peak never gets above 0.01, and afterwards the
        // player is back at -2.
        Assert.True(JumpUnder(5, brick).player <= 0.01f);
        Assert.False(brick.activeSelf);
        Assert.Equal(-2f, Play.Player.transform.position.y, 3);
    }

    [Fact]
    public void QuestionBoxBumpsOnceAndIsDead()
    {
        Play.Start();
        var box = Play.Find("QuestionBox");
        // The peak of 1.3 is a bump of 0.3 above the box's rest height of 1, which the next assert
        // checks.
        Assert.Equal(1.3f, JumpUnder(7, box).watched, 3);
        Assert.Equal(1f, box.transform.position.y, 3);
        Assert.True(box.GetComponent<Animator>().GetBool("Dead"));
        // On the second jump the box no longer moves, because it is now dead.
        var again = JumpUnder(7, box);
        Assert.Equal(0f, again.player, 2); // head against the box
        Assert.Equal(1f, again.watched, 3);
    }

    [Fact]
    public void ChangingBrickBoxPutsOutTheSeedOnce()
    {
        Play.Start();
        var box = Play.Find("ChangingBrickBox");
        Assert.Equal(1.3f, JumpUnder(9, box).watched, 3);
        Assert.True(box.GetComponent<Animator>().GetBool("Dead"));
        // Assert.Single fails on zero seeds and on several, so exactly one seed comes out, at the
        // box's x of 9.
        var seed = Assert.Single(Engine.Live, o => o.name == "PowerSeed(Clone)");
        Assert.Equal(9, seed.transform.position.x);
        JumpUnder(9, box);
        Assert.Single(Engine.Live, o => o.name == "PowerSeed(Clone)");
    }

    [Fact]
    public void CoinsAreTakenByTouch()
    {
        Play.Start();
        Play.Keys("RightArrow x40");
        Assert.Null(Play.Find("Coin1"));
        Assert.Null(Play.Find("Coin2"));
    }

    [Fact]
    public void BigCoinMarksItsMedalOnTheMapGroupAndTheHud()
    {
        Play.Start();
        Assert.Null(Play.Find("Medal0"));
        Play.Player.transform.position = new Vector3(12, -2);
        Play.Keys("x2");
        Assert.Null(Play.Find("BigCoin"));
        // The big coin sets only the first medal flag, in both mapData entries 0 and 1, and the
        // HUD shows Medal0 with the Medal3 sprite but no Medal1.
        Assert.True(DataBaseManager.gameData.mapData[0].Medal[0]);
        Assert.True(DataBaseManager.gameData.mapData[1].Medal[0]);
        Assert.False(DataBaseManager.gameData.mapData[0].Medal[1]);
        var medal = Play.Find("Medal0");
        Assert.Equal("Medal3", medal.GetComponent<UnityEngine.UI.Image>().sprite.name);
        Assert.Null(Play.Find("Medal1"));
    }
}
