using System.Collections.Generic;
using UnityEngine;

namespace SolneDex.Bubble.Play
{
    /// <summary>
    /// Searches of the grid. A bubble holds on to the level if a chain of bubbles joins it to the
    /// roof row or to a search point (a bubble that holds on by itself, such as a dragon shield).
    /// </summary>
    public class BubbleFinder : MonoBehaviour
    {
        private readonly HashSet<BubbleItem> _searchPoints = new HashSet<BubbleItem>();

        LevelData Level
        {
            get { return GamePlayScene.Instance.gameLevel.levelData; }
        }

        public void AddSearchPoint(BubbleItem item)
        {
            _searchPoints.Add(item);
        }

        public void removeSearchPoint(BubbleItem item)
        {
            _searchPoints.Remove(item);
        }

        /// <summary>
        /// The bubbles in the cells next to any cell of the bubble, each once. attachedOnly keeps
        /// those on the grid, aliveOnly those not dying.
        /// </summary>
        public void GetNeighborItem(BubbleLogicEntity bubble, List<BubbleLogicEntity> result, bool attachedOnly, bool aliveOnly)
        {
            var item = bubble.m_bubbleDef;
            AddNeighbors(bubble, item.hexPoint, result, attachedOnly, aliveOnly);
            foreach (var body in item.bodys)
                AddNeighbors(bubble, body.hexPoint, result, attachedOnly, aliveOnly);
        }

        void AddNeighbors(BubbleLogicEntity bubble, HexPoint point, List<BubbleLogicEntity> result, bool attachedOnly, bool aliveOnly)
        {
            foreach (var dir in HexPoint.Directions)
            {
                var item = Level.GetLevelItemInfo(point + dir);
                if (item == null)
                    continue;
                var logic = item.Owner.m_bubbleLogic;
                if (logic == null || logic == bubble || result.Contains(logic))
                    continue;
                if (attachedOnly && !logic.m_isAttachedToGrid)
                    continue;
                if (aliveOnly && !logic.m_isAlive)
                    continue;
                result.Add(logic);
            }
        }

        /// <summary>
        /// The living bubbles on the grid that no chain of living bubbles joins to the roof row or a
        /// search point.
        /// </summary>
        public void GetLooseBubbles(List<BubbleLogicEntity> result)
        {
            var held = new HashSet<BubbleLogicEntity>();
            var open = new Queue<BubbleLogicEntity>();
            var all = new List<BubbleLogicEntity>();
            var grid = Level.gridList;
            for (int row = 0; row < grid.RowCount; row++)
            {
                foreach (var item in grid.Row(row))
                {
                    var logic = item.Owner.m_bubbleLogic;
                    if (logic == null || !logic.m_isAttachedToGrid || !logic.m_isAlive || all.Contains(logic))
                        continue;
                    all.Add(logic);
                    if ((row == 0 || _searchPoints.Contains(item.Owner)) && held.Add(logic))
                        open.Enqueue(logic);
                }
            }
            var neighbors = new List<BubbleLogicEntity>();
            while (open.Count > 0)
            {
                neighbors.Clear();
                GetNeighborItem(open.Dequeue(), neighbors, true, true);
                foreach (var neighbor in neighbors)
                {
                    if (held.Add(neighbor))
                        open.Enqueue(neighbor);
                }
            }
            foreach (var logic in all)
            {
                if (!held.Contains(logic))
                    result.Add(logic);
            }
        }
    }
}
