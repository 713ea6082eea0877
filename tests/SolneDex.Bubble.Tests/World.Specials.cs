// The few steps the special bubbles' tests share: a cell's bubble and position, a shot loaded and fired.
using UnityEngine;
using SolneDex.Bubble.Play;

namespace SolneDex.Bubble.Tests
{

public abstract partial class World
{
    // The bubble on the level file's row and column, or on the grid's cell.
    protected static BubbleLogicEntity At(GamePlayScene scene, int row, int col)
    {
        return At(scene, GameLevel.LevelCellToCubic(row, col));
    }

    protected static BubbleLogicEntity At(GamePlayScene scene, HexPoint cell)
    {
        var item = scene.gameLevel.levelData.GetLevelItemInfo(cell);
        return item == null ? null : item.Owner.m_bubbleLogic;
    }

    protected static Vector3 CellPosition(GamePlayScene scene, int row, int col)
    {
        return scene.gameLevel.CubicToWorldPosition(GameLevel.LevelCellToCubic(row, col));
    }

    // The shot loaded first, of the colour (and the type, as the inventory bar loads a booster).
    protected static BubbleLogicEntity Load(GamePlayScene scene, BubbleColor.Color color, BubbleType.Type type = BubbleType.Type.RegularBubble)
    {
        if (type != BubbleType.Type.RegularBubble)
        {
            scene.Publish(new OnPlayerClickInventoryItemEvent { bubbleType = type });
            Run(0.5f);
        }
        var bubble = scene.bubbleShooter.GetBubbleAmmoInSlot(BubbleSlotName.First);
        if (color != BubbleColor.Color.None)
            bubble.SetColor(color);
        return bubble;
    }

    // Drags from the turret toward the world point, lets go there and lets the shot play out.
    protected static void ShootAt(GamePlayScene scene, Vector3 target, float seconds = 3f)
    {
        Shoot(scene, target);
        Run(seconds);
    }
}
}
