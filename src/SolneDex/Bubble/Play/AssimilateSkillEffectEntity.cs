/*
 * A skill effect entity whose only override reports the AssimilateSkillEffect entity type.
 */
using System;
using UnityEngine;

namespace SolneDex.Bubble.Play
{   
    public class AssimilateSkillEffectEntity : SkillEffectEntity
    {
        public override EntityType.Type entityType{
        	get{
        		return EntityType.Type.AssimilateSkillEffect;
        	}
        }
    }
}
