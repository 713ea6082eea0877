// Stand-in for UnityEngine.RaycastHit2D (Unity engine): one result of a 2D cast.
namespace UnityEngine
{
    /// <summary>
    /// Unity's hit converts to bool (true when it has a collider); this one cannot.
    /// </summary>
    public struct RaycastHit2D
    {
        internal RaycastHit2D(Collider2D collider, Vector2 point, Vector2 normal, Vector2 centroid, float distance)
        {
            this.collider = collider;
            this.point = point;
            this.normal = normal;
            this.centroid = centroid;
            this.distance = distance;
        }

        public Vector2 centroid { get; }
        public Vector2 point { get; }
        public Vector2 normal { get; }
        public float distance { get; }
        public Collider2D collider { get; }
    }
}
