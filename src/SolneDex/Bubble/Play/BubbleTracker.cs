/*
 * Tracks bubbles on the board for play logic. Stocked bubbles are kept in per-slot linked lists,
 * one slot per special type and one per regular color, plus a running total across all slots.
 * Removing the last bubble of a slot while playing publishes OnBubbleTypeRunOutEvent. Ice,
 * chameleon, windmill and frog bubbles are also kept in separate active lists that other services
 * walk. Each bubble carries its own list node, so adds and removals take constant time, and a
 * node's list membership doubles as the already-tracked flag.
 */
using System.Collections.Generic;
using UnityEngine;

namespace SolneDex.Bubble.Play
{
    public class BubbleTracker : BaseGameService {

		/// <summary>
		/// Sum of bubbles across every stock slot, kept in step by the add and remove methods.
		/// </summary>
		private int _stockBubbleCount;
		private GamePlayScene _playScene;
		/// <summary>
		/// Slot lists are created lazily on first add, so a slot that never held a bubble stays
		/// null.
		/// </summary>
		private LinkedList<BubbleLogicEntity>[] bubbleStockMap = new LinkedList<BubbleLogicEntity>[BubbleType.MAX_BUBBLE_TYPE+BubbleColor.MAX_BUBBLE_COLOR];
        private LinkedList<TroubledBaseBubbleLogic> _activeIceBubbleList = new LinkedList<TroubledBaseBubbleLogic>();
        private LinkedList<ChameleonBubbleLogic> _activeChameleonBubbleList = new LinkedList<ChameleonBubbleLogic> ();
        private LinkedList<WindMillBubbleLogic> _activeWindmillBubbleList = new LinkedList<WindMillBubbleLogic>();
        private LinkedList<FrogBubbleLogic> _activeFrogBubbleList = new LinkedList<FrogBubbleLogic>();

        public LinkedList<TroubledBaseBubbleLogic> ActiveIceBubbleList{get{return _activeIceBubbleList;}}
        public LinkedList<ChameleonBubbleLogic> ActiveChameleonBubbleList {get{return _activeChameleonBubbleList;}}
        public LinkedList<WindMillBubbleLogic> ActiveWindmillBubbleList {get{return _activeWindmillBubbleList;}}
        public LinkedList<FrogBubbleLogic> activeFrogBubbleList {get{return _activeFrogBubbleList;}}

		public int stockBubbleCount{get{return _stockBubbleCount;}}

        public BubbleTracker()
        {
        }

        public override void OnFinishSetup()
        {
			// Until this runs _playScene is null, so a removal with fireRunOutEvent set that
			// empties a slot would throw.
			_playScene = GamePlayScene.Instance;
            base.OnFinishSetup();
        }

		internal void OnAddBubbleItem (BubbleItem itemInfo)
		{
			AddBubbleToStockmap(itemInfo);
		}

		internal void OnRemoveBubbleItem (BubbleItem itemInfo)
		{
			RemoveBubbleFromStockmap(itemInfo);
		}

		/// <summary>
		/// Appends the bubble's own tracker node to its slot and returns that slot's new count.
		/// LinkedList.AddLast throws if the node already belongs to a list, so a bubble must be
		/// removed before it is added again.
		/// </summary>
		public int AddBubbleToStockmap(BubbleItem itemInfo)
		{
			int index = GetIndex(itemInfo.m_bubbleLogic.m_typeColor);
			LinkedList<BubbleLogicEntity> bubbles = bubbleStockMap[index];
			if (bubbles == null) {
				bubbles = new LinkedList<BubbleLogicEntity>();
				bubbleStockMap[index] = bubbles;
			}
			bubbles.AddLast(itemInfo.m_bubbleLogic.m_trackerNode);
			_stockBubbleCount++;
			return bubbles.Count;
		}

		private int GetIndex(BubbleTypeColor typeColor)
		{
			// Regular bubbles are split by color after the type range. With MAX_BUBBLE_TYPE of N,
			// a regular bubble of color value 3 lands in slot N + 3. Every other type uses its
			// type value as the slot.
			if (typeColor.type == BubbleType.Type.RegularBubble) {
				return BubbleType.MAX_BUBBLE_TYPE + (int)typeColor.color;
			}
			return (int)typeColor.type;
		}		

		public void RemoveBubbleFromStockmap(BubbleItem itemInfo, bool fireRunOutEvent = true)
		{
			// A node with no list was never added or was already removed, so this also guards
			// against double removal.
			if (itemInfo.m_bubbleLogic.m_trackerNode.List == null) {
				Debug.LogError("no tracknode in bubble");
				return;
			}
			
			int index = GetIndex(itemInfo.m_bubbleLogic.m_typeColor);
			LinkedList<BubbleLogicEntity> bubbles = bubbleStockMap[index];
			if (bubbles == null || bubbles.Count == 0) {
				Debug.LogError("error??");
				return;
			}
			
			if (this._stockBubbleCount <= 0) {
				Debug.LogError("error sum count??");
				return;
			}
			
			this._stockBubbleCount--;
			bubbles.Remove(itemInfo.m_bubbleLogic.m_trackerNode);
			//execute
			if (fireRunOutEvent && _playScene.gameMode.m_curGameState == GameState.Playing && bubbles.Count <= 0) {
				// Fires only during Playing and only when this removal emptied the slot. Passing
				// fireRunOutEvent false suppresses it and skips reading the scene.
				Publish(new OnBubbleTypeRunOutEvent(){typeColor = itemInfo.m_bubbleLogic.m_typeColor});
			}
		}

		public int GetCount(BubbleTypeColor typeColor)
		{
			int bubbleCount = 0;;
			int index = GetIndex(typeColor);
			LinkedList<BubbleLogicEntity> bubbles = bubbleStockMap[index];
			if (bubbles != null) {
				bubbleCount = bubbles.Count;
			}
			return bubbleCount;
		}

		/// <summary>
		/// Looks up the color None slot, so a RegularBubble type here reads the None color slot
		/// rather than a sum over all colors.
		/// </summary>
		public int GetCount(BubbleType.Type type)
		{
			return GetCount(new BubbleTypeColor(){type = type, color = BubbleColor.Color.None});
		}

		/// <summary>
		/// May return null when no bubble of that slot was ever added; the returned list is the
		/// live array entry.
		/// </summary>
		public LinkedList<BubbleLogicEntity> GetBubbleListByType(BubbleTypeColor typeColor) {
			int index = GetIndex(typeColor);
			return bubbleStockMap[index];
		}

        public void AddIceBubble(TroubledBaseBubbleLogic bubble)
        {
            // IceListNode holds the node returned by AddLast, and null means untracked, so repeat
            // adds are ignored.
            if (bubble.IceListNode != null)
                return;

            bubble.IceListNode = _activeIceBubbleList.AddLast(bubble);
        }

        public void RemoveIceBubble(TroubledBaseBubbleLogic bubble)
        {
            if (null == bubble.IceListNode)
                return;
            _activeIceBubbleList.Remove(bubble.IceListNode);
            bubble.IceListNode = null;
        }

        /// <summary>
        /// Chameleon, windmill and frog bubbles own a preallocated node. If its List is already
        /// set, the add is skipped; removal likewise skips nodes in no list.
        /// </summary>
        public void AddChemeleonBubble(ChameleonBubbleLogic bubble)
        {
            LinkedListNode<ChameleonBubbleLogic> node = bubble.m_chameleonListNode;
            if (node.List != null)
                return;
            _activeChameleonBubbleList.AddLast(node);
        }

        public void RemoveChemeleonBubble(ChameleonBubbleLogic bubble)
        {
            LinkedListNode<ChameleonBubbleLogic> node = bubble.m_chameleonListNode;
            if (null == node.List)
                return;
            _activeChameleonBubbleList.Remove(node);
        }

        public void AddWinmillBubble(WindMillBubbleLogic bubble)
        {
            LinkedListNode<WindMillBubbleLogic> node = bubble.m_windmillListNode;
            if (node.List != null)
                return;
            _activeWindmillBubbleList.AddLast(node);
        }

        public void RemoveWindmillBubble(WindMillBubbleLogic bubble)
        {
            LinkedListNode<WindMillBubbleLogic> node = bubble.m_windmillListNode;
            if (null == node.List)
                return;
            _activeWindmillBubbleList.Remove(node);
        }

        public void AddFrogBubble(FrogBubbleLogic bubble)
        {
            LinkedListNode<FrogBubbleLogic> node = bubble.m_frogListNode;
            if (node.List != null)
                return;
            _activeFrogBubbleList.AddLast(node);
            
        }
        
        public void RemoveFrogBubble(FrogBubbleLogic bubble)
        {
            LinkedListNode<FrogBubbleLogic> node = bubble.m_frogListNode;
            if (null == node.List)
                return;
            _activeFrogBubbleList.Remove(node);
        }

    }
}
