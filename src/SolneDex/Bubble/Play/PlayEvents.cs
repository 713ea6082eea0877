/*
 * Payload structs passed with gameplay events: ammo slot switches, bubble detach, attach and
 * shoot, match results, combo and super-mode changes, inventory use and clicks, cut-scene end,
 * targets, results and background setup. Each is a plain value type with public fields and no
 * logic. A copy therefore carries the whole payload, and unset fields keep their defaults: null
 * references, false and zero vectors.
 */
using UnityEngine;

namespace SolneDex.Bubble.Play
{
    internal struct OnBubbleAmmoSlotSwithEvent
    {
        public BubbleSlotName slot;
        public BubbleLogicEntity bubbleAmmo;
        public BubbleColorMap colorInfo;
    }

    internal struct OnBubbleDetachEvent
    {
        public BubbleLogicEntity bubbleLogic;
    }

    public struct OnBubbleTypeRunOutEvent
    {
        public BubbleTypeColor typeColor;
    }

    public struct OnComboChangeEvent
    {
        public int Combo;
    }

    public struct OnComsumeInventoryItemEvent
    {
        public InventoryItemType.Name itemType;
        public BubbleType.Type bubbleType;
    }

    internal struct OnCutSceneFinishEvent
    {
        public BaseGamePlayCutScene cutScene;
    }

    internal struct OnGamePlayTargetAquired
    {
        public GamePlayTarget target;
    }

    public struct OnGameTargetComplete
    {
        public GamePlayTarget target;
    }

    /// <summary>
    /// Pairs the new GameState with an isRevive flag in a single payload.
    /// </summary>
    internal struct OnPlayResultChangedEvent
    {
        public GameState result;
        public bool isRevive;
    }

    internal struct OnPlayerBubbleAttachedEvent
    {
        public BubbleLogicEntity bubbleAmmo;
        public BubbleLogicEntity hitBubble;
        /// <summary>
        /// The velocity is a two-dimensional Vector2, unlike fromPos in OnSpawnGadageEvent.
        /// </summary>
        public Vector2 velocity;
    }

    internal struct OnPlayerBubbleMatchResultEvent
    {
        public State state;
        public BubbleLogicEntity bubble;

        /// <summary>
        /// State is nested, so outside code writes it as
        /// OnPlayerBubbleMatchResultEvent.State.Match.
        /// </summary>
        public enum State
        {
            Match,
            Miss,
            TriggerEffect,
        }
    }

    public struct OnPlayerClickInventoryItemEvent
    {
        public InventoryItemType.Name type;
        public BubbleType.Type bubbleType;
        public bool fromTutorial;
    }

    internal struct OnSetupGamePlayBackgroundEvent
    {
        public Rect region;
    }

    internal struct OnShootBubbleEvent
    {
        public BubbleLogicEntity bubbleLogic;
        public bool isFinished;
    }

    internal struct OnSpawnGadageEvent
    {
        public bool isGameStart;
        public bool isSpawn;
        public Vector3 fromPos;
    }

    public struct OnSuperModeEvent
    {
        public bool IsSuper;
        public int count;
    }
}
