using UnityEngine;

namespace SolneDex.Bubble.Play
{
    /// <summary>
    /// A bubble drawn as its sprite alone, for the types with no render of their own (brick, ghost,
    /// black hole, windmill and the special shots); the prefab gives its type.
    /// </summary>
    public class SpriteBubbleRender : TroubledBaseBubbleRender
    {
        [SerializeField]
        private BubbleType.Type _bubbleType;

        public override BubbleType.Type bubbleType
        {
            get { return _bubbleType; }
        }
    }
}
