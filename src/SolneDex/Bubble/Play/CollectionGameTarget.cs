using System.Collections.Generic;
using UnityEngine;

namespace SolneDex.Bubble.Play
{
    /// <summary>
    /// The target of a level whose diamonds are collected. Each diamond of the level sits on its
    /// cell behind the bubbles; when the bubble over it leaves the level, the diamond flies to the
    /// UI target and counts there.
    /// </summary>
    public class CollectionGameTarget : GamePlayTarget
    {
        /// <summary>
        /// The scale a diamond shrinks to on its way to the UI target.
        /// </summary>
        public Vector3 TargetDefaultScale = Vector3.one;

        private readonly List<CollectionEntity> _diamonds = new List<CollectionEntity>();

        public override void SetTarget(int count)
        {
            base.SetTarget(count);
            var scene = GamePlayScene.Instance;
            scene.gameLevel.onRemoveBubbleEvent -= OnRemoveBubble;
            scene.gameLevel.onRemoveBubbleEvent += OnRemoveBubble;
            foreach (var diamond in _diamonds)
                diamond.Despawn();
            _diamonds.Clear();
            foreach (var cell in scene.sceneSettings.levelDefinition.diamonds)
            {
                var diamond = scene.prefabFactory.SpawnEntity<CollectionEntity>(EntityType.Type.CollectionDiamond);
                diamond.Init(this, scene);
                diamond.hexPoint = GameLevel.LevelCellToCubic(cell.row, cell.col);
                diamond.transform.SetParent(scene.levelTransform.bubblesObjectTr, false);
                Vector3 position = scene.gameLevel.CubicToBubblesObjectPosition(diamond.hexPoint);
                // Behind the bubble on its cell.
                diamond.transform.localPosition = new Vector3(position.x, position.y, 0.1f);
                _diamonds.Add(diamond);
            }
        }

        void OnRemoveBubble(BubbleItem item)
        {
            var diamond = _diamonds.Find(d => d.hexPoint == item.hexPoint);
            if (diamond == null)
                return;
            _diamonds.Remove(diamond);
            diamond.DoCollection();
        }
    }
}
