/*
 * Wraps Newtonsoft.Json's JsonConvert serialize and deserialize calls with its default settings.
 */
using Newtonsoft.Json;

namespace UnityUtilities.Json
{
    public static class JsonConverter
    {
        public static string SerializeObject(object value)
        {
            return JsonConvert.SerializeObject(value);
        }

        public static T DeserializeObject<T>(string json)
        {
            return JsonConvert.DeserializeObject<T>(json);
        }
    }
}
