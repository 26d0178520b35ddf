/*
 * Collectible that records one medal for every map in the current map's group, then removes
 * itself.
 */
using UnityEngine;

public class BigCoinScript : BoxObject
{
    public int GoldId;
    /// <summary>
    /// For example, with MapId 0 and MapGroup {0, 1}, Medal[GoldId] becomes true on maps 0 and 1.
    /// GoldId must be a valid index into Medal, which has three entries by default.
    /// </summary>
    public override void InAction(PlayerController player)
    {
        foreach (int i in DataBaseManager.gameData.mapData[DataBaseManager.MapId].MapGroup)
        {
            DataBaseManager.gameData.mapData[i].Medal[GoldId] = true;
        }
        Destroy(this.gameObject);
    }


}
