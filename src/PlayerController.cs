/*
 * Drives a 2D platformer player. Update reads input into flags, moves the camera and sets animator
 * values. FixedUpdate caches the collider box, applies movement and runs zero-distance box casts
 * for ground, enemies, dead zones, trigger blocks, head boxes and door tiles. Touching a door tile
 * stores its destination in DataBaseManager statics and loads a scene after 1.5 s. In the new
 * scene, Start reads those statics back to place the player and camera. While in ghost state,
 * movement and checks are skipped. Public virtual hooks let subclasses add actions.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using DG.Tweening;
using UnityEngine.Tilemaps;
using UnityEngine.SceneManagement;
using UnityEngine.Events;

public class PlayerController : MonoBehaviour
{
    #region Varity
    /// <summary>
    /// Facing as 1 or -1. It is used as a multiplier for front-side casts and mirrored positions,
    /// and a zero input leaves it unchanged.
    /// </summary>
    public int isFront = 1;
    public Rigidbody2D playerRigidbody;
    private Animator playeranimator;
    private SpriteRenderer playerRenderer;
    private BoxCollider2D playerCollider;
    [SerializeField] BoxCollider2D HitBox;
    [SerializeField] int JumpForce;
    public int slowspeed = 8;
    public int fastspeed = 16;
    [SerializeField] List<Vector2> CameraLimitN;
    /// <summary>
    /// Replaced by slowspeed or fastspeed on every physics step, so the 10 here has no effect once
    /// movement runs.
    /// </summary>
    float speed = 10;
    /// <summary>
    /// Copied into DataBaseManager.NextTilePlayer when a door tile is used.
    /// </summary>
    [SerializeField] string PrefebPosition;

    Tween CameraMoveTween;
    /// <summary>
    /// isPushJumpKey is a buffered press that lasts 0.1 s. isPushingJumpKey means Z is still held
    /// and is used for variable jump height. The two Doubled flags stop an enemy contact from
    /// firing again until no enemy overlaps.
    /// </summary>
    bool isrunning, startjump, isground, isPushJumpKey, isPushingJumpKey, Jumping, doesmovebuttonclicked, IsMoveButtonClickFirst, isEnemyUnderDoubled, isEnemyHitDoubled;
    bool isInvincibility;//無敵時間中
    /// <summary>
    /// While true, Move, the physics checks and input handling are skipped, but the camera,
    /// animator and Extra hooks still run.
    /// </summary>
    public bool isGhost;
    /// <summary>
    /// The world-space collider centre and size, refreshed by SetCol at Start, on each FixedUpdate
    /// and before each tile check.
    /// </summary>
    public Vector2 BoxPos;
    public float width, height;
    private KeyCode LeftKey, RightKey, JumpKey;

    Coroutine FirstEnterjumpCoroutine;
    #endregion

    #region General
    private void Awake()
    {
        // Cached in Awake because Start's CheckTileAnimation already moves the camera.
        mainCamera = Camera.main;
        playerRigidbody = GetComponent<Rigidbody2D>();
        playeranimator = GetComponent<Animator>();
        playerRenderer = GetComponent<SpriteRenderer>();
        playerCollider = GetComponent<BoxCollider2D>();
    }
    void Start()
    {
        CheckTileAnimation();
        SetCol();
    }
    void Update()
    {

        CameraMove();
        SetAnimationVal();
        CheckAllInUpdate();
        ExtraUpdateDo();
    }
    void FixedUpdate()
    {
        // Refreshing the box first keeps every cast in this step aligned with where the body is
        // now.
        SetCol();
        if (!isGhost)
        {
            Move();
            CheckAllInFixedUpdate();
        }
        ExtraFixedUpdateDo();
    }
    public virtual void ExtraFixedUpdateDo()
    {

    }
    public virtual void ExtraUpdateDo()
    {

    }
    void CheckIsFront()
    {
        if (Input.GetAxis("Horizontal") > 0)
        {
            isFront = 1;
        }
        if (Input.GetAxis("Horizontal") < 0)
        {
            isFront = -1;
        }
    }
    #endregion

    #region tileandmove
    public void CheckTileAnimation()
    {
        // A pending map id of -1 means none. It is promoted to MapId before anything reads
        // CameraLimit, so the camera clamps to the new map.
        if (DataBaseManager.PreparationMapId != -1)
        {
            DataBaseManager.MapId = DataBaseManager.PreparationMapId;
            DataBaseManager.PreparationMapId = -1;
        }
        if (DataBaseManager.IsUseTile)
        {
            DataBaseManager.IsUseTile = false;
            // Velocity is set after SetGhost, because SetGhost zeroes it. Invoke finds SetHuman by
            // name, so renaming that method silently stops the player from ever leaving ghost
            // state.
            if (DataBaseManager.TileAnimationDirection.x < 0)
            {
                playerRenderer.flipX = true;
            }

            transform.position = DataBaseManager.TileNextPos;
            mainCamera.transform.position = new Vector3(DataBaseManager.TileCameraPos.x, DataBaseManager.TileCameraPos.y, -10);
            SetGhost();
            playerRigidbody.velocity = DataBaseManager.TileAnimationDirection;


            Invoke("SetHuman", 0.5f);
        }
    }
    public int GetWallLayerMask()
    {
        return LayerMask.GetMask("wallObject") + LayerMask.GetMask("PlayerInteractionWall");
    }
    private Camera mainCamera;
    private void CameraMove()
    {
        // The camera y snaps at once, while the tween eases toward the target over 0.2 s. As a
        // result, only x is visibly smoothed.
        Vector3 CamerasMovePos = GetCameraMovePos();
        DOCameraMoving(CamerasMovePos, 0.2f);
    }
    Vector3 GetCameraMovePos()
    {
        Vector3 CamerasMovePos = GetCameraMovePosFirst();
        CamerasMovePos = CheckPosCameraLimit(CamerasMovePos);
        ChangeCameraYPosDirectly(CamerasMovePos);
        return CamerasMovePos;
    }
    void ChangeCameraYPosDirectly(Vector3 GoToCameraPos)
    {
        Vector3 Pos = mainCamera.transform.position;
        Pos.y = GoToCameraPos.y;
        mainCamera.transform.position = Pos;
    }
    /// <summary>
    /// Gives a vertical dead zone. The camera moves up only when the player is at least half an
    /// orthographic size above its centre, and down as soon as the player is below it. For example,
    /// with size 5, camera y 0 and player y 3, 3 ≥ 2.5 gives camera y 0.5. The x value always
    /// follows the player.
    /// </summary>
    Vector3 GetCameraMovePosFirst()
    {
        Vector3 NowCameraPos = mainCamera.transform.position;

        if (transform.position.y - mainCamera.transform.position.y >= mainCamera.orthographicSize * 0.5f)
        {
            NowCameraPos.y = transform.position.y - mainCamera.orthographicSize * 0.5f;
        }
        if (transform.position.y - mainCamera.transform.position.y < 0)
        {
            NowCameraPos.y = transform.position.y;
        }
        NowCameraPos.x = transform.position.x;
        return NowCameraPos;
    }
    /// <summary>
    /// CameraLimit[1] is the minimum corner and [0] the maximum. If they cross, the [0] value wins
    /// because it is applied second.
    /// </summary>
    Vector3 CheckPosCameraLimit(Vector3 Pos)
    {
        if (Pos.x < DataBaseManager.gameData.mapData[DataBaseManager.MapId].CameraLimit[1].x)
        {
            Pos.x = DataBaseManager.gameData.mapData[DataBaseManager.MapId].CameraLimit[1].x;
        }

        if (Pos.x > DataBaseManager.gameData.mapData[DataBaseManager.MapId].CameraLimit[0].x)
        {
            Pos.x = DataBaseManager.gameData.mapData[DataBaseManager.MapId].CameraLimit[0].x;
        }

        if (Pos.y < DataBaseManager.gameData.mapData[DataBaseManager.MapId].CameraLimit[1].y)
        {
            Pos.y = DataBaseManager.gameData.mapData[DataBaseManager.MapId].CameraLimit[1].y;
        }
        if (Pos.y > DataBaseManager.gameData.mapData[DataBaseManager.MapId].CameraLimit[0].y)
        {
            Pos.y = DataBaseManager.gameData.mapData[DataBaseManager.MapId].CameraLimit[0].y;
        }
        return Pos;
    }

    void DOCameraMoving(Vector3 MovePos, float time)
    {
        // The tween is restarted every frame, so the old one is killed first. Otherwise two tweens
        // would fight over the camera position.
        if (CameraMoveTween != null)
            CameraMoveTween.Kill();
        CameraMoveTween = mainCamera.transform.DOMove(MovePos, time);
    }
    void Move()
    {
        ChangeSpeed();
        RunningSmoothly();
        StartJump();
        LimitFallingSpeed();
    }
    void LimitFallingSpeed()
    {
        if (playerRigidbody.velocity.y < -35)
        {
            playerRigidbody.velocity = new Vector2(playerRigidbody.velocity.x, -35);
        }
    }
    void StartJump()
    {
        // The flag is set in Update by CheckJump and used here, so the jump force is applied in a
        // physics step.
        if (startjump)
        {
            Jump();
            startjump = false;
        }
    }
    public virtual void ChangeSpeed()
    {
        if (isrunning)
        {
            speed = fastspeed;

        }
        else
        {
            speed = slowspeed;
        }
    }
    public virtual void Running()
    {
        RunningStraghtly();
    }
    public void RunningSmoothly()
    {
        MoveSmoothly(10f);
    }

    /// <summary>
    /// Each step closes a slipping × fixedDeltaTime share of the gap to the target speed. For
    /// example, with slipping 10 and dt 0.02, that is 20%: from 0 toward 8 the speed goes 1.6, then
    /// 2.88, and so on.
    /// </summary>
    public void MoveSmoothly(float slipping)
    {
        playerRigidbody.velocity = new Vector2(((Input.GetAxis("Horizontal") * speed) - playerRigidbody.velocity.x) * slipping * Time.fixedDeltaTime + playerRigidbody.velocity.x, playerRigidbody.velocity.y);
    }

    /// <summary>
    /// Sets horizontal speed at once, with no easing, unlike MoveSmoothly.
    /// </summary>
    void RunningStraghtly()
    {
        playerRigidbody.velocity = new Vector2(Input.GetAxis("Horizontal") * speed, playerRigidbody.velocity.y);
    }
    public void Jump()
    {

        Jumping = true;
        // Zeroing vertical velocity first makes the jump height the same whether the player was
        // rising or falling.
        playerRigidbody.velocity = new Vector2(playerRigidbody.velocity.x, 0);
        playerRigidbody.AddForce(new Vector2(0, JumpForce));
    }
    public void Jump(int Force)
    {
        Jumping = true;
        playerRigidbody.velocity = new Vector2(playerRigidbody.velocity.x, 0);
        playerRigidbody.AddForce(new Vector2(0, Force));
    }
    #endregion
    #region Checking
    void CheckAllInFixedUpdate()
    {
        CheckIsFront();
        CheckUnder();
        CheckBody();
        CheckTop();
        CheckFrontTile();
    }

    #region FrontHit
    void CheckFrontTile()
    {
        // Only the arrow keys count here, not the whole Horizontal axis.
        if (Input.GetKey(KeyCode.RightArrow) || Input.GetKey(KeyCode.LeftArrow))
        {
            SetCol();
            var FrontTilehit = GetTileFrontRayCasthit();
            if (FrontTilehit)
            {
                // After the 0.1 lift, the player is pushed sideways at 2 units per second into the
                // tile.
                transform.Translate(new Vector3(0, 0.1f, 0));
                tilehitCommand(FrontTilehit, new Vector2(isFront * 2, 0));
            }
        }
    }
    RaycastHit2D GetTileFrontRayCasthit()
    {
        Vector2 BoxSize= new Vector2(0.25f, 0.25f);
        // The box is 0.25 square, placed at the front side of the collider and resting on its
        // bottom edge.
        return EasyToUnity.MakeRayCastBox(new Vector2(BoxPos.x + (isFront * width / 2), BoxPos.y - (height / 2) + BoxSize.y / 2),BoxSize, LayerMask.GetMask("InsideObject"));
    }
    #endregion
    /// <summary>
    /// Runs in Update because GetKeyDown and GetKeyUp are true for only one frame and could be
    /// missed in FixedUpdate.
    /// </summary>
    void CheckAllInUpdate()
    {
        if (!isGhost)
        {
            CheckJump();
            CheckKey();
            CheckExtraKey();
            CheckMoveButtonClick();
        }
    }
    void CheckMoveButtonClick()
    {
        if (Input.GetAxis("Horizontal") == 0)
        {
            doesmovebuttonclicked = false;
        }
        else
        {
            doesmovebuttonclicked = true;
        }
    }
    void CheckJump()
    {
        // Jumps only on a buffered press while grounded. isground comes from the last physics
        // step, and the 0.1 s buffer lets a press just before landing still jump.
        if (isPushJumpKey && isground)
        {
            startjump = true;
            isPushJumpKey = false;
        }
    }

    void CheckKey()
    {
        if (Input.GetKeyDown(KeyCode.Z))
        {
            JumpButtonDownCommand();
        }
        if (Input.GetKeyUp(KeyCode.Z))
        {
            JumpButtonUpCommand();
        }

        if (Input.GetKeyUp(KeyCode.LeftShift))
        {
            RunningButtonUpCommand();
        }
        if (Input.GetKey(KeyCode.LeftShift))
        {
            RunningButtonCommand();
        }
        if (Input.GetKey(KeyCode.DownArrow))
        {
            DownButtonCommand();
        }
        if (Input.GetKey(KeyCode.UpArrow))
        {
            UpButtonCommand();
        }
    }

    public virtual void CheckExtraKey()
    {
        if (Input.GetKeyDown(KeyCode.X))
        {
            ExtraKeyDownCommand();
        }
        if (Input.GetKeyUp(KeyCode.X))
        {
            ExtraKeyCommand();
        }
        if (Input.GetKeyUp(KeyCode.X))
        {
            ExtraKeyUpCommand();
        }
    }

    public virtual void ExtraKeyDownCommand()
    {
        
    }
    public virtual void ExtraKeyUpCommand()
    {
       
    }
    public virtual void ExtraKeyCommand()
    {
        
    }

    #region UpHit
    public virtual void UpButtonCommand()
    {
        CheckUpTile();
    }

    void CheckUpTile()
    {
        SetCol();
        var uptilehit = GetTileRayUpCasthit();
        if (uptilehit)
        {
            tilehitCommand(uptilehit, new Vector2(0, 4));
        }
    }
    RaycastHit2D GetTileRayUpCasthit()
    {
        // A zero-distance BoxCast works as an overlap test. Here it uses a strip 0.2 high at the
        // top of the collider.
        var NowColPos = new Vector2(BoxPos.x, BoxPos.y + height / 2);
        var BoxSize = new Vector2(width, 0.2f);
        return Physics2D.BoxCast(NowColPos, BoxSize, 0, Vector2.down, 0, LayerMask.GetMask("InsideObject"));
    }
    #endregion
    #region DownHit
    public virtual void DownButtonCommand()
    {
        CheckDownTile();
    }

    void CheckDownTile()
    {
        SetCol();
        var tilehit = GetTileRayDownCasthit();
        if (tilehit)
        {
            tilehitCommand(tilehit, new Vector2(0, -4));
        }
    }
    public virtual void tilehitCommand(RaycastHit2D tilehit, Vector2 Direction)
    {
        // Ghost state zeroes velocity, so Direction is applied last, carrying the player into the
        // tile while the scene load waits.
        tileScript tilescript = tilehit.transform.gameObject.GetComponent<tileScript>();
        SetTileData(tilescript);
        SetGhost();
        playeranimator.SetTrigger("usetile");
        playerRigidbody.velocity = Direction;
    }
    /// <summary>
    /// These statics are what CheckTileAnimation reads after the scene named by insideName loads.
    /// </summary>
    public void SetTileData(tileScript tile)
    {
        DataBaseManager.NextTilePlayer = PrefebPosition;
        DataBaseManager.PreparationMapId = tile.MapId;
        DataBaseManager.TileNextPos = tile.pos;
        DataBaseManager.IsUseTile = true;
        DataBaseManager.TileAnimationDirection = tile.Direction;
        DataBaseManager.TileCameraPos = tile.CameraPos;
        StartCoroutine(GoInsidetime(tile.insideName, 1.5f));
    }
    private void OnDrawGizmos()
    {
        Gizmos.color=Color.yellow;


        var NowColPos = new Vector2(BoxPos.x, BoxPos.y - height / 2);
        var BoxSize = new Vector2(width, 0.08f);
        Gizmos.DrawCube(NowColPos, BoxSize);
    }
    IEnumerator GoInsidetime(string insideName,float time)
    {
        // This uses scaled time, so a zero timeScale would delay the load.
        yield return new WaitForSeconds(time);
        SceneManager.LoadScene(insideName);
    }
    RaycastHit2D GetTileRayDownCasthit()
    {
        // A strip 0.08 high along the collider's bottom edge, the same box the gizmo draws.
        var NowColPos = new Vector2(BoxPos.x, BoxPos.y - height / 2);
        var BoxSize = new Vector2(width, 0.08f);
        return Physics2D.BoxCast(NowColPos, BoxSize, 0, Vector2.down, 0, LayerMask.GetMask("InsideObject"));
    }
    #endregion
    #region RunningHit
    public virtual void RunningButtonCommand()
    {
        isrunning = true;
    }
    public virtual void RunningButtonUpCommand()
    {
        isrunning = false;
    }
    #endregion
    #region JumpHit
    public virtual void JumpButtonUpCommand()
    {
        isPushingJumpKey = false;
    }
    public virtual void JumpButtonDownCommand()
    {
        isPushJumpKey = true;
        isPushingJumpKey = true;

        CheckFirstEnterJump();
    }
    /// <summary>
    /// Restarting the coroutine on each press means only the newest press's 0.1 s window clears
    /// isPushJumpKey.
    /// </summary>
    void CheckFirstEnterJump()
    {
        if (FirstEnterjumpCoroutine != null)
        {
            StopCoroutine(FirstEnterjumpCoroutine);
            FirstEnterjumpCoroutine = null;
        }
        FirstEnterjumpCoroutine = StartCoroutine(JumpEnterFirst());

    }
    #endregion
    #region TopHit

    void CheckTop()
    {
        var BoxPos = EasyToUnity.GetBoxColPos(transform, playerCollider);
        var width = EasyToUnity.GetBoxColWidth(transform, playerCollider);
        var height = EasyToUnity.GetBoxColHeight(transform, playerCollider);
        // Every overlapping box gets UpAction on every physics step for as long as the overlap
        // lasts.
        foreach (RaycastHit2D Boxhit in GetBoxHitRayCast(BoxPos, width, height))
        {
            BoxObject inside = Boxhit.transform.GetComponentInParent<BoxObject>();
            BoxHitCommand(inside);

        }



    }

    BoxObject GetBox(RaycastHit2D Boxhit)
    {
        if (!Boxhit)
        {
            return null;
        }

        return Boxhit.transform.GetComponent<BoxObject>();

    }
    RaycastHit2D[] GetBoxHitRayCast(Vector2 BoxPos, float width, float height)
    {
        var BoxColPos = BoxPos + new Vector2(0, height / 2);
        // The strip is 95% of the collider width, about 2.5% narrower on each side, along the top
        // edge.
        var BoxColSize = new Vector2(width * 0.95f, 0.08f);
        return Physics2D.BoxCastAll(BoxColPos, BoxColSize, 0, Vector2.down, 0, LayerMask.GetMask("BoxHitbox"));
    }
    public virtual void BoxHitCommand(BoxObject Box)
    {
        Box.UpAction(gameObject.GetComponent<PlayerController>());
    }
    #endregion
    #region UnderHit
    void CheckUnder()
    {
        CheckGround();
        CheckUnderEnemy();
    }
    void CheckGround()
    {
        var BoxPos = EasyToUnity.GetBoxColPos(transform, playerCollider);
        var width = EasyToUnity.GetBoxColWidth(transform, playerCollider);
        var height = EasyToUnity.GetBoxColHeight(transform, playerCollider);

        RaycastHit2D ground = groundHitRayCast(BoxPos, width, height);


        // isground still holds the previous step's value here, because OnGroundCommand updates it
        // afterwards. This order is what lets the first landing be detected.
        if (ground && !isground)//if firstenter ground
        {
            OnGroundFirstTimeCommand();
        }

        if (ground)
        {
            OnGroundCommand();
        }
        else
        {
            NotOnGroundCommand();
        }
    }

    RaycastHit2D groundHitRayCast(Vector2 BoxPos, float width, float height)
    {
        var BoxcolPos = BoxPos - new Vector2(0, height / 2);
        var BoxSize = new Vector2(width, 0.08f);
        return Physics2D.BoxCast(BoxcolPos, BoxSize, 0, Vector2.down, 0, GetWallLayerMask());
    }
    public virtual void OnGroundFirstTimeCommand()
    {
        Jumping = false;
    }
    public virtual void OnGroundCommand()
    {
        if (doesmovebuttonclicked)
        {
            MoveButtonClickOnGroundCommand();
        }
        else
        {
            NotMoveButtonClickOnGroundCommand();
        }
        // IsMoveButtonClickFirst is set while moving on the ground. The first grounded step with
        // no input fires FirstTimeMoveButtonClickOnGroundCommand once, which clears it.
        if (!doesmovebuttonclicked && IsMoveButtonClickFirst)
        {
            FirstTimeMoveButtonClickOnGroundCommand();
        }
        isground = true;
    }
    public virtual void MoveButtonClickOnGroundCommand()
    {
        IsMoveButtonClickFirst = true;
        playerRigidbody.gravityScale = 4;
    }
    public virtual void NotMoveButtonClickOnGroundCommand()
    {

    }
    public virtual void FirstTimeMoveButtonClickOnGroundCommand()
    {
        IsMoveButtonClickFirst = false;
    }
    public virtual void NotOnGroundCommand()
    {
        // While rising from a jump with Z released, gravity is four times normal, which cuts the
        // jump short. Holding Z keeps gravity at 4.
        if (Jumping && !isPushingJumpKey && playerRigidbody.velocity.y > 0)
        {
            playerRigidbody.gravityScale = 16;
        }
        else
        {
            playerRigidbody.gravityScale = 4;
        }
        isground = false;
    }

    void CheckUnderEnemy()
    {
        var PlayerBoxPos = EasyToUnity.GetBoxColPos(transform, playerCollider);
        var PlayerColWidth = EasyToUnity.GetBoxColWidth(transform, playerCollider);
        var PlayerColHeight = EasyToUnity.GetBoxColHeight(transform, playerCollider);

        RaycastHit2D Enemyhit = GetEnemyRayCast(PlayerBoxPos, PlayerColWidth, PlayerColHeight);
        Enemy enemyscript = GetEnemyScript(Enemyhit);
        if (Enemyhit)
        {
            Debug.Log(enemyscript);
        }
        // Each contact is either a stomp or a hit, decided by CheckIsUpPersent. Its Doubled flag
        // blocks repeats until a step with no enemy overlap resets both flags.
        if (Enemyhit && !enemyscript.isGhost && !isEnemyUnderDoubled && CheckIsUpPersent(enemyscript, gameObject))
        {
            StepOnEnemyCommand(enemyscript);
        }
        if (Enemyhit && !enemyscript.isGhost && !isEnemyHitDoubled && !CheckIsUpPersent(enemyscript, gameObject))
        {
            EnemyHitCommand(Enemyhit);
        }
        if (!Enemyhit)
        {
            isEnemyUnderDoubled = false;
            isEnemyHitDoubled = false;
        }
    }
    RaycastHit2D GetEnemyRayCast(Vector2 BoxPos, float width, float height)
    {
        var BoxColSize = new Vector2(width, height);
        return Physics2D.BoxCast(BoxPos, BoxColSize, 0, Vector2.down, 0, LayerMask.GetMask("Enemy"));
    }
    Enemy GetEnemyScript(RaycastHit2D enemyhit)
    {
        if (enemyhit)
        {
            return enemyhit.transform.gameObject.GetComponentInParent<Enemy>();
        }
        else
        {
            return null;
        }
    }
    public virtual void StepOnEnemyCommand(Enemy enemy)
    {

        enemy.DamagedCommand();
        Jump();
        isEnemyUnderDoubled = true;
    }
    bool CheckIsUpPersent(Enemy under, GameObject up)
    {
        // Compares the bottom of the player's box with a line headpersent of the way up the enemy
        // hitbox. For example, with the enemy at y 0, offset 0, size 1, scale 1 and headpersent
        // 0.75, the line is at 0.25, so the player's bottom must be at or above 0.25 to count as a
        // stomp.
        return (up.transform.position.y + ((playerCollider.offset.y - playerCollider.edgeRadius) * transform.localScale.y - playerCollider.size.y * 0.5f * transform.localScale.y) >= under.gameObject.transform.position.y + (under.HitBox.offset.y * under.gameObject.transform.localScale.y + under.HitBox.size.y * (under.headpersent - 0.5f) * under.gameObject.transform.localScale.y));

    }
    #endregion
    #region BodyHit
    void CheckBody()
    {
        CheckDeadZoneHit();
        CheckTriggerBlock();
    }
    void CheckTriggerBlock()
    {
        // Uses the cached BoxPos, width and height fields from SetCol rather than recomputing
        // them. InAction fires on every step while overlapping.
        RaycastHit2D TriggerBlock = GetTriggerBlockRayCast();
        if (TriggerBlock)
        {
            TriggerBlockCommand(TriggerBlock.transform.gameObject.GetComponent<BoxObject>());
        }
    }
    public virtual void TriggerBlockCommand(BoxObject block)
    {
        block.InAction(GetComponent<PlayerController>());
    }
    RaycastHit2D GetTriggerBlockRayCast()
    {
        var BoxColSize = new Vector2(width, height);
        return Physics2D.BoxCast(BoxPos, BoxColSize, 0, Vector2.down, 0, LayerMask.GetMask("TriggerBlock"));
    }
    public virtual void EnemyHitCommand(RaycastHit2D enemyhit)
    {
        if (!isInvincibility)
        {
            Debug.Log("hit");
            // MainCanvasScript reads playerHP every frame, so the lost heart shows at once.
            DataBaseManager.playerHP--;
            StartCoroutine(DoInvincibility());
            isEnemyHitDoubled = true;
        }
    }

    IEnumerator DoInvincibility()
    {
        isInvincibility = true;
        GetComponent<SpriteRenderer>().color = new Color(0.8f, 0.8f, 0.8f, 1f);
        // Scaled time, so the one-second tint and invincibility last longer if the game slows
        // down.
        yield return new WaitForSeconds(1f);
        GetComponent<SpriteRenderer>().color = Color.white;
        isInvincibility = false;
    }
    void CheckDeadZoneHit()
    {
        var BoxPos = EasyToUnity.GetBoxColPos(transform, playerCollider);
        var width = EasyToUnity.GetBoxColWidth(transform, playerCollider);
        var height = EasyToUnity.GetBoxColHeight(transform, playerCollider);

        RaycastHit2D DeadZone = GetDeadZoneRayCast(BoxPos, width, height);
        if (DeadZone)
        {
            DeadZoneCommand();
        }
    }
    RaycastHit2D GetDeadZoneRayCast(Vector2 BoxPos, float width, float height)
    {
        var BoxColSize = new Vector2(width, height);
        return Physics2D.BoxCast(BoxPos, BoxColSize, 0, Vector2.down, 0, LayerMask.GetMask("DeadZone"));
    }
    public virtual void DeadZoneCommand()
    {
        // Deactivating the object also stops its Update, FixedUpdate and coroutines.
        gameObject.SetActive(false);
    }
    #endregion
    #endregion
    void SetAnimationVal()
    {
        if (!isGhost)
        {
            Flip();
        }

        if (Mathf.Abs(playerRigidbody.velocity.x) > 0.5f)
        {
            playeranimator.SetBool("isrunning", true);
        }
        else
        {
            playeranimator.SetBool("isrunning", false);
        }
        playeranimator.SetBool("isground", isground);
        playeranimator.SetFloat("yspeed", playerRigidbody.velocity.y);
        playeranimator.SetFloat("xspeed", playerRigidbody.velocity.x);
        // Animation speed grows with horizontal speed. For example, a velocity of 16 gives a
        // multiplier of 1.6.
        playeranimator.SetFloat("movemultiple", Mathf.Abs(playerRigidbody.velocity.x / 10));
    }


    void Flip()
    {
        //向きだけ入力してflipに更新
        if (Input.GetAxis("Horizontal") > 0)
        {
            playerRenderer.flipX = false;
        }
        if (Input.GetAxis("Horizontal") < 0)
        {
            playerRenderer.flipX = true;
        }
    }
    void SetGhost()
    {
        isGhost = true;
        playerRigidbody.velocity = Vector2.zero;
        // A trigger collider with no gravity lets the player drift through walls along whatever
        // velocity is set next.
        playerRigidbody.gravityScale = 0;
        playerCollider.isTrigger = true;
    }
    void SetHuman()
    {
        isGhost = false;
        // Gravity is restored to 4, not to any earlier value.
        playerRigidbody.gravityScale = 4;
        playerCollider.isTrigger = false;
    }
    void SetCol()
    {
        BoxPos = EasyToUnity.GetBoxColPos(transform, playerCollider);
        width = EasyToUnity.GetBoxColWidth(transform, playerCollider);
        height = EasyToUnity.GetBoxColHeight(transform, playerCollider);
    }
    IEnumerator JumpEnterFirst()
    {
        // Closes the jump buffer. A press more than 0.1 s before landing is discarded.
        yield return new WaitForSeconds(0.1f);
        isPushJumpKey = false;
    }
}
