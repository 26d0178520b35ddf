using UnityEngine;
using UnityEngine.Tilemaps;
/// <summary>
/// Paints the Grid tile into the cell under the mouse while the left button is held.
/// </summary>
public class EditerManager : MonoBehaviour
{
    Vector2 MousePosition;
    Camera MainCamera;


    public Tilemap GridTilemap;
    public Tile Grid;

    // Start is called before the first frame update
    void Start()
    {
        MainCamera = Camera.main;
    }

    // Update is called once per frame
    void Update()
    {

        MousePosition = Input.mousePosition;
        // The z of the result is dropped by the Vector2, which WorldToCell then reads as 0.
        MousePosition = MainCamera.ScreenToWorldPoint(MousePosition);

        if (Input.GetMouseButton(0))
        {
            GridTilemap.SetTile(GridTilemap.WorldToCell(MousePosition),Grid);
        }

    }
}
