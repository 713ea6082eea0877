/*
 * Read-only settings asset for one bubble kind: its type, color, ammo and hit flags, health,
 * inventory sprite and a footprint of cells on the hex grid. Serialized fields are exposed only
 * through getters, so every value comes from the asset as authored. getFixedBodyPoint picks one of
 * three shared static footprints according to bodyPointIndex.
 */
using UnityEngine;

namespace SolneDex.Bubble
{
    public class BubbleEntityData : ScriptableObject
    {
        [SerializeField]
        BubbleType.Type _bubbleType;
        [SerializeField]
        BubbleColor.Color _bubbleColor;
        [SerializeField]
        Color _realColor;
        [SerializeField]
        bool _isSpecialAmmo;
        [SerializeField]
        bool _shootable;
        [SerializeField]
        bool _canShakeByHit;

        /// <summary>
        /// This holds the footprint's cell count. Only 1, 3 and 7 select a footprint; any other
        /// value makes getFixedBodyPoint return null.
        /// </summary>
        [SerializeField]
        int bodyPointIndex;
        private static readonly HexPoint[] fixedBodyPoint1 = {HexPoint.Zero};
        /// <summary>
        /// The three-cell footprint is the origin plus its SouthWest and SouthEast neighbours.
        /// </summary>
        private static readonly HexPoint[] fixedBodyPoint3 = { HexPoint.Zero, HexPoint.SouthWest, HexPoint.SouthEast };
        /// <summary>
        /// The seven-cell footprint is the origin plus all six of its neighbours.
        /// </summary>
        private static readonly HexPoint[] fixedBodyPoint7 = { HexPoint.Zero, HexPoint.West, HexPoint.SouthWest, HexPoint.SouthEast, HexPoint.East, HexPoint.NorthEast, HexPoint.NorthWest };

        [SerializeField]
        Vector2 _heightBounds;


        [SerializeField]
        int _defaultHealth;
        [SerializeField]
        bool _invincible;

        [SerializeField]
        Sprite _inventorySprite;

        public BubbleType.Type bubbleType { get { return _bubbleType; } }
        public BubbleColor.Color bubbleColor { get { return _bubbleColor; } }
        public Color realColor { get { return _realColor;} }
        public bool IsSpecialAmmo {  get { return _isSpecialAmmo; }}
        public bool shootable { get { return _shootable; } }
        public bool canShakeByHit { get { return _canShakeByHit; }}

        public Vector2 HeightBounds
        {
            get { return _heightBounds; }
        }

        /// <summary>
        /// The returned arrays are shared static instances. Writing to an element would change the
        /// footprint of every bubble kind that uses it.
        /// </summary>
        internal HexPoint[] getFixedBodyPoint()
        {
            switch (bodyPointIndex)
            {
                case 1: return GetFixedBodyPoint1();
                case 3: return GetFixedBodyPoint3();
                case 7: return GetFixedBodyPoint7();
            }
            // default(HexPoint[]) is null, so callers must handle a missing footprint.
            return default(HexPoint[]);
        }

        internal HexPoint[] GetFixedBodyPoint1()
        {
            return fixedBodyPoint1;
        }

        internal HexPoint[] GetFixedBodyPoint3()
        {
            return fixedBodyPoint3;
        }

        internal HexPoint[] GetFixedBodyPoint7()
        {
            return fixedBodyPoint7;
        }

        public int defaultHealth
        {
            get { return _defaultHealth; }
        }

        public bool IsInvincible
        {
            get { return _invincible; }
        }

        public Sprite inventorySprite
        {
            get { return _inventorySprite; }
        }

        public void OnEnable()
        {
        }
    }

}
