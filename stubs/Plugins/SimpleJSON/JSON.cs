// Stand-in for SimpleJSON's JSON entry point: parsing is handed on to Newtonsoft.Json.
using System.IO;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace SimpleJSON
{
    public static class JSON
    {
        public static JSONNode Parse(string aJSON)
        {
            if (string.IsNullOrWhiteSpace(aJSON))
            {
                return null;
            }
            JToken token;
            try
            {
                using (JsonTextReader reader = new JsonTextReader(new StringReader(aJSON)))
                {
                    reader.DateParseHandling = DateParseHandling.None;
                    reader.FloatParseHandling = FloatParseHandling.Decimal;
                    token = JToken.ReadFrom(reader);
                }
            }
            catch (JsonReaderException)
            {
                // Malformed text gives null here, whereas SimpleJSON's own parser throws on some
                // errors.
                return null;
            }
            return JSONNode.Wrap(token);
        }
    }
}
