/*
 * Block that can be hit from below only once. It stops the player's rise, plays its "Dead"
 * animation, spawns an optional object above itself and bounces.
 */
using UnityEngine;

public class ChangingBrickBoxScript : BoxObject
{
    public Animator animator;


    bool Dead;
    public GameObject InsideObject;
    public override void UpAction(PlayerController player)
    {
        if (!Dead)
        {
            if (player != null) player.playerRigidbody.velocity = new Vector2(player.playerRigidbody.velocity.x, 0);

            animator.SetTrigger("Dead");
            // The spawned object appears 1.5 units above the block's pivot.
            if (InsideObject != null) Instantiate(InsideObject, new Vector3(transform.position.x, transform.position.y + 1.5f, transform.position.z), Quaternion.identity);

            base.UpAction(player);
            // Set after the bounce starts, so any later hit does nothing.
            Dead = true;
        }
    }





    void Start()
    {
        
    }

    void Update()
    {
        
    }
}
