/*
 * Stationary test enemy whose MoveSpeed is 0. It replaces the base movement with its own landing
 * and turning logic.
 */
using UnityEngine;

public class SampleEnemy : Enemy
{
    /// <summary>
    /// base.Start is not called, so isGhost is not set here.
    /// </summary>
    public override void Start()
    {
        HP = 1;
        MoveSpeed = 0;
        enemyRigidbody = GetComponent<Rigidbody2D>();
    }
    public override void Update()
    {
        base.Update();

    }

    /// <summary>
    /// Ignores isGhost. Unlike the base rule, it turns whenever a wall or a drop lies ahead,
    /// without needing ground underneath.
    /// </summary>
    public override void MoveAlgorithm()
    {


        enemyRigidbody.velocity = new Vector2(Movepos * MoveSpeed, enemyRigidbody.velocity.y);


        // On landing, the vertical velocity is zeroed.
        if (isOnSky && CheckUnder())
        {
            enemyRigidbody.velocity = new Vector2(Movepos * MoveSpeed, 0);
        }
        if (CheckFrontWall() || (!CheckFrontGround()))
        {
            Movepos *= -1;
        }
        isOnSky = !CheckUnder();


    }


    public override void OnDrawGizmosSelected()
    {
        base.OnDrawGizmosSelected();
    }




}
