/*
 * Helper character that plays a one-shot happy animation on request and otherwise falls back to
 * its looping idle animation; SetLogic stores the PipiFriendManager it belongs to.
 */
using UnityEngine;

namespace SolneDex.Bubble.Play
{
    public class PipiHelperEntity : ActorEntity
    {
        public override EntityType.Type entityType { get { return EntityType.Type.PipiHelper; } }
        [SerializeField] PipiFriendType _helperName;
        public PipiFriendType m_helperName { get { return _helperName; } }

        PipiFriendManager _logic;

        [SerializeField, SpineAnimation("", "skeletonAnimation")] string _happyAnimationName;
        [SerializeField, SpineAnimation("", "skeletonAnimation")] string _idleAnimationName;

        public void SetLogic(PipiFriendManager logic)
        {
            _logic = logic;
        }

        public void PlayHappy()
        {
            skeletonAnimation.state.SetAnimation(0, _happyAnimationName, false);

        }

        void Update()
        {
            // Whenever track 0 has no current entry, idle is restarted as a loop, so it follows a
            // finished happy animation.
            if(skeletonAnimation.state.GetCurrent(0)==null)
            {
                skeletonAnimation.state.SetAnimation(0, _idleAnimationName, true);
            }

        }
    }
}
