/*
 * Animal bubble whose only addition is reporting type Grid1AnimBubble.
 */
namespace SolneDex.Bubble.Play
{
	public class Grid1AnimBubbleLogic : AnimalBaseBubbleLogic
	{
		public override BubbleType.Type m_bubbleType
		{
			get
			{
				return BubbleType.Type.Grid1AnimBubble;
			}
		}
	}
}
