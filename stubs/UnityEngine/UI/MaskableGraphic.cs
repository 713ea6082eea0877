// Stand-in for UnityEngine.UI.MaskableGraphic (Unity engine): a Graphic that a mask can clip (no masking here).
namespace UnityEngine.UI
{
    public abstract class MaskableGraphic : Graphic
    {
    }
}
