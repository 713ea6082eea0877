namespace SolneDex.Bubble.Play
{
    public class FrogBubbleRender : TroubledBaseBubbleRender
    {
        public override BubbleType.Type bubbleType
        {
            get { return BubbleType.Type.BubbleGenerator; }
        }

        /// <summary>
        /// Shows the frog in the colour its logic has now.
        /// </summary>
        public void UpdateNewSkin()
        {
            OnSetColor(m_logicDef.m_bubbleColor);
        }
    }
}
