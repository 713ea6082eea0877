// Stand-in for org.json.JSONObject (Android): a JSON object kept as its text.
namespace AndroidJava
{
    public class JSONObject
    {
        private readonly string _json;

        public JSONObject(string json)
        {
            _json = json;
        }

        public override string ToString()
        {
            return _json;
        }
    }
}
