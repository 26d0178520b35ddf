/*
 * Pickup whose only effect is to remove itself when entered.
 */
using UnityEngine;

public class CoinScript : BoxObject
{
    public override void InAction(PlayerController player)
    {
        Destroy(this.gameObject);
    }
}
