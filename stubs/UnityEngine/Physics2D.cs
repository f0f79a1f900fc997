// A plain stand-in for the Unity engine: 2D circle colliders, trigger contacts and layers.
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public class Collider2D : Behaviour
    {
        internal virtual float WorldRadius => 0;
    }

    public sealed class CircleCollider2D : Collider2D
    {
        public float radius = 0.5f;

        internal override float WorldRadius =>
            radius * Mathf.Max(Mathf.Abs(transform.lossyScale.x), Mathf.Abs(transform.lossyScale.y));
    }

    public static class Physics2D
    {
        static readonly bool[,] ignored = new bool[32, 32];
        static HashSet<long> touching = new HashSet<long>();

        public static void IgnoreLayerCollision(int layer1, int layer2, bool ignore = true) =>
            ignored[layer1, layer2] = ignored[layer2, layer1] = ignore;

        public static Collider2D[] OverlapCircleAll(Vector2 point, float radius, int layerMask) =>
            Circles().Where(c => (layerMask & 1 << c.collider.gameObject.layer) != 0 && Overlap(c, (point, radius))).Select(c => c.collider).ToArray();

        /// <summary>Each enabled collider on an active object with its world centre and radius.</summary>
        static (Collider2D collider, Vector2 centre, float radius)[] Circles() => Engine.ActiveComponents().OfType<Collider2D>()
            .Where(c => c.enabled).Select(c => (c, (Vector2)c.transform.position, c.WorldRadius)).ToArray();

        static bool Overlap((Collider2D, Vector2 centre, float radius) a, (Vector2 centre, float radius) b) =>
            Vector3.Distance(a.centre, b.centre) <= a.radius + b.radius;

        /// <summary>Sends OnTriggerEnter2D to both objects when two colliders begin to overlap.</summary>
        internal static void Step()
        {
            // Any two overlapping enabled circles on layers not set to ignore each other count,
            // with no trigger flag or Rigidbody2D needed as Unity requires, and only
            // OnTriggerEnter2D is sent, never OnTriggerStay2D or OnTriggerExit2D.
            var circles = Circles();
            var now = new HashSet<long>();
            var entered = new List<(Collider2D, Collider2D)>();
            for (int i = 0; i < circles.Length; i++)
                for (int j = i + 1; j < circles.Length; j++)
                {
                    Collider2D a = circles[i].collider, b = circles[j].collider;
                    if (ignored[a.gameObject.layer, b.gameObject.layer] || !Overlap(circles[i], (circles[j].centre, circles[j].radius))) continue;
                    var key = (long)System.Math.Min(a.id, b.id) << 32 | (uint)System.Math.Max(a.id, b.id);
                    now.Add(key);
                    if (!touching.Contains(key)) entered.Add((a, b));
                }
            touching = now;
            foreach (var (a, b) in entered)
            {
                foreach (var m in a.gameObject.components.OfType<MonoBehaviour>().ToArray()) Engine.Send(m, "OnTriggerEnter2D", b);
                foreach (var m in b.gameObject.components.OfType<MonoBehaviour>().ToArray()) Engine.Send(m, "OnTriggerEnter2D", a);
            }
        }

        internal static void Clear()
        {
            System.Array.Clear(ignored, 0, ignored.Length);
            touching.Clear();
        }
    }

    public struct LayerMask
    {
        public static int NameToLayer(string layerName) => System.Array.IndexOf(Engine.LayerNames, layerName);

        public static int GetMask(params string[] layerNames) =>
            layerNames.Select(NameToLayer).Where(l => l >= 0).Aggregate(0, (mask, l) => mask | 1 << l);
    }
}
