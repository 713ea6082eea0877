namespace SolneDex.Bubble.Play
{
    public class FrogBubbleRender : TroubledBaseBubbleRender
    {
        public override BubbleType.Type bubbleType
        {
            get { return BubbleType.Type.BubbleGenerator; }
        }

        static readonly BubbleColor.Color[] SkinColors = { BubbleColor.Color.Blue, BubbleColor.Color.Green, BubbleColor.Color.Purple };

        /// <summary>
        /// Shows the frog in the colour of its logic's state: blue, green, then purple.
        /// </summary>
        public void UpdateNewSkin()
        {
            OnSetColor(SkinColors[(int)((FrogBubbleLogic)m_logicDef).curState]);
        }
    }
}
