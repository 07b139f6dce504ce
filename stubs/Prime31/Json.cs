// Stand-in for Prime31's Json and Utils: hands on to System.Text.Json, fields included.
using System.Text.Json;
using UnityEngine;

namespace Prime31
{
    public class Json
    {
        static readonly JsonSerializerOptions options = new JsonSerializerOptions { IncludeFields = true };

        public static string encode(object obj)
        {
            if (obj == null)
                return "null";
            // The output follows System.Text.Json's rules for the runtime type, not Prime31's own
            // encoder.
            return JsonSerializer.Serialize(obj, obj.GetType(), options);
        }

        public static T decode<T>(string json)
        {
            return JsonSerializer.Deserialize<T>(json, options);
        }
    }

    public static class Utils
    {
        public static void logObject(object obj)
        {
            Debug.Log(Json.encode(obj));
        }
    }
}
