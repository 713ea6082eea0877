/*
 * Positions the object at setup so its local y is half the sprite's original height times its
 * vertical scale.
 */
using UnityEngine;

namespace SolneDex.Bubble.Play {
    public class BucketDecoration : BaseGameService
    {
        private SpriteRenderer _spriteRender;

        public BucketDecoration()
        {
        }

        public override void OnFinishSetup()
        {
            base.OnFinishSetup();

            _spriteRender = GetComponent<SpriteRenderer>();
            UpdateDecoration();
        }

		public void UpdateDecoration()
		{
			Vector2 originalSize = GameUtil.GetSpriteOriginalSize (_spriteRender.sprite);
			Vector3 pos = this.transform.localPosition;
			// Example: an original height of 2 and a y scale of 1.5 give y 1.5; x and z are kept.
			pos.y = originalSize.y / 2f * this.transform.localScale.y;
			this.transform.localPosition = pos;
		}
    }
}
