// Stand-in for SkeletonAnimation (spine-unity, global namespace): a SkeletonRenderer driven by an AnimationState each Update.
using UnityEngine;

public class SkeletonAnimation : SkeletonRenderer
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
}
