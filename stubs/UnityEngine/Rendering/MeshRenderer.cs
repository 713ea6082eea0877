// Stand-in for UnityEngine.MeshRenderer (Unity engine): shows the MeshFilter's mesh; bounds from that mesh.
namespace UnityEngine
{
    public class MeshRenderer : Renderer
    {
        public override Bounds bounds
        {
            get
            {
                MeshFilter filter = GetComponent<MeshFilter>();
                Mesh mesh = filter == null ? null : filter.sharedMesh;
                return mesh == null ? base.bounds : ToWorld(transform, mesh.bounds);
            }
        }
    }
}
