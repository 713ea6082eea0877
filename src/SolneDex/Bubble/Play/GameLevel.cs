using System;
using System.Collections.Generic;
using UnityEngine;

namespace SolneDex.Bubble.Play
{
    /// <summary>
    /// The level on its hex grid. Cells are pointy-top hexes of cellRadius: row Y lies
    /// sqrt(3)*cellRadius above row Y-1 and the roof row is Y 0, so the rows below have negative Y.
    /// In the bubbles object's space the cell (X,Y) sits at x = cellRadius*(2X+Y) from the left
    /// column and sqrt(3)*cellRadius*Y from the roof row, which lies one cell radius under the top of
    /// the play area. The level file's row r, column c is the cell (c + (r+1)/2, -r). The object's
    /// transform is the world's, so m_playArea is in both.
    /// </summary>
    public class GameLevel : MonoBehaviour
    {
        public float cellRadius = 0.35f;
        public float bubbleCellRadius = 0.35f;
        public Rect m_playArea;

        public LevelData levelData = new LevelData();

        public event Action<BubbleItem> onRemoveBubbleEvent;

        private LevelDefinition _levelDefinition;

        GamePlayScene PlayScene
        {
            get { return GamePlayScene.Instance; }
        }

        internal float RowHeight
        {
            get { return Mathf.Sqrt(3f) * cellRadius; }
        }

        /// <summary>
        /// The roof row's height in the bubbles object.
        /// </summary>
        public float RoofHeightInBubbleObject
        {
            get { return m_playArea.yMax - cellRadius; }
        }

        public Vector2 CubicToBubblesObjectPosition(HexPoint point)
        {
            return new Vector2(m_playArea.xMin + cellRadius + cellRadius * (2 * point.X + point.Y), RoofHeightInBubbleObject + RowHeight * point.Y);
        }

        public Vector3 CubicToWorldPosition(HexPoint point)
        {
            return PlayScene.levelTransform.bubblesObjectTr.TransformPoint(CubicToBubblesObjectPosition(point));
        }

        /// <summary>
        /// The cell whose centre is nearest: the fractional cube coordinates rounded, the one
        /// furthest from its rounding recomputed from the other two.
        /// </summary>
        public HexPoint WorldPositionToCubic(Vector3 pos)
        {
            Vector3 local = PlayScene.levelTransform.bubblesObjectTr.InverseTransformPoint(pos);
            float y = (local.y - RoofHeightInBubbleObject) / RowHeight;
            float x = ((local.x - m_playArea.xMin - cellRadius) / cellRadius - y) * 0.5f;
            float z = -x - y;
            float rx = (float)Math.Round(x), ry = (float)Math.Round(y), rz = (float)Math.Round(z);
            float dx = Mathf.Abs(rx - x), dy = Mathf.Abs(ry - y), dz = Mathf.Abs(rz - z);
            if (dx > dy && dx > dz)
                rx = -ry - rz;
            else if (dy > dz)
                ry = -rx - rz;
            return new HexPoint((int)rx, (int)ry);
        }

        public static HexPoint LevelCellToCubic(int row, int col)
        {
            return new HexPoint(col + (row + 1) / 2, -row);
        }

        /// <summary>
        /// Places the level's bubbles on the grid and sets its colours and target.
        /// </summary>
        internal void LoadLevel(LevelDefinition definition)
        {
            _levelDefinition = definition;
            var scene = PlayScene;
            scene.randomBubbleManager.SetColors(definition.colors);
            scene.gameMode.m_gamePlayTarget.SetTarget(definition.target);
            scene.gameMode.mode = definition.mode;
            scene.gameMode.m_roofCanBounce = definition.mode == LevelDefinition.GameMode.WHEEL;
            scene.levelScroll.SetupScroll();
            foreach (var cell in definition.cells)
            {
                var color = cell.color;
                if (color == BubbleColor.Color.None && cell.type == BubbleType.Type.RegularBubble)
                    color = scene.randomBubbleManager.getRandomColor();
                var logic = SpawnBubble(cell.type, color, LevelCellToCubic(cell.row, cell.col));
                if (logic == null)
                    continue;
                if (cell.attr.Length > 0)
                    logic.AddAttr((BubbleAttrType)Enum.Parse(typeof(BubbleAttrType), cell.attr));
            }
            scene.bubbleMananger.UpdateVisibleRows();
        }

        /// <summary>
        /// A bubble of the type on the cell, attached to the grid; null when the scene has no
        /// bubble of that type.
        /// </summary>
        public BubbleLogicEntity SpawnBubble(BubbleType.Type type, BubbleColor.Color color, HexPoint point)
        {
            var scene = PlayScene;
            var logic = scene.prefabFactory.SpawnBubbleLogic(type);
            if (logic == null)
                return null;
            logic.Create();
            logic.m_bubbleColor = color;
            logic.transform.SetParent(scene.levelTransform.bubblesObjectTr, false);
            logic.SetGridPosition(point);
            logic.transform.localPosition = logic.m_visualPosition;
            scene.bubbleMananger.AddToLevel(logic);
            logic.UpdateVisibility(Visibility.Visible);
            return logic;
        }

        /// <summary>
        /// A new bubble for the shooter, shown and in the Ammo state.
        /// </summary>
        public BubbleLogicEntity SpawnBubbleAmmo(BubbleType.Type type, BubbleColor.Color color)
        {
            var scene = PlayScene;
            var logic = scene.prefabFactory.SpawnBubbleLogic(type);
            if (logic == null)
                return null;
            logic.Create();
            logic.transform.SetParent(scene.bubbleShooter.transform, false);
            logic.UpdateVisibility(Visibility.Visible);
            logic.SetColor(color);
            logic.TriggerState(BubbleState.Ammo);
            return logic;
        }

        internal void RaiseRemoveBubble(BubbleItem item)
        {
            if (onRemoveBubbleEvent != null)
                onRemoveBubbleEvent(item);
        }

        /// <summary>
        /// Every bubble of the level goes: those on the grid, the falling ones and the shooter's.
        /// Clearing the level frees no ghost and uncovers no diamond, so the listeners go first.
        /// </summary>
        public void DestroyAllBubbles()
        {
            onRemoveBubbleEvent = null;
            var scene = PlayScene;
            foreach (var logic in scene.GetComponentsInChildren<BubbleLogicEntity>(true))
            {
                if (!logic.IsSpawn || logic.despawnInfo.m_willBeDespawn)
                    continue;
                if (logic.m_isAttachedToGrid)
                    scene.bubbleMananger.DestroyBubble(logic);
                else
                    logic.DestroyBubble(0f, 0.1f);
            }
            levelData.Clear();
        }

        /// <summary>
        /// The level again from its start.
        /// </summary>
        public void ReloadLevel()
        {
            DestroyAllBubbles();
            LoadLevel(_levelDefinition);
        }
    }
}
