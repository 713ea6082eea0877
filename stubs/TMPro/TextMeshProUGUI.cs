// Stand-in for TMPro.TextMeshProUGUI (TextMesh Pro): canvas text; text and colour only.
namespace TMPro
{
    public class TextMeshProUGUI : TMP_Text
    {
    }
}
