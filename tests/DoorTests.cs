/*
 * Checks the pipe and door links between Map0 and Map1. Going in makes the player a ghost with a
 * trigger collider. A trigger collider gets no push-out in the physics step, so the player can
 * sink through solid ground. The tests also check what carries over to the new scene: the form,
 * HP, facing, the map id and the medal flags.
 */
using UnityEngine;
using Xunit;

public class DoorTests
{
    static Vector3 At => Play.Player.transform.position;

    [Fact]
    public void DownThroughThePipeIntoMapOne()
    {
        Play.Start();
        DataBaseManager.playerHP = 2;
        // Puts the player on top of the pipe at x -1.5, where DownArrow starts the entry.
        Play.Player.transform.position = new Vector3(-1.5f, -1);
        Play.Keys("x3");
        Play.Keys("DownArrow");
        var player = Play.Player;
        Assert.True(player.isGhost);
        Assert.True(player.GetComponent<BoxCollider2D>().isTrigger);
        Assert.Equal(-4, player.playerRigidbody.velocity.y);
        Assert.True(player.GetComponent<Animator>().GetBool("usetile"));
        Play.Keys("x74");
        // After these frames the scene is still Map0; the next frame switches it to Map1, and the
        // one after sets MapId.
        Assert.Equal("Map0", Engine.SceneName);
        Play.Keys("");
        Assert.Equal("Map1", Engine.SceneName);
        Assert.Equal("NormalHina(Clone)", Play.Player.name);
        Play.Keys("");
        Assert.Equal(1, DataBaseManager.MapId);
        Assert.Equal(-3f, At.x, 3);
        Assert.True(Play.Player.isGhost);
        Play.Keys("x30");
        Assert.False(Play.Player.isGhost);
        // After 30 frames in Map1 the player is solid again and can walk out of the exit.
        Assert.False(Play.Player.GetComponent<BoxCollider2D>().isTrigger);
        Play.Keys("RightArrow x40");
        Assert.True(At.x > 1);
        // The camera stays at the origin while the player walks past x 1, so it is held by the
        // map's limits.
        Assert.Equal(new Vector3(0, 0, -10), Camera.main.transform.position);
        // The HP of 2, set before the pipe, survives the scene change, and the HUD still lacks its
        // third icon.
        Assert.Equal(2, DataBaseManager.playerHP);
        Assert.Null(Play.Find("HP2"));
    }

    [Fact]
    public void UpDoorKeepsGunHinaAndTheSideDoorLeadsBackWithTheMedal()
    {
        Play.Start();
        Play.BecomeGunHina(14);
        Play.Keys("UpArrow");
        Play.Keys("x76");
        Assert.Equal("Map1", Engine.SceneName);
        Assert.IsType<GunHinaController>(Play.Player);
        Assert.Equal(5f, At.x, 1);
        Assert.Equal(-2.5f, At.y, 3);
        Assert.True(Play.Player.GetComponent<SpriteRenderer>().flipX);
        Play.Keys("x30");
        Assert.True(At.x < 4.5f);
        // Walks right for at most 200 frames, stopping as soon as the side door has loaded Map0.
        for (int i = 0; i < 200 && Engine.SceneName == "Map1"; i++) Play.Keys("RightArrow");
        Assert.Equal("Map0", Engine.SceneName);
        Assert.True(DataBaseManager.gameData.mapData[0].Medal[1]);
        Play.Keys("");
        Assert.IsType<GunHinaController>(Play.Player);
        Assert.Equal(0, DataBaseManager.MapId);
        // The player comes back at x 8 and walks clear of the door. The camera follows it past x 8
        // but stays at y 3.
        Assert.Equal(8f, At.x, 1);
        Play.Keys("x30");
        Assert.True(At.x > 8.9f);
        Assert.True(Camera.main.transform.position.x > 8);
        Assert.Equal(3, Camera.main.transform.position.y);
        Assert.NotNull(Play.Find("Medal1"));
    }

    [Fact]
    public void UpOrDownWithNoDoorDoesNothing()
    {
        Play.Start();
        Play.Keys("x3");
        Play.Keys("DownArrow x10");
        Play.Keys("UpArrow x100");
        Assert.False(Play.Player.isGhost);
        Assert.Equal("Map0", Engine.SceneName);
        // Neither key moved the player from its start at (1, -2) or made it a ghost.
        Assert.Equal(new Vector3(1, -2), At);
    }
}
