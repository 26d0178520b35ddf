/*
 * Activation zone that wakes enemies when they first overlap its box. Each frame it looks for
 * Enemy-layer colliders in a box of BoxSize centred on itself. Each enemy is recorded once and has
 * isGhost cleared, so enemies that later die and turn back into ghosts are not woken again.
 */
using System.Collections.Generic;
using UnityEngine;

public class MobSpownScript : MonoBehaviour
{
    [SerializeField] private Vector2 BoxSize;
    private List<GameObject> seeEnemy= new List<GameObject>();
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {
        MakeMonsterUnFreeze();
    }

    void MakeMonsterUnFreeze()
    {
        var arr = EasyToUnity.MakeRayCastBoxes(new Vector2(transform.position.x,transform.position.y),BoxSize,LayerMask.GetMask("Enemy"));

        foreach(var res in arr)
        {
            Enemy enemy = res.transform.GetComponentInParent<Enemy>();
            // The list check prevents repeated activation. Only the parent Enemy's object is
            // stored, so one enemy with several colliders is recorded once.
            if (EasyToUnity.PosOfGameObjectInList(enemy.gameObject,seeEnemy)==-1)
            {
                seeEnemy.Add(enemy.gameObject);
                enemy.isGhost = false;
            }
        }


    }

    /// <summary>
    /// Draws the same area that MakeMonsterUnFreeze scans.
    /// </summary>
    void OnDrawGizmos()
    {
        Gizmos.color = Color.yellow;
        Vector2 BoxCastBoxPos = new Vector2(transform.position.x, transform.position.y);
        Gizmos.DrawWireCube(BoxCastBoxPos, BoxSize);
    }



}
