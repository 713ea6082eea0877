// Stand-in for TMPro.TMP_Text (TextMesh Pro): base of the text components; holds the text string.
using UnityEngine.UI;

namespace TMPro
{
    public abstract class TMP_Text : MaskableGraphic
    {
        public string text { get; set; } = string.Empty;
    }
}
