/*
 * Enemy with one hit point that otherwise keeps the base walking behaviour. The Rigidbody2D is
 * fetched before base.Start marks it as a ghost, so movement can use it from the first physics
 * step.
 */
using UnityEngine;

public class ArnyangScript : Enemy
{
    public override void Start()
    {
        HP = 1;
        enemyRigidbody = GetComponent<Rigidbody2D>();
        base.Start();
    }


    public override void Update()
    {
        base.Update();

    }



    public override void MoveAlgorithm()
    {
        base.MoveAlgorithm();
    }



    public override bool CheckIsChangeDirec()
    {
        return base.CheckIsChangeDirec();
    }


    public override void OnDrawGizmosSelected()
    {
        base.OnDrawGizmosSelected();
    }




}
