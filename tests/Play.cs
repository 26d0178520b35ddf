// What the tests share: a fresh start of the game as the example builds it, with the save file in
// a temporary folder, and a look-up of the scene's objects.
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

public static class Play
{
    /// <summary>A new game in a new process: the game's statics as at start, no save file unless given.</summary>
    public static void Start(string scene = "Map0", string saveFolder = null)
    {
        Application.persistentDataPath = saveFolder ?? Directory.CreateTempSubdirectory().FullName;
        DataBaseManager.IsFirst = true;
        DataBaseManager.IsUseTile = false;
        DataBaseManager.PreparationMapId = -1;
        DataBaseManager.MapId = 0;
        DataBaseManager.gameData = null;
        Time.timeScale = 1;
        Scenes.Register();
        Engine.LoadScene(scene);
        Keys(""); // no key left held from an earlier test
    }

    public static string Keys(string line) => Program.Play(line);
    public static GameObject Find(string name) => Engine.Live.FirstOrDefault(o => o.name == name);
    public static PlayerController Player => EasyToUnity.GetPlayer();

    /// <summary>GunHina takes the player's place at (x, -2), as the seed does it.</summary>
    public static PlayerController BecomeGunHina(float x)
    {
        var old = Player.gameObject;
        Object.Instantiate(Resources.Load<GameObject>(Scenes.GunHina), new Vector3(x, -2), Quaternion.identity);
        Object.Destroy(old);
        Keys("x2");
        return Player;
    }
}
