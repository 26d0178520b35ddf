/*
 * Enemy that slides back and forth between its start position and a point one hitbox-height above
 * it. When isgoingUp is false, the sprite is flipped and the point is below instead. It pauses for
 * a random time at each end. Movement runs in Update using Time.deltaTime, and FixedUpdate is
 * emptied, so none of the base death-zone, landing or ground probes run.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class HeaShamSprite : Enemy
{
    //생성에서 나올떄는 위로 다른 때는 아래로 나오기
    public bool isgoingUp;
    bool isGoForward = true;
    Vector3 NextPos;
    Vector3 FirstPos;

    bool isStop;
    public override void Start()
    {
        FirstPos = transform.position;
        // The travel distance equals the scaled HitBox height.
        if (isgoingUp)
            NextPos = new Vector3(transform.position.x, transform.position.y + EasyToUnity.GetBoxColHeight(transform, HitBox), transform.position.z);
        else
        {
            Debug.Log(transform.position.y - EasyToUnity.GetBoxColHeight(transform, HitBox));
            GetComponent<SpriteRenderer>().flipY = true;
            NextPos = new Vector3(transform.position.x, transform.position.y - EasyToUnity.GetBoxColHeight(transform, HitBox), transform.position.z);
        }
        // base.Start marks it as a ghost, so it stays still until activated.
        base.Start();
    }

    // Update is called once per frame
    public override void Update()
    {

        // isStop is set at each end and cleared by UnFreeze.
        if (!isGhost && !isStop)
            MoveAlgorithm();
        CheckDead();

    }

    public override void FixedUpdate()
    {

    }




    public override void MoveAlgorithm()
    {
        Debug.Log(string.Format("FirstPos{0} , NextPos{1} , IsGoForward : {2}", FirstPos, NextPos, isGoForward));
        // MoveTowards lands exactly on its target, so this equality check does trigger. The step
        // below still runs in this same call, moving the object one step off the end point before
        // the pause applies.
        if (transform.position == NextPos)
        {
            isStop = true;
            isGoForward = false;
            StartCoroutine(UnFreeze(Random.RandomRange(0.5f, 2f)));
        }
        // The object also matches this at spawn, so its first call already pauses for 0.3 to 2
        // seconds.
        if (transform.position == FirstPos)
        {
            isStop = true;
            isGoForward = true;
            StartCoroutine(UnFreeze(Random.RandomRange(0.3f, 2f)));
        }




        if (isGoForward)
        {
            transform.position = Vector3.MoveTowards(transform.position, NextPos, MoveSpeed * Time.deltaTime);
        }
        else
        {
            transform.position = Vector3.MoveTowards(transform.position, FirstPos, MoveSpeed * Time.deltaTime);
        }

    }
    IEnumerator UnFreeze(float time)
    {
        yield return new WaitForSeconds(time);
        isStop = false;
    }




    public override void OnDrawGizmosSelected()
    {

    }


}
