/*
 * Entity marking the ice dissolve kind; all behaviour comes from EntityBase.
 */
using UnityEngine;

namespace SolneDex.Bubble.Play
{
	public class IceDissolveEntity : EntityBase
	{
		public override EntityType.Type entityType{ get{ return EntityType.Type.IceDissolve; } }
	}
}
