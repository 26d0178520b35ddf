/*
 * Checks that Play.Start leaves a save file and spawns the player at the start of map zero, and
 * that starting again with a save present loads from that file and leaves it unchanged.
 */
using System.IO;
using UnityEngine;
using Xunit;

public class StartTests
{
    [Fact]
    public void NewGameWritesTheSaveAndPutsHinaAtTheStartOfMapZero()
    {
        Play.Start();
        var save = Path.Combine(Application.persistentDataPath, "playerData.json");
        Assert.True(File.Exists(save));
        Assert.Equal(50, DataBaseManager.gameData.mapData.Count);
        Assert.Equal(new[] { 0, 1 }, DataBaseManager.gameData.mapData[1].MapGroup);
        Assert.Equal("NormalHina(Clone)", Play.Player.name);
        Assert.Equal(new Vector3(1, -2), Play.Player.transform.position);
        Assert.Equal(3, DataBaseManager.playerHP);
    }

    [Fact]
    public void StartWithASaveFileReadsItAndDoesNotWriteIt()
    {
        Play.Start();
        var save = Path.Combine(Application.persistentDataPath, "playerData.json");
        // The first start saved StartPos x as 1. Changing it to 3 means a player at (3, -2) proves
        // the second start read the file.
        var saved = File.ReadAllText(save).Replace("\"StartPos\":{\"x\":1,", "\"StartPos\":{\"x\":3,");
        File.WriteAllText(save, saved);
        Play.Start("Map0", Application.persistentDataPath);
        Assert.Equal(new Vector3(3, -2), Play.Player.transform.position);
        // Comparing the full text shows the second start did not alter the edited save.
        Assert.Equal(saved, File.ReadAllText(save));
    }
}
