using UnityEngine;

namespace SolneDex.Bubble.Play
{
    /// <summary>
    /// A bubble drawn as a sprite in its colour, with the cloud and ice covers shown as the
    /// logic's attributes say.
    /// </summary>
    public abstract class TroubledBaseBubbleRender : BubbleRender
    {
        [SerializeField]
        protected SpriteRenderer _bubbleSprite;
        [SerializeField]
        protected CircleCollider2D _mainCollider;
        [SerializeField]
        protected GameObject _cloudCover;
        [SerializeField]
        protected GameObject _iceCover;

        public override Bounds GetBounds()
        {
            return new Bounds(transform.position, new Vector3(m_bubbleRadius * 2f, m_bubbleRadius * 2f, 0f));
        }

        /// <summary>
        /// The sprite is one unit across at scale 1, so the root is scaled to the bubble's
        /// diameter.
        /// </summary>
        public override void UpdateRadius(float bubbleRadius)
        {
            m_bubbleRadius = bubbleRadius;
            rootObject.transform.localScale = Vector3.one * (bubbleRadius * 2f);
            _mainCollider.radius = bubbleRadius;
        }

        public override void OnSetColor(BubbleColor.Color color)
        {
            var info = PlaySceneSettings.Instance.getBubbleColorInfo(color);
            _bubbleSprite.color = info != null ? info.realColor : Color.white;
        }

        protected override void OnAttachLogic()
        {
            base.OnAttachLogic();
            UpdateRender();
        }

        public void UpdateRender()
        {
            if (_cloudCover != null)
                _cloudCover.SetActive(m_logicDef.HasAttrFlag(BubbleAttrFlag.Cloud));
            if (_iceCover != null)
                _iceCover.SetActive(m_logicDef.HasAttrFlag(BubbleAttrFlag.Ice));
        }
    }
}
