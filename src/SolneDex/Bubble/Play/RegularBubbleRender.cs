/*
 * The render for RegularBubble; over its base it only sets the type.
 */
namespace SolneDex.Bubble.Play
{
    public class RegularBubbleRender : TroubledBaseBubbleRender
    {
        public override BubbleType.Type bubbleType
        {
            get { return BubbleType.Type.RegularBubble; }
        }
    }
}
