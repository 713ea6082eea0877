/// <summary>
/// Public-field record for one weighted, tagged ad entry; toString returns pname, falling back to
/// name when pname is null.
/// </summary>
public class AdvItem
{
    public string url;
    public int weight;
    public string type;
    public string name;
    public string pname;
    public string optin;
    public string optout;
    public string[] tag;
    public int hit;
    public int orgweight;

    public string toString()
    {
        if (pname == null)
        {
            return name;
        }

        return pname;
    }

}
