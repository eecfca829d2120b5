// Stand-in for SimpleJSON's JSONArray: a JSON array node that enumerates its elements.
using System.Collections;
using System.Collections.Generic;
using Newtonsoft.Json.Linq;

namespace SimpleJSON
{
    public class JSONArray : JSONNode, IEnumerable<JSONNode>
    {
        internal JSONArray(JArray array) : base(array)
        {
        }

        public IEnumerator<JSONNode> GetEnumerator()
        {
            return Childs.GetEnumerator();
        }

        IEnumerator IEnumerable.GetEnumerator()
        {
            return GetEnumerator();
        }
    }
}
