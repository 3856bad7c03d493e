// Stand-in for SimpleJSON (outside code that can't be had): a small replacement that hands the
// parsing to Newtonsoft. A missing key or index reads as an empty node.
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace SimpleJSON
{
    public static class JSON
    {
        public static JSONNode Parse(string aJSON) { return new JSONNode(JToken.Parse(aJSON)); }
    }

    public class JSONNode
    {
        readonly JToken token;

        internal JSONNode(JToken token) { this.token = token; }

        public JSONNode this[string aKey] { get { return new JSONNode((token as JObject)?[aKey]); } }

        public JSONNode this[int aIndex]
        {
            get { return new JSONNode(token is JArray array && aIndex >= 0 && aIndex < array.Count ? array[aIndex] : null); }
        }

        public int Count { get { return token is JContainer container ? container.Count : 0; } }

        public override string ToString() { return token == null ? "" : token.ToString(Formatting.None); }

        public static implicit operator string(JSONNode node)
        {
            return node == null || node.token == null ? null : node.token is JValue value ? System.Convert.ToString(value.Value, System.Globalization.CultureInfo.InvariantCulture) : node.ToString();
        }
    }
}
