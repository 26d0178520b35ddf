/*
 * Redraws the HP and medal icons every frame from DataBaseManager's static state. Icons are
 * toggled, never created, so the lists must hold enough entries for playerMaxHP and for three
 * medals.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;
using TMPro;

public class MainCanvasScript : MonoBehaviour
{
    public List<GameObject> HPInterface;
    public List<GameObject> MedalInterface;
    public List<Sprite> MedalSpriteList;
    void Start()
    {
        
    }

    void Update()
    {
        SetHp();
        SetMedal();
    }

    void SetHp()
    {
        // For example, playerHP 2 and playerMaxHP 5 turn on icons 0 and 1 and turn off 2 to 4.
        // HPInterface needs at least playerMaxHP entries.
        for(int i=0;i<DataBaseManager.playerHP;i++)
        {
            HPInterface[i].SetActive(true);
        }
        for (int i = DataBaseManager.playerHP; i < DataBaseManager.playerMaxHP; i++)
        {
            HPInterface[i].SetActive(false);
        }
       

    }
    void SetMedal()
    {
        // Checks three medal flags for the current MapId. Icons are only ever switched on here, so
        // a medal that is later cleared keeps its icon.
        for (int i = 0; i < 3; i++)
        {
            if (DataBaseManager.gameData.mapData[DataBaseManager.MapId].Medal[i])
            {
                Debug.Log("true");
                MedalInterface[i].SetActive(true);
                // Each collected medal shows the sprite at the map's MapCharactor index, so
                // MedalSpriteList must cover every value of that index.
                MedalInterface[i].GetComponentInChildren<Image>().sprite = MedalSpriteList[DataBaseManager.gameData.mapData[DataBaseManager.MapId].MapCharactor];
            }
        }
    }
}
