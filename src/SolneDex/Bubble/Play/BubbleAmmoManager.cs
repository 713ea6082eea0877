/*
 * Keeps the shooter's ammo queue. It has a linked list of concrete bubble type-colors, whose front
 * is the next shot, plus a virtual count of shots not yet given a type. FillAmmo moves shots from
 * the count into the list, drawing each from a shuffled random source that ResetAmmoProbability
 * builds from the colors in use. AmmoCount is the sum of both parts. Start creates the list and
 * ResetAmmoProbability creates the source, so each must run before the calls that use it.
 */
using UnityEngine;
using System.Collections.Generic;

namespace SolneDex.Bubble.Play
{
    public class BubbleAmmoManager : MonoBehaviour
    {
        GamePlayScene playScene;
        /// <summary>
        /// Null until ResetAmmoProbability runs, so draws and probability queries need that call
        /// first.
        /// </summary>
        private ShuffleRandom<BubbleTypeColor> _typeColorRandom;

        internal ShuffleRandom<BubbleTypeColor> typeColorRandom
        {
            get { return _typeColorRandom; }
        }

        public int ProbabilityCount
        {
            get { return _typeColorRandom.m_probabilites.Count; }
        }



        /// <summary>
        /// Shots owed but not yet assigned a type-color. FillAmmo turns them into list entries.
        /// </summary>
        private int ammoVirtualCount;
        private LinkedList<BubbleTypeColor> ammoStack;

        public int AmmoCount
        {
            get { return ammoStack.Count + ammoVirtualCount; }
        }

        #region Unity Callbacks
        void Start()
        {
            playScene = GamePlayScene.Instance;
            ammoStack = new LinkedList<BubbleTypeColor>();
        }

        #endregion // Unity Callbacks

        #region Ammo management

        public void ResetAmmoProbability()
        {
            _typeColorRandom = new ShuffleRandom<BubbleTypeColor>();
            // Each used color except None becomes a regular bubble entry with weight 0.0, and
            // UpdateProbability is then applied once after all entries are added.
            foreach (var color in playScene.randomBubbleManager.usedColor)
            {
                if (color == BubbleColor.Color.None)
                    continue;
                _typeColorRandom.AddItem(new BubbleTypeColor(BubbleType.Type.RegularBubble, color), 0.0f);
            }
            _typeColorRandom.UpdateProbability();
        }

        internal void ReplaceAmmoInStack(BubbleTypeColor targetType, BubbleTypeColor toType)
        {
            var ammoNode = ammoStack.First;
            while (ammoNode != null)
            {
                var iter = ammoNode;
                // Next is read before the value is checked, the same walk used in
                // RemoveAmmoInStack.
                ammoNode = ammoNode.Next;
                if (iter.Value == targetType)
                    iter.Value = toType;
            }
        }

        internal void RemoveAmmoInStack(BubbleTypeColor targetType)
        {
            var ammoNode = ammoStack.First;
            while (ammoNode != null)
            {
                var iter = ammoNode;
                // Next must be taken before Remove, because a removed LinkedList node no longer
                // links to its successor.
                ammoNode = ammoNode.Next;
                if (iter.Value == targetType)
                {
                    ammoStack.Remove(iter);
                    // Each removed entry goes back to the virtual count, so AmmoCount stays the
                    // same and the shot is redrawn later.
                    AddVirtualCount(1);
                }
            }
        }

        internal void SetVirtualCount(int count)
        {
            // Entries in the list are dropped outright, not added to the count, so AmmoCount
            // becomes exactly count.
            ammoVirtualCount = count;

            // Clear the pre-shooting ammo
            ammoStack.Clear();
        }

        internal void AddVirtualCount(int amount)
        {
            ammoVirtualCount += amount;
        }

        internal void FillAmmo(int count = -1)
        {
            // -1 means fill all the remaining ammo
            int countLeft;
            if (count == -1)
            {
                countLeft = ammoVirtualCount;
            }
            else
            {
                // With 5 virtual shots, FillAmmo(3) draws 3 and leaves 2, while FillAmmo(8) is
                // clamped to 5. Any negative value other than -1 is clamped to 0.
                countLeft = Mathf.Clamp(count, 0, ammoVirtualCount);
            }

            ammoVirtualCount -= countLeft;

            while (countLeft-- > 0)
            {
                var newAmmo = GetRandomAmmo();
                ammoStack.AddLast(newAmmo);
            }
        }

        internal BubbleTypeColor PeekAmmo(int i)
        {
            // This refills only when the list is empty. An index beyond the list's end still
            // yields None.
            if (ammoStack.Count == 0 && ammoVirtualCount > 0)
            {
                FillAmmo(1);
            }

            var node = PeekAmmoNode(i);
            return node != null ? node.Value : BubbleTypeColor.None;
        }

        internal void PushAmmo(BubbleTypeColor newAmmo)
        {
            // Puts the ammo at the front without touching the virtual count, so AmmoCount grows by
            // one.
            ammoStack.AddFirst(newAmmo);
        }


        internal void PopAmmo()
        {
            if(ammoStack.Count == 0)
                return;

            ammoStack.RemoveFirst();
            // One replacement is drawn while virtual shots remain, so the list keeps its length
            // until the count runs out.
            FillAmmo(1);
        }

        /// <summary>
        /// Walks from First, where index 0 is the head, and costs time linear in the index. A
        /// negative index skips the loop and returns null.
        /// </summary>
        LinkedListNode<BubbleTypeColor> PeekAmmoNode(int index)
        {
            if (index >= ammoStack.Count)
            {
                return null;
            }

            LinkedListNode<BubbleTypeColor> ret = null;
            for (int i = 0; i <= index; i++)
            {
                if (ret == null)
                {
                    ret = ammoStack.First;
                }
                else
                {
                    ret = ret.Next;
                }
            }
            return ret;
        }

        internal bool SwapAmmo(int slotA, int slotB)
        {
            // Slots past the list's end return false and leave the list unchanged.
            if (slotA >= ammoStack.Count || slotB >= ammoStack.Count)
                return false;

            LinkedListNode<BubbleTypeColor> nodeA = PeekAmmoNode(slotA);
            LinkedListNode<BubbleTypeColor> nodeB = PeekAmmoNode(slotB);

            // Only the values are exchanged; the nodes stay in place.
            var temp = nodeB.Value;
            nodeB.Value = nodeA.Value;
            nodeA.Value = temp;

            return true;
        }

        public BubbleTypeColor PeekLastAmmo()
        {
            LinkedListNode<BubbleTypeColor> lastSlot;
            lastSlot = ammoStack.Last;

            return lastSlot != null ? lastSlot.Value : BubbleTypeColor.None;
        }


        /// <summary>
        /// Counts the run of equal values at the tail, moving backward until a differing value
        /// appears; the head node is never examined. For example, the list A,B,B returns 2, and a
        /// single entry returns 0.
        /// </summary>
        public int GetLastAmmoCount()
        {
            if (ammoStack.Count == 0)
                return 0;

            BubbleTypeColor lastTypeColor = BubbleTypeColor.None;

            var iter = ammoStack.Last;
            int count = 0;
            while (iter != ammoStack.First)
            {
                if (lastTypeColor == BubbleTypeColor.None)
                {
                    lastTypeColor = iter.Value;
                }
                else if (lastTypeColor != iter.Value)
                {
                    break;
                }
                count++;
                iter = iter.Previous;
            }

            return count;
        }

        public BubbleTypeColor GetRandomAmmo()
        {
            return _typeColorRandom.NextItem();
        }

        /// <summary>
        /// Removes the type-color from the draw pool and passes on the source's result.
        /// </summary>
        public bool RemoveAmmoProbability(BubbleTypeColor typeColor)
        {
            return _typeColorRandom.RemoveItem(typeColor);
        }

        public void UpdateProbability()
        {
            _typeColorRandom.UpdateProbability();

        }

        #endregion // Ammo managenment

        #region Query

        /// <summary>
        /// Checks the draw pool, not the current list contents.
        /// </summary>
        public bool HasTypeColor(BubbleTypeColor tc)
        {
            return _typeColorRandom.HasUserItem(tc);
        }

        #endregion
    }
}
