// Stand-in for UnityEngine.UI.Image (Unity engine): a UI sprite with its override sprite and fill settings.
using System;

namespace UnityEngine.UI
{
    public class Image : MaskableGraphic
    {
        [NonSerialized] Sprite m_OverrideSprite;
        float m_FillAmount = 1f;

        public Sprite sprite { get; set; }

        // Reads back the sprite shown: the override when one is set, else sprite.
        public Sprite overrideSprite
        {
            get { return m_OverrideSprite != null ? m_OverrideSprite : sprite; }
            set { m_OverrideSprite = value; }
        }

        public float fillAmount
        {
            get { return m_FillAmount; }
            set { m_FillAmount = Math.Clamp(value, 0f, 1f); }
        }

        public bool fillClockwise { get; set; } = true;
    }
}
