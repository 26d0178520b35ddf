/*
 * Data-only component whose five public fields are set in the inspector.
 */
using UnityEngine;

public class tileScript : MonoBehaviour
{
    public string insideName;

    public Vector2 pos;

    public Vector2 Direction;

    public Vector2 CameraPos;

    public int MapId;



}
