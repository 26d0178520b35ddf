/*
 * One-way platform. Each frame, its collider is on only while the player's bottom edge is at or
 * above the platform's top edge.
 */
using UnityEngine;

public class PlatFromScript : BoxObject
{
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {
        PlayerController playerCon = EasyToUnity.GetPlayer();
        BoxCollider2D col = GetComponent<BoxCollider2D>();
        float height = EasyToUnity.GetBoxColHeight(transform, col);
        Vector2 pos = EasyToUnity.GetBoxColPos(transform, col);
        // For example, with a platform centre of y 0 and height 1, the top is at 0.5. A player
        // bottom at 0.6 enables the collider, and 0.4 disables it.
        if (playerCon.BoxPos.y - playerCon.height / 2 >= pos.y + height / 2)
            col.enabled = true;
        else
            col.enabled = false;

    }

}
