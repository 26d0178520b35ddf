/*
 * Base for walking enemies. Update flips the sprite and checks for death. FixedUpdate checks for
 * death zones, then landing, then moves. Ground, wall and ledge detection use small zero-distance
 * box casts placed around the enemy's collider, against the wall layers. Enemies start as ghosts:
 * they do not move and bullets ignore them until something such as MobSpownScript clears isGhost.
 * Dying turns them back into ghosts before they are destroyed.
 */
using UnityEngine;

public class Enemy : MonoBehaviour
{
    public int HP;
    public int MoveSpeed;

    /// <summary>
    /// Facing direction as -1 (left) or 1 (right). Probes and velocity multiply by this value.
    /// </summary>
    public int Movepos = -1;
    /// <summary>
    /// Airborne state from the previous physics step, used to spot the moment of landing.
    /// </summary>
    public bool isOnSky;
    public bool isGhost;
    public float headpersent = 0.75f;
    //몬스터 블록에대한 컴포넌트를 가지고 있을예시
    public Rigidbody2D enemyRigidbody;
    public BoxCollider2D enemyCollider;
    public BoxCollider2D HitBox;
    public Animator enemyAnimator;





    /// <summary>
    /// Every enemy begins inactive. Subclasses that set fields should do so before calling this.
    /// </summary>
    public virtual void Start()
    {
        isGhost = true;
    }



    // Update is called once per frame
    public virtual void Update()
    {
        SetFilp();
        CheckDead();
    }

    public virtual void FixedUpdate()
    {
        CheckDeadZoneHit();
        CheckIsOnSky();
        MoveAlgorithm();

    }


    /// <summary>
    /// Vertical velocity is kept so gravity still applies. The direction check runs even for
    /// ghosts.
    /// </summary>
    public virtual void MoveAlgorithm()
    {
        if (!isGhost)
            enemyRigidbody.velocity = new Vector2(Movepos * MoveSpeed, enemyRigidbody.velocity.y);
        //Cliff , 뒤로도 못감
        if (CheckIsChangeDirec())
        {
            Movepos *= -1;
        }
    }


    /// <summary>
    /// A landing is airborne on the last step and grounded now, which fires the hook exactly once
    /// per landing.
    /// </summary>
    public void CheckIsOnSky()
    {
        if (isOnSky && CheckUnder())
        {
            //착지시 명령어를 실행하는 함수
            LandingWallFirstCommand();
        }
        isOnSky = !CheckUnder();
    }

    /// <summary>
    /// Turning happens only while grounded. The enemy turns when a wall is ahead or no ground lies
    /// ahead.
    /// </summary>
    public virtual bool CheckIsChangeDirec()
    {
        return CheckUnder() && (CheckFrontWall() || (!CheckFrontGround()));
    }

    public virtual void LandingWallFirstCommand() { }

    /// <summary>
    /// Two distinct layer bits, so adding them equals OR-ing the masks.
    /// </summary>
    public int GetWallLayer()
    {
        return LayerMask.GetMask("wallObject")+LayerMask.GetMask("EnemyInteractionWall");
    }

    public bool CheckUnder()
    {
        Vector3 BoxPos = EasyToUnity.GetBoxColPos(transform, enemyCollider);
        float Width = EasyToUnity.GetBoxColWidth(transform, enemyCollider);
        float Height = EasyToUnity.GetBoxColHeight(transform, enemyCollider);
        if (GetUnderRayCastHit(BoxPos, Width, Height))
            return true;
        return false;



    }

    public RaycastHit2D GetUnderRayCastHit(Vector2 BoxPos, float width, float height)
    {
        // A strip 90% of the collider's width and 0.1 tall, just under its bottom. For example, a
        // centre y of 0 and a height of 1 give a centre of -0.55, covering -0.5 to -0.6. The
        // narrower width keeps side walls from counting as ground.
        Vector2 BoxCastBoxPos = new Vector2(BoxPos.x, BoxPos.y - height / 2 - 0.05f);

        Vector2 BoxCastBoxSize = new Vector2(width * 0.9f, 0.1f);


        return Physics2D.BoxCast(BoxCastBoxPos, BoxCastBoxSize, 0, Vector2.zero, 0, GetWallLayer());

    }



    public bool CheckFrontWall()
    {

        Vector3 BoxPos = EasyToUnity.GetBoxColPos(transform, enemyCollider);
        float Width = EasyToUnity.GetBoxColWidth(transform, enemyCollider);
        float Height = EasyToUnity.GetBoxColHeight(transform, enemyCollider);
        if (GetFrontWallRayCastHit(BoxPos, Width, Height))
            return true;
        return false;

    }


    public RaycastHit2D GetFrontWallRayCastHit(Vector2 BoxPos, float width, float height)
    {
        // A 0.025-wide slab on the leading edge, 90% of the height, so the floor and ceiling are
        // not counted as walls.
        Vector2 BoxCastBoxPos = new Vector2(BoxPos.x + Movepos * width / 2, BoxPos.y);


        Vector2 BoxCastBoxSize = new Vector2(0.025f, height * 0.9f);


        return Physics2D.BoxCast(BoxCastBoxPos, BoxCastBoxSize, 0, Vector2.zero, 0, GetWallLayer());

    }



    public bool CheckFrontGround()
    {

        Vector3 BoxPos = EasyToUnity.GetBoxColPos(transform, enemyCollider);
        float Width = EasyToUnity.GetBoxColWidth(transform, enemyCollider);
        float Height = EasyToUnity.GetBoxColHeight(transform, enemyCollider);
        RaycastHit2D hit = GetFrontGroundRayCastHit(BoxPos, Width, Height);
        RaycastHit2D hit2 = GetBehindGroundRayCastHit(BoxPos, Width, Height);
        // Ground counts as present if it lies ahead, or if neither probe finds ground. This covers
        // standing on a ledge narrower than the collider, where the enemy keeps going instead of
        // flipping.
        if ((hit) || (!hit && !hit2))
            return true;
        return false;

    }

    public RaycastHit2D GetFrontGroundRayCastHit(Vector2 BoxPos, float width, float height)
    {


        Vector2 BoxCastBoxSize = new Vector2(0.025f, 0.025f);
        // A 0.025 square just past the leading bottom corner. For example, centre x 0, width 1 and
        // Movepos 1 give x 0.5125, with y at 0.0125 below the bottom.
        Vector2 BoxCastBoxPos = new Vector2(BoxPos.x + ((width / 2) + (BoxCastBoxSize.x) / 2) * Movepos, BoxPos.y - (height / 2 + BoxCastBoxSize.y / 2));




        return Physics2D.BoxCast(BoxCastBoxPos, BoxCastBoxSize, 0, Vector2.zero, 0, GetWallLayer());

    }


    public RaycastHit2D GetBehindGroundRayCastHit(Vector2 BoxPos, float width, float height)
    {


        Vector2 BoxCastBoxSize = new Vector2(0.025f, 0.025f);
        // The same square mirrored to the trailing bottom corner.
        Vector2 BoxCastBoxPos = new Vector2(BoxPos.x - ((width / 2) + (BoxCastBoxSize.x) / 2) * Movepos, BoxPos.y - (height / 2 + BoxCastBoxSize.y / 2));




        return Physics2D.BoxCast(BoxCastBoxPos, BoxCastBoxSize, 0, Vector2.zero, 0, GetWallLayer());

    }




    public void SetFilp()
    {

        // The sprite is flipped when moving right and left unflipped when moving left.
        GetComponent<SpriteRenderer>().flipX = Movepos == 1;

    }

    public virtual void DamagedCommand()
    {
        HP--;
    }

    public virtual void CheckDead()
    {
        if (HP <= 0)
            DeadCommand();
    }


    public virtual void DeadCommand()
    {
        SetGhost();
        enemyAnimator.SetTrigger("Dead");
        // "Kill" is looked up by name, so renaming that method silently stops the removal. The
        // death animation gets 0.5 seconds.
        Invoke("Kill", 0.5f);
    }
    void Kill()
    {
        Destroy(this.gameObject);
    }






    /// <summary>
    /// Stops the body, turns off its gravity and makes the collider a trigger, so the enemy no
    /// longer blocks anything. The null checks allow enemies without these components.
    /// </summary>
    public void SetGhost()
    {
        isGhost = true;
        if (enemyRigidbody != null)
        {
            enemyRigidbody.velocity = Vector2.zero;
            enemyRigidbody.gravityScale = 0;
        }
        if (enemyCollider != null)
            enemyCollider.isTrigger = true;


    }




    /// <summary>
    /// Overlap of the whole collider area with the DeadZone layer. It removes the enemy at once,
    /// with no death animation.
    /// </summary>
    void CheckDeadZoneHit()
    {
        Vector3 BoxPos = EasyToUnity.GetBoxColPos(transform, enemyCollider);
        float Width = EasyToUnity.GetBoxColWidth(transform, enemyCollider);
        float Height = EasyToUnity.GetBoxColHeight(transform, enemyCollider);
        if (GetDeadZoneRayCastHit(BoxPos, Width, Height))
            DeadZoneCommand();
    }
    public RaycastHit2D GetDeadZoneRayCastHit(Vector2 BoxPos, float width, float height)
    {
        Vector2 BoxCastBoxSize = new Vector2(width, height);
        return Physics2D.BoxCast(BoxPos, BoxCastBoxSize, 0, Vector2.zero, 0, LayerMask.GetMask("DeadZone"));
    }
    void DeadZoneCommand()
    {
        Destroy(this.gameObject);
    }



    /// <summary>
    /// Draws the same box as GetFrontWallRayCastHit. Keep the two in step when probe sizes change.
    /// </summary>
    public virtual void OnDrawGizmosSelected()
    {
        Gizmos.color = Color.red;
        Vector3 BoxPos = EasyToUnity.GetBoxColPos(transform, enemyCollider);
        float Width = EasyToUnity.GetBoxColWidth(transform, enemyCollider);
        float Height = EasyToUnity.GetBoxColHeight(transform, enemyCollider);

        Vector2 BoxCastBoxPos = new Vector2(BoxPos.x + Movepos * Width / 2, BoxPos.y);


        Vector2 BoxCastBoxSize = new Vector2(0.025f, Height * 0.9f);


        Gizmos.DrawCube(BoxCastBoxPos, BoxCastBoxSize);
    }




}
