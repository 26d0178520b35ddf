// Stand-in for Unity's camera, sprites, animator, gizmos, UI image and tilemap: they keep what
// the scripts set so that the host can print it and tests can read it; nothing is drawn.
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public class Camera : Behaviour
    {
        /// <summary>The stand-in's screen, in pixels.</summary>
        public const int ScreenWidth = 800, ScreenHeight = 500;
        public bool orthographic;
        public float orthographicSize = 5;
        public static Camera main => Engine.Live.Where(o => o.tag == "MainCamera").Select(o => o.GetComponent<Camera>()).FirstOrDefault(c => c != null);

        public Vector3 ScreenToWorldPoint(Vector3 position)
        {
            float unitsPerPixel = 2 * orthographicSize / ScreenHeight;
            var eye = transform.position;
            return new Vector3(eye.x + (position.x - ScreenWidth / 2f) * unitsPerPixel, eye.y + (position.y - ScreenHeight / 2f) * unitsPerPixel, eye.z + position.z);
        }
    }

    public class Sprite : Object
    {
        public Sprite(string name) { this.name = name; }
    }

    public class SpriteRenderer : Component
    {
        public Sprite sprite;
        public bool flipX, flipY;
        public Color color = Color.white;
    }

    public class Animator : Behaviour
    {
        readonly Dictionary<string, object> parameters = new Dictionary<string, object>();
        public void SetTrigger(string name) => parameters[name] = true;
        public void SetBool(string name, bool value) => parameters[name] = value;
        public void SetFloat(string name, float value) => parameters[name] = value;
        /// <summary>True for a bool set true, and for a trigger that was set.</summary>
        public bool GetBool(string name) => parameters.TryGetValue(name, out var value) && value is true;
    }

    public static class Gizmos
    {
        public static Color color;
        public static void DrawCube(Vector3 center, Vector3 size) { }
        public static void DrawWireCube(Vector3 center, Vector3 size) { }
    }
}

namespace UnityEngine.UI
{
    public class Image : Behaviour
    {
        public Sprite sprite;
    }
}

namespace UnityEngine.Tilemaps
{
    public class Tile : Object { }

    /// <summary>Cells of size 1 from the tilemap's origin.</summary>
    public class Tilemap : Component
    {
        readonly Dictionary<Vector3Int, Tile> tiles = new Dictionary<Vector3Int, Tile>();
        public IReadOnlyDictionary<Vector3Int, Tile> paintedCells => tiles;
        public void SetTile(Vector3Int position, Tile tile) => tiles[position] = tile;
        public Vector3Int WorldToCell(Vector3 worldPosition)
        {
            var local = worldPosition - transform.position;
            return new Vector3Int((int)System.MathF.Floor(local.x), (int)System.MathF.Floor(local.y), 0);
        }
    }
}
