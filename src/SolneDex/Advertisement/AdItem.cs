/*
 * Declares AdItem, a field-only record for one ad entry: url, names, opt-in and opt-out strings,
 * tags, hit count and weights.
 */
namespace SolneDex.Advertisement
{
    public class AdItem
    {
        public string url;
        public string type;
        public string name;
        public string pname;
        public string optin;
        public string optout;
        public string[] tag;
        public int hit;
        public int weight;
        public int orgWeight;
    }
}
