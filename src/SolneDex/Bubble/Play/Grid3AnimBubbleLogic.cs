/*
 * Animal bubble whose only addition is reporting type Grid3AnimBubble.
 */
namespace SolneDex.Bubble.Play
{
	public class Grid3AnimBubbleLogic : AnimalBaseBubbleLogic
	{
		public override BubbleType.Type m_bubbleType
		{
			get
			{
				return BubbleType.Type.Grid3AnimBubble;
			}
		}
	}
}
