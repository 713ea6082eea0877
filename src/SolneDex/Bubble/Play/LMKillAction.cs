/*
 * A level action that kills one attached bubble and then rechecks the hanging bubbles.
 */
namespace SolneDex.Bubble.Play
{
    /// <summary>
    /// Kills one bubble on the grid and lets the loose bubbles hang.
    /// </summary>
    public class LMKillAction : LevelModifyAction
    {
        private BubbleRender _target;

        public override string ActionName
        {
            get { return "Kill"; }
        }

        public static LMKillAction Create(BubbleRender target)
        {
            return new LMKillAction { _target = target };
        }

        public override bool Condition()
        {
            // True only while the target has a logic entity that is still attached to the grid.
            return _target.m_logicDef != null && _target.m_logicDef.m_isAttachedToGrid;
        }

        public override void DoAction()
        {
            _target.m_logicDef.m_killable.kill(BubbleHitType.Any);
            // Zero delay, so the check comes straight after the kill.
            levelModifyManager.RequestUpdateHangBubble(0f);
        }
    }
}
