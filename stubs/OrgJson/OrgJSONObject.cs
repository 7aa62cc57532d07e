// Stand-in for the org.json C# port (org.json.OrgJSONObject): not the real library; parsing is done by Newtonsoft.Json.
using System.Collections.Generic;
using Newtonsoft.Json.Linq;

namespace org.json
{
    public class OrgJSONObject
    {
        readonly JObject obj;

        /// <summary>Parses a JSON object; malformed text throws.</summary>
        public OrgJSONObject(string s) { obj = JObject.Parse(s); }

        /// <summary>The keys in file order, or null for an empty object (as org.json does).</summary>
        public static string[] getNames(OrgJSONObject jo)
        {
            List<string> names = new List<string>();
            foreach (JProperty p in jo.obj.Properties()) names.Add(p.Name);
            return names.Count == 0 ? null : names.ToArray();
        }

        /// <summary>The value as text; a missing key throws, as org.json does.</summary>
        public string getString(string key)
        {
            JToken v = obj[key];
            if (v == null) throw new KeyNotFoundException("JSONObject[" + key + "] not found.");
            return v.Type == JTokenType.String ? (string)v : v.ToString(Newtonsoft.Json.Formatting.None);
        }
    }
}
