/*
 * Projectile that flies horizontally and checks each physics step for overlaps with enemies and
 * boxes. It sets its sprite flip and velocity every FixedUpdate, runs the enemy check first and
 * then the box check, and removes itself when either one hits. Otherwise it expires after five
 * seconds.
 */
using UnityEngine;

public class BulletScript : MonoBehaviour
{
    /// <summary>
    /// Direction multiplier: 1 means right and unflipped, and any other value flips the sprite. The
    /// code expects -1 for left.
    /// </summary>
    public int isFront;
    [SerializeField] private float speed;
    // Start is called before the first frame update
    void Start()
    {
        Destroy(gameObject, 5f);
    }

    void FixedUpdate()
    {
        GetComponent<SpriteRenderer>().flipX = isFront == 1 ? false : true;
        // Velocity is overwritten every step, so speed and direction stay constant whatever else
        // pushes the bullet.
        GetComponent<Rigidbody2D>().velocity = new Vector2(isFront * speed, 0);
        Check();
    }

    void Check()
    {
        CheckEnemy();
        CheckBrick();
    }

    void CheckEnemy()
    {
        BoxCollider2D col = GetComponent<BoxCollider2D>();
        Vector3 pos = EasyToUnity.GetBoxColPos(transform, col);
        float colWidth = EasyToUnity.GetBoxColWidth(transform, col);
        float colHeight = EasyToUnity.GetBoxColHeight(transform, col);

        // The zero-distance box cast works as an overlap test over the bullet's own collider area.
        RaycastHit2D hit = EasyToUnity.MakeRayCastBox(pos, new Vector2(colWidth, colHeight), LayerMask.GetMask("Enemy"));

        if (hit)
        {

            // Ghost enemies, which are not yet activated or are dying, let the bullet pass through
            // untouched.
            if (!hit.transform.GetComponentInParent<Enemy>().isGhost)
            {
                Debug.Log("hit??");
                hit.transform.GetComponentInParent<Enemy>().DamagedCommand();
                Destroy(gameObject);
            }
        }
    }

    void CheckBrick()
    {
        BoxCollider2D col = GetComponent<BoxCollider2D>();
        Vector3 pos = EasyToUnity.GetBoxColPos(transform, col);
        float colWidth = EasyToUnity.GetBoxColWidth(transform, col);
        float colHeight = EasyToUnity.GetBoxColHeight(transform, col);

        RaycastHit2D hit = EasyToUnity.MakeRayCastBox(pos, new Vector2(colWidth, colHeight), LayerMask.GetMask("BoxHitbox"));
        if (hit)
        {
            Debug.Log("wallObject ->" + hit.transform.gameObject.tag);
        }
        // Only objects tagged "Box" on the BoxHitbox layer react. They get UpAction with no
        // player, so only the block's own response runs.
        if (hit && hit.transform.gameObject.tag == "Box")
        {
            Debug.Log("hit??");
            hit.transform.GetComponentInParent<BoxObject>().UpAction(null);

            Destroy(gameObject);
        }
    }




    void OnDrawGizmos()
    {
        BoxCollider2D col = GetComponent<BoxCollider2D>();
        Vector3 pos = EasyToUnity.GetBoxColPos(transform, col);
        float colWidth = EasyToUnity.GetBoxColWidth(transform, col);
        float colHeight = EasyToUnity.GetBoxColHeight(transform, col);
        Gizmos.color = Color.yellow;
        Gizmos.DrawCube(pos, new Vector2(colWidth, colHeight));
    }



}
