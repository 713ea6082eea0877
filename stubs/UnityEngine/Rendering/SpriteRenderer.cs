// Stand-in for UnityEngine.SpriteRenderer (Unity engine): the sprite and tint an object shows; bounds from the sprite.
namespace UnityEngine
{
    public class SpriteRenderer : Renderer
    {
        [SerializeField] Sprite m_Sprite;
        [SerializeField] Color m_Color = Color.white;

        public Sprite sprite
        {
            get { return m_Sprite; }
            set { m_Sprite = value; }
        }

        public Color color
        {
            get { return m_Color; }
            set { m_Color = value; }
        }

        public override Bounds bounds
        {
            get { return m_Sprite == null ? base.bounds : ToWorld(transform, m_Sprite.bounds); }
        }
    }
}
