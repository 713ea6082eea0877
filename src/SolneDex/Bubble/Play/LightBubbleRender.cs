/*
 * The render for LightBubble; over its base it only sets the type.
 */
namespace SolneDex.Bubble.Play
{
    public class LightBubbleRender : TroubledBaseBubbleRender
    {
        public override BubbleType.Type bubbleType
        {
            get { return BubbleType.Type.LightBubble; }
        }
    }
}
