/*
 * Breakable block: hitting it from below stops the player's vertical motion and hides the block.
 */
using UnityEngine;

public class BrickBoxScript : BoxObject
{
    /// <summary>
    /// Does not call the base bounce, because the block is deactivated at once.
    /// </summary>
    public override void UpAction(PlayerController player)
    {
        if (player != null) player.playerRigidbody.velocity = new Vector2(player.playerRigidbody.velocity.x, 0);


        gameObject.SetActive(false);

    }


   


    void Start()
    {
        
    }

    void Update()
    {
        
    }
}
