/*
 * Plays a lightning strike in several parts. An explosion particle and sound appear at the
 * originator, and the play field dims. A thunder particle appears at the left or right edge of the
 * play area, rotated by side, and a sound entity slides away from that edge. The originator comes
 * from m_originatorObject when it is set, otherwise from m_originatorPosition; OnSpawn clears the
 * object so a previous one is not reused. Do runs to its end inside TriggerEffect, then calls
 * OnComplete and Despawn.
 */
using System.Collections;
using UnityEngine;
using DG.Tweening;

namespace SolneDex.Bubble.Play
{
    public class LightningVisualEffect : BubbleVisualEffect
    {
        [HideInInspector]
        public Vector2 m_targetPosition;
        [HideInInspector]
        public Vector2 m_fromPosition;
        [HideInInspector]
        public GameObject m_originatorObject;
        [HideInInspector]
        public Vector3 m_originatorPosition;

        public override EntityType.Type entityType
        {
            get
            {
                return EntityType.Type.VisualEffect_Lightning;
            }
        }

        public override void OnSpawn()
        {
            m_originatorObject = null;
            base.OnSpawn();
        }

        public override void TriggerEffect()
        {
            StartCoroutine(Do());
        }

        private IEnumerator Do()
        {
            // Prefers the live object's position, falling back to the stored position when no
            // object is set.
            Vector3 pos = (m_originatorObject != null) ? m_originatorObject.transform.position : m_originatorPosition;

            GamePlayScene playScene = GamePlayScene.Instance;
            
            //Explode particle
            {
                ParticleEntity particleExplode = playScene.prefabFactory.SpawnEntity<ParticleEntity>(EntityType.Type.Particle_Lightening_Explode);
                particleExplode.transform.SetParent(playScene.levelTransform.particleRoot.transform, false);
                particleExplode.transform.position = new Vector3(pos.x, pos.y, -3.1f);
                particleExplode.Despawn(2.0f);
                SolneDex.Bubble.Audio.AudioManager.Instance.PlaySound(SolneDex.Bubble.Audio.SfxSoundType.Sfx_Lightning, particleExplode.gameObject);
            }


            //Dim play field
            {
                AlphaPlane dimLayer = playScene.prefabFactory.SpawnEntity<AlphaPlane>(EntityType.Type.AlphaPlane);
                dimLayer.transform.SetParent(playScene.objectRoot.transform, true);
                dimLayer.PlayAnim(0.8f);
            }

          

            {
                // Thunder particle
                ParticleEntity particleThunder = playScene.prefabFactory.SpawnEntity<ParticleEntity>(EntityType.Type.Particle_Thunder);
                particleThunder.transform.SetParent(playScene.levelTransform.particleRoot.transform, false);
                Vector3 angle = Vector3.zero;
                // Negative originator x snaps to the play area's left edge with a -90° z rotation;
                // zero or positive x snaps to the right edge with +90°. pos.y is kept.
                if (pos.x < 0)
                {
                    angle.z = -90;
                    // pos is overwritten here, so the sound entity below also starts at this edge
                    // x.
                    pos.x = playScene.gameLevel.m_playArea.xMin;
                }
                else
                {
                    angle.z = 90;
                    pos.x = playScene.gameLevel.m_playArea.xMax;
                }
                particleThunder.transform.position = new Vector3(pos.x, pos.y, -3.1f);
                particleThunder.transform.rotation = Quaternion.Euler(angle);
                particleThunder.Despawn(2.0f);
            }

            {
                SfxSoundEntity soundFx = playScene.prefabFactory.SpawnEntity<SfxSoundEntity>(EntityType.Type.SfxSound);
                soundFx.transform.SetParent(playScene.objectRoot.transform, false);
                soundFx.transform.position = pos;

                // Moves the sound 8 units in local x, opposite to the sign of the edge x, over 0.5
                // s. For example, an edge x of 4 gives a move of -8.
                soundFx.transform.DOLocalMoveX(soundFx.transform.localPosition.x - Mathf.Sign(pos.x) * 8, 0.5f);
                soundFx.Play(SolneDex.Bubble.Audio.SfxSoundType.Sfx_Lightning, soundFx.gameObject);
            }


            OnComplete();
            Despawn(0.0f, 0.5f);
            yield break;
        }
    }
}
