// Stand-in for UnityEngine.MeshFilter (Unity engine): holds the mesh a MeshRenderer shows.
namespace UnityEngine
{
    public class MeshFilter : Component
    {
        public Mesh sharedMesh { get; set; }
    }
}
