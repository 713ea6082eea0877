// Stand-in for SkeletonAnimation (spine-unity, global namespace): a SkeletonRenderer driven by an AnimationState each Update.
using UnityEngine;

public class SkeletonAnimation : SkeletonRenderer
{
    [System.NonSerialized] public Spine.AnimationState state;

    public override void Initialize(bool overwrite)
    {
        if (valid && !overwrite) return;
        base.Initialize(overwrite);
        state = new Spine.AnimationState();
    }

    public virtual void Update()
    {
        if (!valid) return;
        float delta = Time.deltaTime;
        skeleton.Update(delta);
        state.Update(delta);
        state.Apply(skeleton);
    }
}
