using UnityEngine;


#if UNITY_EDITOR
using UnityEditor;
#endif
using System.IO;
public class GameManager : MonoBehaviour
{
    public void Awake()
    {
        if (DataBaseManager.IsFirst)
        {
            DataBaseManager.IsFirst = false;
            Debug.Log("do");
            DataBaseManager.playerHP = DataBaseManager.playerMaxHP;
            DataBaseManager.MapId = 0;
            if (!File.Exists(DataBaseManager.GetgameDataPath()))
                DataBaseManager.SetBasic();
            DataBaseManager.LoadGameData();
            if (DataBaseManager.gameData.mapData[DataBaseManager.MapId].MapCharactor == 3)
            {


                Instantiate(Resources.Load<GameObject>("GameObject/Player/hina/NormalHina"), new Vector3(DataBaseManager.gameData.mapData[DataBaseManager.MapId].StartPos.x,
                DataBaseManager.gameData.mapData[DataBaseManager.MapId].StartPos.y, 0), Quaternion.identity);



            }


        }
        if (DataBaseManager.IsUseTile)
        {

            Debug.Log(DataBaseManager.NextTilePlayer);
            GameObject obj = Resources.Load<GameObject>(DataBaseManager.NextTilePlayer);
            if (obj != null)
            {
                Instantiate(obj);
            }
        }


    }
    public void Update()
    {
        if (DataBaseManager.InGame)
        {

        }


    }
}
