/*
 * Releases blue, green and yellow balloons from one point and pushes them apart with impulses,
 * then completes and despawns the effect. Do never yields before its yield break, so the whole
 * effect runs inside the TriggerEffect call. m_parent and m_spawnPosition must be set before
 * triggering.
 */
using System.Collections;
using UnityEngine;

namespace SolneDex.Bubble.Play
{
    public class BalloonVisualEffect : BubbleVisualEffect
    {
        [HideInInspector]
        public Vector2 m_spawnPosition;
        [HideInInspector]
        public Transform m_parent;

        public override EntityType.Type entityType
        {
            get
            {
                return EntityType.Type.VisualEffect_Balloon;
            }
        }

        public override void OnDespawn()
        {
            base.OnDespawn();
            // Clearing m_parent leaves the despawned effect holding no reference to the last
            // parent transform.
            m_parent = null;
        }

        public override void TriggerEffect()
        {
            StartCoroutine(Do());
        }

        private IEnumerator Do()
        {
            BubbleEntityFactory entityFactory = SingletonMonoBehavior<BubbleEntityFactory>.Instance;
            BalloonEntity ballonBlue = entityFactory.SpawnEntity<BalloonEntity>(EntityType.Type.Balloon);
            ballonBlue.SetColor(BalloonEntity.Color.Blue);
            ballonBlue.transform.SetParent(m_parent, false);
            // The position is set after parenting, so m_spawnPosition acts as a world position and
            // z becomes 0.
            ballonBlue.transform.position = m_spawnPosition;

            BalloonEntity ballonGreen = entityFactory.SpawnEntity<BalloonEntity>(EntityType.Type.Balloon);
            ballonGreen.SetColor(BalloonEntity.Color.Green);
            ballonGreen.transform.SetParent(m_parent, false);
            ballonGreen.transform.position = m_spawnPosition;

            BalloonEntity ballonYellow = entityFactory.SpawnEntity<BalloonEntity>(EntityType.Type.Balloon);
            ballonYellow.SetColor(BalloonEntity.Color.Yellow);
            ballonYellow.transform.SetParent(m_parent, false);
            ballonYellow.transform.position = m_spawnPosition;

            ballonBlue.ReleaseBalloon();
            ballonGreen.ReleaseBalloon();
            ballonYellow.ReleaseBalloon();

            // Each impulse has length 1: blue goes up-left at about (-0.894, 0.447), green goes
            // straight up, and yellow goes up-right. AddRelativeForce applies them in each body's
            // local frame.
            ballonBlue.m_rigidBody2d.AddRelativeForce(new Vector2(-2, 1).normalized, ForceMode2D.Impulse);
            ballonGreen.m_rigidBody2d.AddRelativeForce(new Vector2(0, 1).normalized, ForceMode2D.Impulse);
            ballonYellow.m_rigidBody2d.AddRelativeForce(new Vector2(2, 1).normalized, ForceMode2D.Impulse);

            // Only the effect is despawned here, not the balloons, so the balloons keep flying
            // after it completes.
            OnComplete();
            Despawn(0.0f, 0.5f);
            yield break;
        }
    }

}
