// Stand-in for Unity's Renderer, colliders (Collider, BoxCollider) and Gizmos: nothing is drawn or simulated.
namespace UnityEngine
{
    public class Renderer : Component
    {
    }

    public class Collider : Component
    {
        public bool enabled { get; set; } = true;
    }

    public sealed class BoxCollider : Collider
    {
    }

    /// <summary>Gizmos draw only in the editor: these do nothing.</summary>
    public static class Gizmos
    {
        public static Color color { get; set; } = Color.white;
        public static void DrawLine(Vector3 from, Vector3 to) { }
    }
}
