// Stand-in for Unity's 2D physics: layers, box colliders, rigid bodies and zero-distance box
// casts (overlap tests). A fixed step applies gravity, moves each body by its velocity, then pushes
// a body with a solid collider out of the solid colliders that have no Rigidbody2D.
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public static class LayerMask
    {
        static readonly string[] layers = { "Default", "TransparentFX", "Ignore Raycast", "", "Water", "UI", "wallObject", "BoxHitbox", "TriggerBlock", "Enemy", "InsideObject", "DeadZone", "Player", "PlayerInteractionWall", "EnemyInteractionWall" };
        public static int NameToLayer(string layerName) => System.Array.IndexOf(layers, layerName);
        public static int GetMask(params string[] layerNames)
            => layerNames.Select(NameToLayer).Where(l => l >= 0).Aggregate(0, (mask, l) => mask | 1 << l);
    }

    public class Collider2D : Behaviour
    {
        public bool isTrigger;
        public Vector2 offset;
    }

    public class BoxCollider2D : Collider2D
    {
        public Vector2 size = new Vector2(1, 1);
        public float edgeRadius;
        /// <summary>Half the world box: size scaled by localScale, plus edgeRadius.</summary>
        internal Vector2 Extents => new Vector2(size.x * transform.localScale.x / 2 + edgeRadius, size.y * transform.localScale.y / 2 + edgeRadius);
        internal Vector2 Offset => new Vector2(offset.x * transform.localScale.x, offset.y * transform.localScale.y);
        internal Vector2 Center => (Vector2)transform.position + Offset;
    }

    public class Rigidbody2D : Component
    {
        public Vector2 velocity;
        public float gravityScale = 1;
        /// <summary>Mass 1: the velocity grows by the force times the fixed step.</summary>
        public void AddForce(Vector2 force) => velocity = velocity + force * Time.fixedDeltaTime;
    }

    public struct RaycastHit2D
    {
        public Collider2D collider { get; }
        public Transform transform => collider?.transform;
        internal RaycastHit2D(Collider2D collider) { this.collider = collider; }
        public static implicit operator bool(RaycastHit2D hit) => hit.collider != null;
    }

    public static class Physics2D
    {
        const float gravity = -9.81f;

        public static RaycastHit2D BoxCast(Vector2 origin, Vector2 size, float angle, Vector2 direction, float distance, int layerMask)
            => BoxCastAll(origin, size, angle, direction, distance, layerMask).FirstOrDefault();

        /// <summary>Every caller casts at distance 0, so this is an overlap test, triggers included.</summary>
        public static RaycastHit2D[] BoxCastAll(Vector2 origin, Vector2 size, float angle, Vector2 direction, float distance, int layerMask)
            => Colliders().Where(c => (layerMask & 1 << c.gameObject.layer) != 0 && Overlaps(origin, size * 0.5f, c.Center, c.Extents))
                .Select(c => new RaycastHit2D(c)).ToArray();

        static IEnumerable<BoxCollider2D> Colliders() => Engine.Live.SelectMany(o => o.components.OfType<BoxCollider2D>()).Where(c => c.enabled);

        static bool Overlaps(Vector2 a, Vector2 aHalf, Vector2 b, Vector2 bHalf)
            => Mathf.Abs(a.x - b.x) < aHalf.x + bHalf.x && Mathf.Abs(a.y - b.y) < aHalf.y + bHalf.y;

        internal static void Step(float dt)
        {
            // No script runs during the step, so the solid colliders without a body stay as they are.
            var walls = Colliders().Where(c => !c.isTrigger && c.GetComponentInParent<Rigidbody2D>() == null).ToList();
            foreach (var body in Engine.Live.Select(o => o.GetComponent<Rigidbody2D>()).Where(b => b != null))
            {
                body.velocity.y += gravity * body.gravityScale * dt;
                body.transform.position += (Vector3)(body.velocity * dt);
                var own = body.GetComponent<BoxCollider2D>();
                if (own == null || !own.enabled || own.isTrigger) continue;
                foreach (var wall in walls)
                {
                    Vector2 a = own.Center, aHalf = own.Extents, b = wall.Center, bHalf = wall.Extents;
                    if (!Overlaps(a, aHalf, b, bHalf)) continue;
                    // Out along the shallower axis, to the wall's edge exactly, with no speed into the wall.
                    var position = body.transform.position;
                    float side = a.x < b.x ? -1 : 1, up = a.y < b.y ? -1 : 1;
                    if (aHalf.x + bHalf.x - Mathf.Abs(a.x - b.x) < aHalf.y + bHalf.y - Mathf.Abs(a.y - b.y))
                    {
                        position.x = b.x + side * (bHalf.x + aHalf.x) - own.Offset.x;
                        if (body.velocity.x * side < 0) body.velocity.x = 0;
                    }
                    else
                    {
                        position.y = b.y + up * (bHalf.y + aHalf.y) - own.Offset.y;
                        if (body.velocity.y * up < 0) body.velocity.y = 0;
                    }
                    body.transform.position = position;
                }
            }
        }
    }
}
