/*
 * An award effect entity that plays its Animation's Main clip at the serialized _speed each time
 * it spawns.
 */
using UnityEngine;

namespace SolneDex.Bubble.Play
{
	public class AwardEffectEntity : EntityBase {
		public override EntityType.Type entityType{
			get{
				return EntityType.Type.AwardEffect;
			}
		}
	    [SerializeField]
	    float _speed;
		public float splineLenght { get; set; }
	    [SerializeField]
	    Animation m_animation;
	    public override void OnSpawn()
	    {
	        base.OnSpawn();
	        // The Animation needs a clip named Main, and its speed is set again on every spawn.
	        m_animation["Main"].speed = _speed;
	        m_animation.Play();
	    }
	}
}
