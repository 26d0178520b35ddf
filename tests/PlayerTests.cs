/*
 * Checks how the player moves on the first map: walking, running, facing, jumping, the camera, the
 * one-way platform and the pit. Peak plays one frame per Keys call and returns the highest y, so a
 * test can compare held and tapped jumps. The player starts at (1, -2) on the ground, and each
 * test starts a new game.
 */
using System;
using UnityEngine;
using Xunit;

public class PlayerTests
{
    static float X => Play.Player.transform.position.x;
    static float Y => Play.Player.transform.position.y;

    /// <summary>Plays the frames one by one, Z held for the first ones, and gives the highest y.</summary>
    static float Peak(int zFrames, int frames)
    {
        float peak = Y;
        for (int i = 0; i < frames; i++)
        {
            Play.Keys(i < zFrames ? "Z" : "");
            peak = Math.Max(peak, Y);
        }
        return peak;
    }

    [Fact]
    public void WalkingAndRunningFaceTheWayPressedAndWallsStopThem()
    {
        Play.Start();
        Play.Keys("RightArrow x25");
        // The player starts at x 1, so this is the distance covered in the 25 walking frames.
        float walked = X - 1;
        Play.Keys("x20");
        float from = X;
        Play.Keys("RightArrow LeftShift x25");
        // Running for the same 25 frames must cover more than 1.5 times the walking distance.
        Assert.True(X - from > 1.5f * walked, $"walked {walked}, ran {X - from}");
        Assert.False(Play.Player.GetComponent<SpriteRenderer>().flipX);
        // isFront is 1 when facing right and -1 when facing left, always together with flipX.
        Assert.Equal(1, Play.Player.isFront);
        Play.Keys("LeftArrow x3");
        Assert.True(Play.Player.GetComponent<SpriteRenderer>().flipX);
        Assert.Equal(-1, Play.Player.isFront);
        Play.Keys("LeftArrow x100");
        Assert.Equal(-0.375f, X, 3); // against the pipe's side
        Assert.Equal(-2f, Y, 3);
    }

    [Fact]
    public void JumpRisesAndLandsAndOnlyFromTheGround()
    {
        Play.Start();
        Play.Keys("x2");
        float held = Peak(30, 70);
        Assert.Equal(-2f, Y, 3);
        float tapped = Peak(1, 70);
        // A one-frame tap must rise above -1.5 but peak at least 2 lower than a jump with Z held
        // for 30 frames.
        Assert.True(tapped > -1.5f && tapped < held - 2, $"tapped {tapped}, held {held}");

        Peak(28, 28); // near the top
        Play.Keys("");
        Play.Keys("Z"); // in mid-air, long before landing
        float top = Y;
        bool landed = false;
        for (int i = 0; i < 60; i++)
        {
            Play.Keys("");
            // The Z pressed in mid-air gives no second jump. The player never rises 0.5 above
            // where the press was made, and it stays at -2 once it has landed.
            Assert.True(Y < top + 0.5f);
            if (landed) Assert.Equal(-2f, Y, 3);
            landed |= Y < -1.999f;
        }
        Assert.True(landed);

        Peak(30, 30);
        while (Y > -0.8f) Play.Keys("");
        Play.Keys("Z"); // a few frames before landing
        Assert.True(Peak(0, 20) > -1);
    }

    [Fact]
    public void CameraFollowsInsideTheMapLimits()
    {
        Play.Start();
        Play.Keys("x10");
        // The player is at x 1, yet the camera sits at x 6, so the left limit holds it; a jump
        // does not move it off y 3.
        Assert.Equal(new Vector3(6, 3, -10), Camera.main.transform.position);
        Peak(30, 30);
        Assert.Equal(3, Camera.main.transform.position.y);
        Play.Keys("RightArrow LeftShift x40");
        Play.Keys("x40");
        Assert.True(X > 12);
        // Once the player is past x 12, the camera's x follows it to one decimal place.
        Assert.Equal(X, Camera.main.transform.position.x, 1);
        Assert.Equal(3, Camera.main.transform.position.y);
    }

    [Fact]
    public void OneWayPlatformIsJumpedThroughFromBelowAndStoodOn()
    {
        Play.Start();
        Play.Player.transform.position = new Vector3(17, -2);
        Play.Keys("x5");
        // The platform is at x 17. Jumping from below passes through it above y 0.5, and falling
        // back leaves the player standing on it.
        Assert.True(Peak(30, 80) > 0.5f);
        Assert.Equal(0.5f, Y, 3); // on the platform's top, at 0
    }

    [Fact]
    public void FallIntoThePitDeactivatesThePlayer()
    {
        Play.Start();
        var player = Play.Player;
        player.transform.position = new Vector3(31.5f, 30);
        for (int i = 0; i < 300 && player.gameObject.activeSelf; i++)
        {
            Play.Keys("");
            // Falling speed may go past -35 by at most one step of gravity at scale 4 and 0.02
            // seconds, which is 0.7848, plus 0.01 of slack.
            Assert.True(player.playerRigidbody.velocity.y >= -35 - 9.81f * 4 * 0.02f - 0.01f);
        }
        Assert.False(player.gameObject.activeSelf);
    }
}
