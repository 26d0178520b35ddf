using System.IO;
using UnityEngine;
using Xunit;

public class StartTests
{
    [Fact]
    public void NewGameWritesTheSaveAndPutsHinaAtTheStartOfMapZero()
    {
        Play.Start();
        var save = Path.Combine(Application.dataPath, "playerData.json");
        Assert.True(File.Exists(save));
        Assert.Equal(50, DataBaseManager.gameData.mapData.Count);
        Assert.Equal(new[] { 0, 1 }, DataBaseManager.gameData.mapData[1].MapGroup);
        Assert.Equal("NormalHina(Clone)", Play.Player.name);
        Assert.Equal(new Vector3(1, -2), Play.Player.transform.position);
        Assert.Equal(3, DataBaseManager.playerHP);
    }
}
