/*
 * Wraps a reply as a JSON object with an error part and a data part.
 */
using Newtonsoft.Json.Linq;

namespace LeadApi.Model.JsonMappings
{
    public class ResponseJsonObject : JObject
    {
        public ResponseJsonObject(JObject error, JObject data)
        {
            Add("error", error);
            Add("data", data);
        }
    }
}
