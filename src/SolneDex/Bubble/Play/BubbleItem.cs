using System.Collections.Generic;

namespace SolneDex.Bubble.Play
{
    /// <summary>
    /// A bubble's place in the level: its cell and its logic. A bubble of several cells has one
    /// item per extra cell in bodys, each with head pointing back to the bubble's own item.
    /// </summary>
    public class BubbleItem
    {
        public BubbleLogicEntity m_bubbleLogic;
        public BubbleType.Type type;
        public BubbleItem head;
        public List<BubbleItem> bodys = new List<BubbleItem>();

        public HexPoint hexPoint { get; set; }

        public void SetLogic(BubbleLogicEntity logic)
        {
            m_bubbleLogic = logic;
        }

        public void Init(BubbleType.Type type)
        {
            this.type = type;
            head = null;
            bodys.Clear();
        }

        /// <summary>
        /// The item that holds the logic: the head for a body cell, else itself.
        /// </summary>
        public BubbleItem Owner
        {
            get { return head != null ? head : this; }
        }
    }
}
