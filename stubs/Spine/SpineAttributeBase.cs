// Stand-in for SpineAttributeBase (spine-unity, global namespace): base of the inspector pickers for Spine names.
using UnityEngine;

public abstract class SpineAttributeBase : PropertyAttribute
{
    public string dataField = "";
    public string startsWith = "";
}
