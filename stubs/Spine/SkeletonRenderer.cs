// Stand-in for SkeletonRenderer (spine-unity, global namespace): base of SkeletonAnimation; there are no bones or
// mesh here, so LateUpdate (where spine-unity builds the mesh from the pose) has nothing to do.
using UnityEngine;

public class SkeletonRenderer : MonoBehaviour
{
    public virtual void LateUpdate()
    {
    }
}
