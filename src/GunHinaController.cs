/*
 * Adds a shooting action to the player controller. Each physics step, ExtraFixedUpdateDo mirrors
 * the gun anchor's x to the side the player faces. ExtraKeyDownCommand, on X press, spawns a
 * bullet at that mirrored point and passes the facing to it.
 */
using UnityEngine;

public class GunHinaController : PlayerController
{
    public Transform GunPosition;
    Vector2 RealGunPosition;
    public GameObject Bullet;
    public override void ExtraKeyDownCommand()
    {
        Debug.Log("shoot");
        // Uses the position from the last physics step, while z comes straight from the anchor.
        var newBullet=Instantiate(Bullet, new Vector3(RealGunPosition.x,RealGunPosition.y, GunPosition.position.z), Quaternion.identity);
        newBullet.GetComponent<BulletScript>().isFront = isFront;
    }

    public override void ExtraFixedUpdateDo()
    {
     
        // Reflects the anchor's offset from the player by isFront. For example, player x 2 and
        // anchor x 2.5 give 2.5 when isFront is 1 and 1.5 when it is -1. The y value is the
        // anchor's own y.
        RealGunPosition = new Vector2((GunPosition.position.x-transform.position.x)*isFront + transform.position.x,GunPosition.position.y);
    }
    #region Gizmos
    public void OnDrawGizmos()
    {
        
    }
    #endregion
}
