/*
 * The render for Award3Bubble; over its base it only sets the type.
 */
namespace SolneDex.Bubble.Play
{
    public class Award3BubbleRender : TroubledBaseBubbleRender
    {
        public override BubbleType.Type bubbleType
        {
            get { return BubbleType.Type.Award3Bubble; }
        }
    }
}
