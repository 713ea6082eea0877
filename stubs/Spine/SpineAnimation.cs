// Stand-in for SpineAnimation (spine-unity, global namespace): marks a string field as an animation name of a skeleton.
using UnityEngine;

public class SpineAnimation : PropertyAttribute
{
    public string dataField = "";
    public string startsWith = "";

    public SpineAnimation(string startsWith = "", string dataField = "")
    {
        this.startsWith = startsWith;
        this.dataField = dataField;
    }
}
