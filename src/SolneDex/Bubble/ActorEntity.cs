/*
 * Base for actor entities, giving subclasses a serialized Spine skeleton animation.
 */
using UnityEngine;

namespace SolneDex.Bubble
{
	public abstract class ActorEntity : EntityBase {
	
	    [SerializeField]
	    protected SkeletonAnimation skeletonAnimation;
    }
}
