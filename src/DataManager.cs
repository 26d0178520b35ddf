/*
 * Save data, static session state and the creation of the default save file. GameData holds one
 * MapData per map. SetBasic builds 50 default entries, fills in maps 0 and 1, and writes the
 * result as JSON to the persistent path. LoadGameData reads it back into the static gameData.
 * GameManager calls SetBasic only when no file exists and then calls LoadGameData.
 */
using System.Collections.Generic;
using UnityEngine;
using System.IO;

[System.Serializable]
public class GameData
{
    public List<MapData> mapData = new List<MapData>();
}
[System.Serializable]
public class MapData
{


    public bool isclear;
    public int MapCharactor;



    public Vector2 StartPos;
    /// <summary>
    /// One flag per collectible medal. BigCoinScript indexes this list by GoldId.
    /// </summary>
    public List<bool> Medal = new List<bool> { false, false, false };
    public List<Vector2> CameraLimit = new List<Vector2>();

    /// <summary>
    /// Ids of maps that share medal progress. Collecting a medal on one map sets it on every map
    /// listed here.
    /// </summary>
    public List<int> MapGroup = new List<int>();



}

//클리어여부나 
public static class DataBaseManager
{

    /// <summary>
    /// Cleared by GameManager.Awake so that its one-time setup runs only for the first scene that
    /// loads.
    /// </summary>
    public static bool IsFirst = true;
    public static int PreparationMapId = -1;


    //Use Tile
    public static bool IsUseTile;

    public static Vector2 TileNextPos = new Vector2();
    public static Vector2 TileCameraPos = new Vector2();
    public static Vector2 TileAnimationDirection = new Vector2();
    public static string NextTilePlayer;


    /// <summary>
    /// Index into gameData.mapData for the map being played.
    /// </summary>
    public static int MapId = 0;
    public static int playerMaxHP = 3;




    /// <summary>
    /// Stays null until LoadGameData finds a save file.
    /// </summary>
    public static GameData gameData;

    public static bool InGame = false;
    public static int playerHP;
    // 현재 캐릭터
    public static GameObject CurrentPlayer;


    public static string GetgameDataPath()
    {
        // Stored under Application.persistentDataPath, the player's writable data folder.
        return Path.Combine(Application.persistentDataPath, "playerData.json");
    }

    /// <summary>
    /// Overwrites any existing save with fresh defaults. The helper calls index maps 0 and 1, so
    /// the list must be filled first.
    /// </summary>
    public static void SetBasic()
    {
        GameData gamedata = new GameData();

        for (int x = 0; x < 50; x++)
        {
            gamedata.mapData.Add(new MapData());
        }
        SetCameraLimit(ref gamedata);
        SetMapGroup(ref gamedata);
        SetMapChar(ref gamedata);
        SetStartCharactorPos(ref gamedata);
        string savedata = JsonUtility.ToJson(gamedata);
        Debug.Log(savedata);
        File.WriteAllText(GetgameDataPath(), savedata);

    }

    static void SetMapChar(ref GameData gamedata)
    {
        // GameManager spawns the NormalHina prefab when the current map's value is 3.
        gamedata.mapData[0].MapCharactor = 3;
        gamedata.mapData[1].MapCharactor = 3;

    }

    static void SetMapGroup(ref GameData gamedata)
    {
        gamedata.mapData[0].MapGroup = new List<int> { 0, 1 };
        gamedata.mapData[1].MapGroup = new List<int> { 0, 1 };

    }

    static void SetCameraLimit(ref GameData gamedata)
    {
        gamedata.mapData[0].CameraLimit.Add(new Vector2(1000, 3));
        gamedata.mapData[0].CameraLimit.Add(new Vector2(6, 3));

        gamedata.mapData[1].CameraLimit.Add(new Vector2(0, 0));
        gamedata.mapData[1].CameraLimit.Add(new Vector2(0, 0));

    }

    static void SetStartCharactorPos(ref GameData gamedata)
    {
        gamedata.mapData[0].StartPos = new Vector2(1, -2);
    }

    /// <summary>
    /// If no file exists, gameData keeps its previous value instead of being reset.
    /// </summary>
    public static void LoadGameData()
    {
        string savePath = GetgameDataPath();
        if (File.Exists(savePath))
        {
            gameData = JsonUtility.FromJson<GameData>(File.ReadAllText(savePath));
        }
    }



}
