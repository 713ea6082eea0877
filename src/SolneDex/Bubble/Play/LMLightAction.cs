using System.Collections.Generic;

namespace SolneDex.Bubble.Play
{
    /// <summary>
    /// Lightning across the bubble's row: every other bubble on the grid in that row is killed
    /// (HitByLight) and the loose bubbles hang.
    /// </summary>
    public class LMLightAction : LevelModifyAction
    {
        private BubbleLogicEntity _bubble;

        public override string ActionName
        {
            get { return "Light"; }
        }

        public static LMLightAction Create(BubbleLogicEntity bubble)
        {
            return new LMLightAction { _bubble = bubble };
        }

        public override void DoAction()
        {
            int row = -_bubble.m_bubbleDef.hexPoint.Y;
            var victims = new List<BubbleLogicEntity>();
            foreach (var item in bubbleGame.gameLevel.levelData.gridList.Row(row))
            {
                var logic = item.Owner.m_bubbleLogic;
                if (logic != null && logic != _bubble && logic.m_isAttachedToGrid && !victims.Contains(logic))
                    victims.Add(logic);
            }
            foreach (var logic in victims)
                logic.m_killable.kill(BubbleHitType.HitByLight);
            levelModifyManager.RequestUpdateHangBubble(0f);
            levelModifyManager.RequestUpdateLevelScroll(0.5f);
        }
    }
}
