using System;
using System.Collections.Generic;
using UnityEngine;

namespace SolneDex.Bubble.Play
{
    /// <summary>
    /// A blast round the bubble, radius cells wide: the bubbles on m_layerMask within it are killed
    /// (HitBySmallBomb for the small bomb, else HitByBomb) and the loose bubbles hang. The bomb may
    /// move its own collider out of the mask between the two ray events.
    /// </summary>
    public class LMExplosionAction : LevelModifyAction
    {
        public event Action m_onStartRayEvent;
        public event Action m_onEndRayEvent;
        public int m_layerMask;
        public List<BubbleLogicEntity> m_matchList = new List<BubbleLogicEntity>();
        private BubbleLogicEntity _bubble;
        private int _radius;
        private readonly Collider2D[] _hits = new Collider2D[60];

        public override string ActionName
        {
            get { return "Explosion"; }
        }

        public static LMExplosionAction Create(BubbleLogicEntity bubble, int radius)
        {
            return new LMExplosionAction { _bubble = bubble, _radius = radius };
        }

        public override void DoAction()
        {
            if (m_onStartRayEvent != null)
                m_onStartRayEvent();
            // Cells are 2 radii apart and a collider counts once the circle touches it, so the blast
            // from the bomb's own cell takes the bubbles up to radius steps away and none further.
            float reach = bubbleGame.gameLevel.cellRadius * 2f * _radius;
            Vector2 centre = bubbleGame.gameLevel.CubicToWorldPosition(_bubble.m_bubbleDef.hexPoint);
            int count = Physics2D.OverlapCircleNonAlloc(centre, reach, _hits, m_layerMask);
            for (int i = 0; i < count; i++)
            {
                var proxy = _hits[i].GetComponent<BubbleColliderProxy>();
                if (proxy == null || proxy.bubbleRender == null)
                    continue;
                var logic = proxy.bubbleRender.m_logicDef;
                if (logic != null && logic != _bubble && logic.m_isAttachedToGrid && !m_matchList.Contains(logic))
                    m_matchList.Add(logic);
            }
            if (m_onEndRayEvent != null)
                m_onEndRayEvent();

            var reason = _bubble.m_bubbleType == BubbleType.Type.SmallBombBubble ? BubbleHitType.HitBySmallBomb : BubbleHitType.HitByBomb;
            foreach (var bubble in m_matchList)
                bubble.m_killable.kill(reason);
            levelModifyManager.RequestUpdateHangBubble(0f);
            levelModifyManager.RequestUpdateLevelScroll(0.5f);
        }
    }
}
