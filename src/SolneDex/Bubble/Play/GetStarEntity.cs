/*
 * Star entity that exposes its serialized SpriteRenderer read-only for callers to adjust.
 */
using UnityEngine;

namespace SolneDex.Bubble.Play
{
	public class GetStarEntity : EntityBase
	{
		public override EntityType.Type entityType{ get{ return EntityType.Type.GetStar; } }

        [SerializeField]
        SpriteRenderer _spriteRender;

        public SpriteRenderer m_spriteRender { get { return _spriteRender; } }
    }
}
