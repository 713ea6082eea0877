// Stand-in for UnityEngine.SpriteRenderer (Unity engine): the sprite an object shows.
namespace UnityEngine
{
    public class SpriteRenderer : Renderer
    {
        public Sprite sprite { get; set; }
        public Color color { get; set; } = Color.white;
    }
}
