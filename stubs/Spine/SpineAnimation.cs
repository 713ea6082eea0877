// Stand-in for SpineAnimation (spine-unity, global namespace): marks a string field as an animation name of a skeleton.
public class SpineAnimation : SpineAttributeBase
{
    public SpineAnimation(string startsWith = "", string dataField = "")
    {
        this.startsWith = startsWith;
        this.dataField = dataField;
    }
}
