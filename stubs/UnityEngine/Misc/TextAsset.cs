// Stand-in for UnityEngine.TextAsset (Unity engine): the text of a file, as Resources.Load gives it.
namespace UnityEngine
{
    public class TextAsset : Object
    {
        internal TextAsset(string text)
        {
            this.text = text;
        }

        public string text { get; }
    }
}
