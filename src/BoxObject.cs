/*
 * Base class for blocks and pickups that react when touched from below, above, the side or inside.
 * Only the upward hit has a default: a short bounce animation run as a coroutine. Subclasses
 * override the hooks they need, and BulletScript calls UpAction with a null player, so overrides
 * must accept null.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;






public class BoxObject : MonoBehaviour
{

    /// <summary>
    /// Rest position saved when a bounce starts, so an interrupted bounce can be undone.
    /// </summary>
    private Vector3 CurrentPos = Vector3.zero;


    private Coroutine MoveCoroutine;
    /// <summary>
    /// If a bounce is already running, the block snaps back to its saved rest position before the
    /// old coroutine stops. This keeps repeated hits from stacking their offsets.
    /// </summary>
    public virtual void UpAction(PlayerController player)
    {
        if (MoveCoroutine != null)
        {
            transform.position = CurrentPos;
            StopCoroutine(MoveCoroutine);
        }
        CurrentPos = transform.position;
        MoveCoroutine = StartCoroutine(MoveAction());
    }

    public virtual void DownAction(PlayerController player)
    {

    }

    public virtual void SideAction(PlayerController player)
    {

    }

    public virtual void InAction(PlayerController player)
    {

    }


    /// <summary>
    /// Moves up three steps of 0.1 and then down two steps of 0.15, so the net offset is zero. The
    /// whole bounce takes about 0.15 seconds.
    /// </summary>
    public virtual IEnumerator MoveAction()
    {
        transform.Translate(new Vector3(0, 0.1f));
        yield return new WaitForSeconds(0.05f);
        transform.Translate(new Vector3(0, 0.1f));
        yield return new WaitForSeconds(0.05f);
        transform.Translate(new Vector3(0, 0.1f));
        yield return new WaitForSeconds(0.025f);
        transform.Translate(new Vector3(0, -0.15f));
        yield return new WaitForSeconds(0.025f);
        transform.Translate(new Vector3(0, -0.15f));
    }


    // Start is called before the first frame update
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {

    }
}
