/*
 * A collider proxy that reports a settable entity type and lets callers attach its entity.
 */
using System;
using UnityEngine;

namespace SolneDex.Bubble
{
	public class CustomColliderProxy : EntityColliderProxy
	{
		public EntityType.Type type;
		public override EntityType.Type entityType
		{
			get { return type; }
		}

		public void SetEntity(EntityBase entity)
		{
			_Entity = entity;
		}
	}
}
