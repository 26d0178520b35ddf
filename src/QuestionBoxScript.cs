/*
 * Question block that can be hit from below only once. It stops the player's rise, plays its
 * "Dead" animation and bounces.
 */
using UnityEngine;

public class QuestionBoxScript : BoxObject
{
    public Animator animator;

    bool Dead;
    public override void UpAction(PlayerController player)
    {
        if (!Dead)
        {
            if (player != null) player.playerRigidbody.velocity = new Vector2(player.playerRigidbody.velocity.x, 0);
            animator.SetTrigger("Dead");

            base.UpAction(player);
            // Later hits are ignored.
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
