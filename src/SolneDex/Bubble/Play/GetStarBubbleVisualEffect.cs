/*
 * Flies a spinning star from m_fromPosition to m_targetPosition, lights the target progress-bar
 * star on arrival, then removes the star and the effect. Do spawns the star, starts a scale-down
 * and an endless spin, and builds a sequence of a path tween followed by a scale-up. It plays a
 * sound and returns at once. The sequence's completion calls OnStarMoveComplete, so m_targetStar
 * must be set before triggering, because Reset clears it.
 */
using SolneDex.Bubble.Play;
using System.Collections;
using UnityEngine;
using DG.Tweening;

namespace SolneDex.Bubble.Play
{
    public class GetStarBubbleVisualEffect : BubbleVisualEffect
    {
        [HideInInspector]
        public Vector2 m_targetPosition;
        [HideInInspector]
        public Vector2 m_fromPosition;
        [SerializeField]
        private float Speed;
        private GetStarEntity _getStar;
        public SolneDex.Bubble.Widget.StarProgressBarStar m_targetStar;

        public override EntityType.Type entityType
        {
            get
            {
                return EntityType.Type.VisualEffect_Get_Star;
            }
        }

        public override void TriggerEffect()
        {
            StartCoroutine(Do());
        }

        public override void Reset()
        {
            base.Reset();
            m_targetStar = null;
        }

        private void OnStarMoveComplete()
        {
            OnComplete();
            m_targetStar.SetStarImageOn(true);
            // DOKill stops the endlessly looping rotation, which would never end by itself, before
            // the star is despawned.
            _getStar.transform.DOKill();
            _getStar.Despawn();
            Despawn(0.0f, 0.5f);
        }

        private IEnumerator Do()
        {
            BubbleEntityFactory entityFactory = SingletonMonoBehavior<BubbleEntityFactory>.Instance;

            _getStar = entityFactory.SpawnEntity<GetStarEntity>(EntityType.Type.GetStar);
            _getStar.transform.SetParent(GamePlayScene.Instance.objectRoot.transform, false);
            _getStar.transform.position = m_fromPosition;
            _getStar.transform.localScale = Vector3.one;
            Vector3 fromPos = new Vector3(m_fromPosition.x, m_fromPosition.y, -6.0f);
            Vector3 toPos = new Vector3(m_targetPosition.x, m_targetPosition.y, -6.0f);
            // The middle point keeps the start x at half the height from start to target, which
            // bends the path. For example, going from (1,0) to (3,4) gives (1,2).
            Vector3 middlePoint = new Vector3(fromPos.x, (toPos.y - fromPos.y) / 2 + fromPos.y, -6.0f);
            // This 2 s scale to 0.4 runs alongside the 2.5 s path. The sequence then scales to 0.5
            // over 0.3 s, so completion comes about 2.8 s after triggering.
            _getStar.transform.DOScale(0.4f, 2.0f);
            _getStar.transform.DOLocalRotate(new Vector3(0,0,360), 0.5f, RotateMode.Fast).SetLoops(-1, LoopType.Incremental);
            var tweenPath = DG.Tweening.ShortcutExtensions.DOPath(_getStar.transform, new Vector3[] { fromPos, middlePoint, toPos }, 2.5f, DG.Tweening.PathType.CatmullRom, DG.Tweening.PathMode.Full3D).SetEase(DG.Tweening.Ease.InSine);
            var seq = DG.Tweening.DOTween.Sequence();
            var tweenScaleUp = _getStar.transform.DOScale(0.5f, 0.3f);
            seq.Append(tweenPath).Append(tweenScaleUp).OnComplete(OnStarMoveComplete).SetEase(DG.Tweening.Ease.Linear);
            SingletonMonoBehavior<SolneDex.Bubble.Audio.AudioManager>.Instance.PlaySound(SolneDex.Bubble.Audio.SfxSoundType.Sfx_Get_Star, _getStar.gameObject);
            yield break;
        }
    }
}
