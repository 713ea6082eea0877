/*
 * A pooled balloon that stays pinned after spawning until ReleaseBalloon lets physics move it.
 * While released, FixedUpdate pushes it with a constant force on every physics step and despawns
 * it once it rises above m_despawnHeight. SetColor picks the sprite by loading a resource named
 * after the color. OnDespawn clears the sprite, so a reused balloon shows nothing until it is
 * colored again.
 */
using System;
using UnityEngine;
using UnityEngine.Assertions;

namespace SolneDex.Bubble
{
	public class BalloonEntity : EntityBase
	{
        public enum Color
        {
            Blue = 0,
            Yellow,
            Green
        }

		[SerializeField]
        private SpriteRenderer _spriteRender;

        [SerializeField]
        private Rigidbody2D _rigidBody2d;

        [HideInInspector]
        public float m_despawnHeight = 10f;

		public override EntityType.Type entityType {
			get {
				return EntityType.Type.Balloon;
			}
		}

        public Rigidbody2D m_rigidBody2d 
        {
            get
            {
                return _rigidBody2d;
            }
        }

        [SerializeField]
        private Vector2 _constantForce;
        
		protected override void Awake()
		{
			base.Awake();
		}

		public override void OnSpawn()
		{
			base.OnSpawn();
            // A kinematic body is not moved by forces, and disabling the component stops
            // FixedUpdate, so a new balloon stays still until ReleaseBalloon reverses both
            // settings.
            _rigidBody2d.isKinematic = true;
            this.enabled = false;
		}

		public override void OnDespawn()
		{
			base.OnDespawn();
            _spriteRender.sprite = null;
		}

        public void ReleaseBalloon()
        {
            _rigidBody2d.isKinematic = false;
            this.enabled = true;
        }

        /// <summary>
        /// Maps each color to a sprite name that GetSpriteByColor loads from Resources, e.g.
        /// Color.Green gives the path "Sprites/BalloonGreen"; any value outside the three named
        /// colors returns null.
        /// </summary>
        static private string ColorToSpriteName(Color c)
        {
            switch (c) {
                case Color.Blue :
                return "BalloonBlue";
                case Color.Green :
                return "BalloonGreen";
                case Color.Yellow :  
                return "BalloonYellow";
                default:
                return null;
            }

        }

		static private Sprite GetSpriteByColor(Color c)
        {
             string spriteName = ColorToSpriteName(c); 
			 return Resources.Load<Sprite>("Sprites/" + spriteName);
        }

		public void SetColor(Color c)
        {
          _spriteRender.sprite = GetSpriteByColor(c);
        }

        void FixedUpdate()
        {
			// AddRelativeForce applies _constantForce in the body's local frame, so the push turns
			// with the balloon's rotation.
			_rigidBody2d.AddRelativeForce (_constantForce);
			if (this.transform.position.y > m_despawnHeight) {
                Despawn();
            }
        }
	}
}
