/*
 * Ice skill effect; play and despawn timing come from SkillEffectEntity.
 */
using UnityEngine;

namespace SolneDex.Bubble.Play
{
    public class IceSkillEffectEntity : SkillEffectEntity
    {
        public override EntityType.Type entityType { get { return EntityType.Type.IceSkillEffect; } }
    }
}
