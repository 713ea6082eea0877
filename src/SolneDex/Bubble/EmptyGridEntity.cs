/*
 * Sizes and toggles an empty grid cell entity: Awake caches the Rigidbody2D that EnablePhysics
 * switches through its simulated flag, and UpdateRadius scales the transform so the sprite spans
 * the cell's diameter.
 */
using UnityEngine;

namespace SolneDex.Bubble
{
	public class EmptyGridEntity : EntityBase
	{
		public override EntityType.Type entityType{ get{ return EntityType.Type.EmptyGrid; } }
        public Rigidbody2D body { get; protected set; }

        [SerializeField]
        private SpriteRenderer spriteRender;
        protected override void Awake()
        {
            base.Awake();
            body = GetComponent<Rigidbody2D>();
        }


        public bool EnablePhysics
        {
            get { return body.simulated; }
            set 
            { 
                body.simulated = value; 
            }
        }

        internal void UpdateRadius(float gridRadius)
        {
            var spriteBounds = spriteRender.sprite.bounds;
            var targetSize = gridRadius * 2;

            float scaleX = targetSize / spriteBounds.size.x;
            float scaleY = targetSize / spriteBounds.size.y;

            // Taking the smaller factor keeps the sprite's aspect and fits it inside a square of
            // side 2 × radius; radius 0.5 with a 2×1 sprite gives factors 0.5 and 1, so 0.5.
            float scaleNumber = Mathf.Min(scaleX, scaleY);

            transform.localScale = new Vector3(scaleNumber, scaleNumber, transform.localScale.z);
        }
    }

}
