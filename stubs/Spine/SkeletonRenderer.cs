// Stand-in for SkeletonRenderer (spine-unity, global namespace): owns the Skeleton; LateUpdate takes the pose it would draw.
using UnityEngine;

public class SkeletonRenderer : MonoBehaviour
{
    [System.NonSerialized] public bool valid;
    [System.NonSerialized] public Spine.Skeleton skeleton;

    public string[] RenderedAnimations { get; private set; } = new string[0];

    public virtual void Awake()
    {
        // A copy made by Instantiate gets its own skeleton and state.
        Initialize(true);
    }

    public virtual void Initialize(bool overwrite)
    {
        if (valid && !overwrite) return;
        skeleton = new Spine.Skeleton();
        valid = true;
    }

    public virtual void LateUpdate()
    {
        if (!valid) return;
        RenderedAnimations = skeleton.posedAnimations.ToArray();
    }
}
