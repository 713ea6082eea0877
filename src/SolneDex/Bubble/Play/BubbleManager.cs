using System.Collections;
using System.Collections.Generic;
using UnityEngine;

namespace SolneDex.Bubble.Play
{
    /// <summary>
    /// Puts bubbles on the grid and takes them off. The bubbles on the grid that have a render are
    /// in the render list, whose renders tick every frame (their anchor springs). Rows above
    /// m_curTopVisibleHeight are off screen and their bubbles have no render.
    /// </summary>
    public class BubbleManager : MonoBehaviour
    {
        public Transform m_disableBubbleHolderTr;
        public int m_curTopVisibleHeight;

        private readonly LinkedList<BubbleLogicEntity> _renderList = new LinkedList<BubbleLogicEntity>();

        GamePlayScene PlayScene
        {
            get { return GamePlayScene.Instance; }
        }

        public void AddToRenderList(BubbleLogicEntity logic)
        {
            if (logic.m_renderListNode.List == null)
                _renderList.AddLast(logic.m_renderListNode);
        }

        public void RemoveFromRenderList(BubbleLogicEntity logic)
        {
            if (logic.m_renderListNode.List == _renderList)
                _renderList.Remove(logic.m_renderListNode);
        }

        void Update()
        {
            float dt = Time.deltaTime;
            for (var node = _renderList.First; node != null;)
            {
                var next = node.Next;
                if (node.Value.m_bubbleActor != null)
                    node.Value.m_bubbleActor.Tick(dt);
                node = next;
            }
        }

        /// <summary>
        /// Registers a bubble placed on its cell (SetGridPosition) in the level.
        /// </summary>
        internal void AddToLevel(BubbleLogicEntity logic)
        {
            var scene = PlayScene;
            scene.gameLevel.levelData.AddItem(logic.m_bubbleDef);
            scene.bubbleTracker.OnAddBubbleItem(logic.m_bubbleDef);
            logic.OnAttachedToGrid();
            if (logic.m_currectState == BubbleState.Attached)
                AddToRenderList(logic);
        }

        public BubbleRender GetAttachedBubble(HexPoint point)
        {
            var item = PlayScene.gameLevel.levelData.GetLevelItemInfo(point);
            if (item == null)
                return null;
            return item.Owner.m_bubbleLogic.m_bubbleActor;
        }

        /// <summary>
        /// The free cell where the shot settles: the target if it is free, under the roof and
        /// next to the bubble hit, else the free cell next to the bubble hit (or the target)
        /// nearest to the shot. Null when there is none.
        /// </summary>
        HexPoint? FindAttachCell(BubbleLogicEntity shot, HexPoint target, BubbleLogicEntity hitBubble)
        {
            if (IsFreeCell(target) && (hitBubble == null || IsNextTo(target, hitBubble)))
                return target;
            var cells = ListPool<HexPoint>.Get();
            if (hitBubble != null)
                AddCellsOf(hitBubble.m_bubbleDef, cells);
            else
                cells.Add(target);
            HexPoint? best = null;
            float bestDistance = float.MaxValue;
            Vector3 position = shot.m_cachedTransform.position;
            foreach (var cell in cells)
            {
                foreach (var dir in HexPoint.Directions)
                {
                    var point = cell + dir;
                    if (!IsFreeCell(point))
                        continue;
                    float distance = Vector2.Distance(PlayScene.gameLevel.CubicToWorldPosition(point), position);
                    if (distance < bestDistance)
                    {
                        bestDistance = distance;
                        best = point;
                    }
                }
            }
            ListPool<HexPoint>.Release(cells);
            return best;
        }

        /// <summary>
        /// Empty, not above the roof row and between the walls.
        /// </summary>
        internal bool IsFreeCell(HexPoint point)
        {
            var level = PlayScene.gameLevel;
            float x = level.CubicToBubblesObjectPosition(point).x;
            bool inside = x > level.m_playArea.xMin + level.cellRadius * 0.9f && x < level.m_playArea.xMax - level.cellRadius * 0.9f;
            return point.Y <= 0 && inside && level.levelData.GetLevelItemInfo(point) == null;
        }

        static void AddCellsOf(BubbleItem item, List<HexPoint> cells)
        {
            cells.Add(item.hexPoint);
            foreach (var body in item.bodys)
                cells.Add(body.hexPoint);
        }

        bool IsNextTo(HexPoint point, BubbleLogicEntity bubble)
        {
            foreach (var dir in HexPoint.Directions)
            {
                var item = PlayScene.gameLevel.levelData.GetLevelItemInfo(point + dir);
                if (item != null && item.Owner == bubble.m_bubbleDef)
                    return true;
            }
            return false;
        }

        /// <summary>
        /// The shot joins the grid: its place is recorded, it takes its cell and the level, it
        /// moves under the bubbles object, the bubble it hit and then its neighbours hear of it, and
        /// last its own effect runs with what the hit did to each neighbour.
        /// </summary>
        public bool AttachPlayerBubbleToGrid(BubbleLogicEntity shot, HexPoint target, BubbleLogicEntity hitBubble, Vector2 velocity)
        {
            var cell = FindAttachCell(shot, target, hitBubble);
            if (cell == null)
                return false;

            shot.OnPrePlayerBubbleAttachToGrid(hitBubble);
            shot.SetGridPosition(cell.Value);
            AddToLevel(shot);
            shot.NotifyNeighbor(false);
            shot.OnPostPlayerBubbleAttachToGrid(hitBubble);

            var neighbors = ListPool<BubbleLogicEntity>.Get();
            PlayScene.bubbleFinder.GetNeighborItem(shot, neighbors, true, true);
            var health = ListPool<int>.Get();
            foreach (var neighbor in neighbors)
                health.Add(neighbor.m_health);

            if (hitBubble != null)
                hitBubble.OnHitByPlayerBubble(shot);
            foreach (var neighbor in neighbors)
                neighbor.OnPlayerBubbleAttached(shot);

            var results = ListPool<BubbleHitResult>.Get();
            for (int i = 0; i < neighbors.Count; i++)
                results.Add(new BubbleHitResult { bubble = neighbors[i], IsDamgedByHit = neighbors[i].m_health < health[i] });
            ListPool<int>.Release(health);
            ListPool<BubbleLogicEntity>.Release(neighbors);

            shot.TriggerPlayerBubbleEffect(results, hitBubble);
            return true;
        }

        /// <summary>
        /// The bubble leaves the level: its cells are freed, the tracker counts it off before the
        /// level's remove event, and the bubble leaves the grid state.
        /// </summary>
        public void DetachBubbleFromLevel(BubbleLogicEntity logic)
        {
            if (!logic.m_isAttachedToGrid)
                return;
            var scene = PlayScene;
            scene.gameLevel.levelData.RemoveItem(logic.m_bubbleDef);
            scene.bubbleTracker.OnRemoveBubbleItem(logic.m_bubbleDef);
            RemoveFromRenderList(logic);
            logic.OnDetachFromGrid();
            scene.gameLevel.RaiseRemoveBubble(logic.m_bubbleDef);
        }

        public void DestroyBubble(BubbleLogicEntity logic, float delay = 0f)
        {
            if (delay > 0f)
            {
                StartCoroutine(DestroyLater(logic, delay));
                return;
            }
            if (!logic.IsSpawn || logic.despawnInfo.m_willBeDespawn)
                return;
            DetachBubbleFromLevel(logic);
            RemoveFromRenderList(logic);
            logic.OnBubbleDestroy();
            logic.TriggerState(BubbleState.None);
            logic.Despawn(0f, 0.1f);
        }

        IEnumerator DestroyLater(BubbleLogicEntity logic, float delay)
        {
            yield return new WaitForSeconds(delay);
            DestroyBubble(logic);
        }

        /// <summary>
        /// Shows the bubbles of the rows in the play area and hides the rest.
        /// </summary>
        internal void UpdateVisibleRows()
        {
            var level = PlayScene.gameLevel;
            float scrolled = PlayScene.levelTransform.bubblesObjectTr.localPosition.y;
            m_curTopVisibleHeight = Mathf.Min(0, (int)System.Math.Floor(-scrolled / level.RowHeight + 0.01f));
            var grid = level.levelData.gridList;
            for (int row = 0; row < grid.RowCount; row++)
            {
                var visibility = -row <= m_curTopVisibleHeight ? Visibility.Visible : Visibility.Invisible;
                foreach (var item in grid.Row(row).ToArray())
                {
                    if (item.head == null)
                        item.m_bubbleLogic.UpdateVisibility(visibility, true);
                }
            }
        }
    }
}
