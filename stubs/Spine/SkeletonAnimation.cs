// Stand-in for SkeletonAnimation (spine-unity, global namespace): a skeleton driven by an AnimationState each Update.
using UnityEngine;

public class SkeletonAnimation : MonoBehaviour
{
    [System.NonSerialized] public Spine.AnimationState state;

    public virtual void Awake()
    {
        // A copy made by Instantiate gets its own state.
        state = new Spine.AnimationState();
    }

    public virtual void Update()
    {
        state.Update(Time.deltaTime);
    }

    // spine-unity's SkeletonRenderer builds the mesh from the pose here; there are no bones or mesh, so nothing to do.
    public virtual void LateUpdate()
    {
    }
}
