/*
 * Base for skill effects whose Animator stays off after spawning until PlayAnimation, and which
 * despawn once layer 0's current state has played past its end.
 */
using UnityEngine;

namespace SolneDex.Bubble.Play
{   
    public abstract class SkillEffectEntity : EntityBase
    {
        [SerializeField] protected Animator _animator;
        
        public override void OnSpawn()
        {
            base.OnSpawn();
            _animator.enabled = false;
        }
        public void PlayAnimation()
        {
            _animator.enabled = true;
        }

        public void Update()
        {
            float normalizedTime = _animator.GetCurrentAnimatorStateInfo(0).normalizedTime;
            if(normalizedTime>1)
            {
                Despawn();
            }
        }
    }


}
