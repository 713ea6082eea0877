/*
 * The render for SmallBombBubble; over its base it only sets the type.
 */
namespace SolneDex.Bubble.Play
{
    public class ExplosiveSmallBubbleRender : TroubledBaseBubbleRender
    {
        public override BubbleType.Type bubbleType
        {
            get { return BubbleType.Type.SmallBombBubble; }
        }
    }
}
