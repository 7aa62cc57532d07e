// Stand-in for the SimpleJSON library (SimpleJSON.JSON, JSONNode): not the real library; parsing is done by Newtonsoft.Json.
using System.Globalization;
using Newtonsoft.Json.Linq;

namespace SimpleJSON
{
    /// <summary>A node of parsed JSON. A missing key gives a node that compares equal to null, as in SimpleJSON.</summary>
    public class JSONNode
    {
        readonly JToken token;

        internal JSONNode(JToken token) { this.token = token; }

        bool IsNull { get { return token == null || token.Type == JTokenType.Null; } }

        public virtual JSONNode this[string aKey]
        {
            get
            {
                JObject obj = token as JObject;
                return new JSONNode(obj == null ? null : obj[aKey]);
            }
        }

        /// <summary>The text of a string or number ("null" for null, "" for objects, arrays and missing keys).</summary>
        public virtual string Value
        {
            get
            {
                if (token == null) return string.Empty;
                JValue v = token as JValue;
                if (v == null) return string.Empty;
                if (v.Value == null) return "null";
                return System.Convert.ToString(v.Value, CultureInfo.InvariantCulture);
            }
        }

        /// <summary>Missing keys and JSON null give null.</summary>
        public static implicit operator string(JSONNode d) { return d == null ? null : d.Value; }

        public static bool operator ==(JSONNode a, object b)
        {
            if (ReferenceEquals(a, b)) return true;
            bool aNull = ReferenceEquals(a, null) || a.IsNull;
            JSONNode bn = b as JSONNode;
            bool bNull = ReferenceEquals(b, null) || (bn != null && bn.IsNull);
            if (aNull && bNull) return true;
            return !aNull && a.Equals(b);
        }

        public static bool operator !=(JSONNode a, object b) { return !(a == b); }

        /// <summary>A string node equals a string of the same text.</summary>
        public override bool Equals(object obj)
        {
            if (ReferenceEquals(this, obj)) return true;
            string s = obj as string;
            return s != null && token != null && token.Type == JTokenType.String && (string)token == s;
        }

        public override int GetHashCode() { return token == null ? 0 : token.GetHashCode(); }

        public override string ToString() { return token == null ? string.Empty : token.ToString(Newtonsoft.Json.Formatting.None); }
    }

    public static class JSON
    {
        public static JSONNode Parse(string aJSON) { return new JSONNode(JToken.Parse(aJSON)); }
    }
}
