// Stand-in for TMPro.TextMeshPro (TextMesh Pro): world-space text; text and colour only.
namespace TMPro
{
    public class TextMeshPro : TMP_Text
    {
    }
}
