/*
 * Checks the enemies on the first map and one in Map1. Enemies stay asleep as ghosts until the
 * player comes near. Once awake they walk and turn at walls and ledges. A stomp kills them, while
 * a side touch costs the player one HP, once within the invincibility time. PlayUntil runs empty
 * frames until its condition holds, then asserts it, so a timeout fails the test.
 */
using System;
using UnityEngine;
using Xunit;

public class EnemyTests
{
    static void PlayUntil(Func<bool> done, int frames = 300)
    {
        for (int i = 0; i < frames && !done(); i++) Play.Keys("");
        // Checked once more after the loop, because the loop also ends when the frames run out.
        Assert.True(done());
    }

    /// <summary>Drops the player from just above the enemy and checks the stomp kills it.</summary>
    static void StompKills(Enemy enemy)
    {
        var player = Play.Player;
        // Places the player 1.25 above the enemy, so it falls onto it with no input.
        player.transform.position = enemy.transform.position + new Vector3(0, 1.25f);
        PlayUntil(() => enemy.HP == 0, 30);
        Play.Keys("x2");
        Assert.True(player.playerRigidbody.velocity.y > 10); // bounced
        // A stomp costs no HP: the player still has the 3 it starts with.
        Assert.Equal(3, DataBaseManager.playerHP);
        Assert.True(enemy.isGhost);
        Assert.True(enemy.enemyAnimator.GetBool("Dead"));
        Play.Keys("x25");
        // A destroyed object compares equal to null, so this shows the enemy was removed within
        // the next 25 frames.
        Assert.True(enemy == null);
    }

    [Fact]
    public void EnemyWakesWhenSeenAndTurnsAtTheWallAndTheLedge()
    {
        Play.Start();
        var enemy = Play.Find("Arnyang1").GetComponent<Enemy>();
        Play.Keys("x30");
        // Until the player comes near, the enemy is a ghost and stays at x 25; moving the player
        // to x 19 wakes it.
        Assert.True(enemy.isGhost);
        Assert.Equal(25f, enemy.transform.position.x);
        Play.Player.transform.position = new Vector3(19, -2);
        PlayUntil(() => enemy.Movepos == 1);
        Assert.False(enemy.isGhost);
        Assert.True(enemy.transform.position.x < 23);
        Play.Keys("");
        Assert.True(enemy.GetComponent<SpriteRenderer>().flipX);
        // The enemy keeps walking until it turns back at the ledge past x 27.5, still at y -1.125
        // on the ground.
        PlayUntil(() => enemy.Movepos == -1);
        Assert.True(enemy.transform.position.x > 27.5f);
        Assert.Equal(-1.125f, enemy.transform.position.y, 3);
    }

    [Fact]
    public void StompFromAboveKillsTheEnemy()
    {
        Play.Start();
        var enemy = Play.Find("Arnyang2").GetComponent<Enemy>();
        Play.Keys("");
        Play.Player.transform.position = new Vector3(40, -2);
        PlayUntil(() => !enemy.isGhost);
        StompKills(enemy);
    }

    [Fact]
    public void SideTouchCostsOneHpOnceWithinTheInvincibility()
    {
        Play.Start();
        Play.Player.transform.position = new Vector3(33.5f, -2);
        // The player is placed at x 33.5, into the enemy's path, and the test waits until the
        // first hit.
        PlayUntil(() => DataBaseManager.playerHP < 3);
        Assert.Equal(2, DataBaseManager.playerHP);
        // A red channel of 0.8 marks the invincibility. It is still 0.8 when the 40 frames without
        // a second hit have passed, and back to 1 after 20 more.
        Assert.Equal(0.8f, Play.Player.GetComponent<SpriteRenderer>().color.r, 3);
        Play.Keys("x2");
        Assert.Null(Play.Find("HP2"));
        Assert.NotNull(Play.Find("HP1"));
        Play.Keys("x40");
        Assert.Equal(2, DataBaseManager.playerHP);
        Play.Keys("x20");
        Assert.Equal(1f, Play.Player.GetComponent<SpriteRenderer>().color.r, 3);
    }

    [Fact]
    public void EnemyInTheDeadZoneIsRemovedAtOnce()
    {
        Play.Start();
        var enemy = Play.Find("Arnyang2").GetComponent<Enemy>();
        // At (31.5, -4) the enemy is dropped into the dead zone and must be removed within 60
        // frames.
        enemy.transform.position = new Vector3(31.5f, -4);
        PlayUntil(() => enemy == null, 60);
        Assert.True(enemy.transform.position.y > -6); // as it touched the zone, not later
    }

    [Fact]
    public void HeaShamRisesOneHitBoxAndComesBack()
    {
        Play.Start();
        var sham = Play.Find("HeaSham");
        Play.Player.transform.position = new Vector3(40, -2);
        // Waits up to 400 frames for HeaSham to rise from -2 to -1, which is one box height.
        PlayUntil(() => sham.transform.position.y > -1.001f, 400);
        Assert.Equal(-1f, sham.transform.position.y, 4);
        Play.Keys("x5");
        Assert.Equal(-1f, sham.transform.position.y, 1); // pauses at the top
        PlayUntil(() => sham.transform.position.y < -1.999f, 400);
        // HeaSham goes back down to -2 at the x of 44 it rose from.
        Assert.Equal(44f, sham.transform.position.x);
    }

    [Fact]
    public void SampleEnemyStandsFacingAwayFromTheWallAndDiesWhenStomped()
    {
        Play.Start("Map1");
        var enemy = Play.Find("SampleEnemy").GetComponent<Enemy>();
        Play.Keys("x10");
        // The sample enemy has 1 HP, faces away from the wall with Movepos 1, and has not moved
        // from x -7.125 after ten frames.
        Assert.Equal(1, enemy.HP);
        Assert.Equal(1, enemy.Movepos);
        Assert.True(enemy.GetComponent<SpriteRenderer>().flipX);
        Assert.Equal(-7.125f, enemy.transform.position.x);
        StompKills(enemy);
    }
}
