/*
 * Static helpers for box-collider geometry, overlap box casts, list lookup and finding the player.
 * The geometry helpers scale collider size and offset by the transform's localScale. The cast
 * helpers use zero distance, so they act as overlap tests at the given position.
 */
using UnityEngine;
using System.Collections.Generic;
public static class EasyToUnity
{
    /// <summary>
    /// The width includes the rounded edge on both sides. For example, size.x 1, scale.x 2 and
    /// edgeRadius 0.1 give 2.2.
    /// </summary>
    public static float GetBoxColWidth(Transform transfrom, BoxCollider2D Col)
    {
        return Col.size.x * transfrom.localScale.x + Col.edgeRadius * 2;
    }

    public static float GetBoxColHeight(Transform transfrom, BoxCollider2D Col)
    {
        return Col.size.y * transfrom.localScale.y + Col.edgeRadius * 2;
    }
    /// <summary>
    /// The world centre is the position plus the offset scaled by localScale. Rotation is not
    /// applied, and z is always 0.
    /// </summary>
    public static Vector3 GetBoxColPos(Transform transfrom, BoxCollider2D Col)
    {
        return new Vector3(transfrom.position.x + Col.offset.x * transfrom.localScale.x, transfrom.position.y + Col.offset.y * transfrom.localScale.y, 0);
    }

    /// <summary>
    /// Linear search by reference. Returns -1 when the object is not in the list.
    /// </summary>
    public static int PosOfGameObjectInList(GameObject val, List<GameObject> list)
    {
        for (int x = 0; x < list.Count; x++)
            if (list[x] == val)
                return x;
        return -1;
    }

    /// <summary>
    /// Returns the first collider on the given layers that overlaps the box, or an empty hit when
    /// there is none.
    /// </summary>
    public static RaycastHit2D MakeRayCastBox(Vector2 Origin, Vector2 Size, int LayerMask)
    {

        return Physics2D.BoxCast(Origin, Size, 0, Vector2.down, 0, LayerMask);

    }
    public static RaycastHit2D[] MakeRayCastBoxes(Vector2 Origin, Vector2 Size, int LayerMask)
    {

        return Physics2D.BoxCastAll(Origin, Size, 0, Vector2.down, 0, LayerMask);

    }

    public static Quaternion NormalAngular()
    {
        return Quaternion.identity;
    }

    /// <summary>
    /// Finds the object tagged "Player" on each call.
    /// </summary>
    public static PlayerController GetPlayer()
    {
        return GameObject.FindWithTag("Player").GetComponent<PlayerController>();
    }





}
