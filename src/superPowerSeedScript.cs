/*
 * Floating power-up that turns the player into another form. It bobs in FixedUpdate. InAction
 * starts a form-change animation, spawns the new player object where the old one stood, and then
 * destroys both the old player and itself.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class superPowerSeedScript : BoxObject
{
    [SerializeField] private GameObject changePlayer;
    [SerializeField] FormChangeAniScript changeAniScript;

    [SerializeField] Sprite changeImg;
    [SerializeField] string name;
    [SerializeField] string description;
    float time;
    public void FixedUpdate()
    {
        Move();
    }

    public void Move()
    {
        time += Time.fixedDeltaTime;
        // Adding sin(time)·dt each step adds up to roughly 1 - cos(time). The item rises about 2
        // units above its spawn point and returns every 2π seconds.
        transform.position += new Vector3(0, Mathf.Sin(time) * Time.fixedDeltaTime, 0);
    }
    public override void InAction(PlayerController player)
    {
        changeAniScript.DOChangeAniMaition(changeImg, name, description);
        // Spawned before the old player is destroyed, because its position comes from that player.
        Instantiate(changePlayer, player.transform.position, EasyToUnity.NormalAngular());
        Destroy(player.gameObject);
        Destroy(this.gameObject);
    }

    public IEnumerator Hello()
    {
        Debug.Log("DO??");
        yield return new WaitForSeconds(1);
        Debug.Log("After Wait");
        yield return new WaitForSecondsRealtime(1);
        Debug.Log("hello");
    }

}
