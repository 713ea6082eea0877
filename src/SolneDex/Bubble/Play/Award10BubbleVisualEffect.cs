/*
 * Adds a "10" badge intro before the inherited award effect. After dimming the scene it hides the
 * badge for 0.2 s, then moves this object two units below the top of the play area. The badge then
 * scales from half size up to 1.4 over 1 s, holds for 0.5 s and shrinks to zero. After waiting 1
 * s, it runs the base class's Do coroutine to completion.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;
using DG.Tweening;
using SolneDex.Bubble.Play;
using SolneDex.Bubble.Audio;

namespace SolneDex.Bubble.Play
{
    public class Award10BubbleVisualEffect : AwardBubbleVisualEffect 
    {

        [SerializeField]
        private SpriteRenderer _spriteRender_10;
        
   
        
        public override EntityType.Type entityType
        {

            get
            {
                return EntityType.Type.VisualEffect_Award10;
            }

        }

        protected override IEnumerator Do()
        {
            var playScene = GamePlayScene.Instance;
            var dimLayer = playScene.prefabFactory.SpawnEntity<AlphaPlane>(EntityType.Type.AlphaPlane);
            dimLayer.transform.SetParent(playScene.objectRoot.transform, true);
            dimLayer.PlayAnim(1f);
            _spriteRender_10.enabled = false;
            yield return new WaitForSeconds(0.2f);
            _spriteRender_10.enabled = true;
            var top = playScene.gameLevel.m_playArea.yMax - 2f;
            m_spawnPosition = new Vector2(0f, top);
            transform.position = new Vector3(m_spawnPosition.x, m_spawnPosition.y, -3.2f);
            _spriteRender_10.transform.localScale = new Vector2(0.5f, 0.5f);
            var scaleUp = _spriteRender_10.transform.DOScale(1.4f, 1f);
            var scaleDown = _spriteRender_10.transform.DOScale(0f, 0.5f).SetEase(Ease.InSine);
            DOTween.Sequence().Append(scaleUp).AppendInterval(0.5f).Append(scaleDown);
            // This wait covers only the scale-up, so base.Do starts while the badge's hold and
            // shrink, which end 2 s after the sequence begins, are still playing.
            yield return new WaitForSeconds(1f);
            yield return StartCoroutine(base.Do());
            yield break;
        }
    }
}
