/*
 * Particle effect entity whose kind comes from the serialized type field, so one class serves
 * several particle kinds; Awake caches the ParticleSystem.
 */
using UnityEngine;
using SolneDex.Bubble;
namespace SolneDex.Bubble
{
    public class ParticleEntity : EntityBase
    {
        public EntityType.Type type;
        public override EntityType.Type entityType { get { return type; } }
        public ParticleSystem m_mainParticleSystem { get; protected set; }
        protected override void Awake()
        {
            m_mainParticleSystem = GetComponent<ParticleSystem>();
            base.Awake();

        }
    }
}
