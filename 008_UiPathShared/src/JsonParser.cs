using Newtonsoft.Json;

namespace UiPath.Shared
{
    /// <summary>
    /// Newtonsoft serialization with the settings the robot and the tool share. By default the
    /// .NET type is written where the declared type is not the actual one (TypeNameHandling.Auto),
    /// so values typed as object come back as what they were.
    /// </summary>
    public static class JsonParser
    {
        public static string SerializeObject(object value, TypeNameHandling typeNameHandling = TypeNameHandling.Auto)
        {
            return JsonConvert.SerializeObject(value, GetSettings(typeNameHandling));
        }

        /// <summary>
        /// Plain JSON with no type names, for readers that are not .NET.
        /// </summary>
        public static string SimpleSerializeObject(object value)
        {
            return JsonConvert.SerializeObject(value, GetSettings(TypeNameHandling.None));
        }

        public static T DeserializeObject<T>(this string json, TypeNameHandling typeNameHandling = TypeNameHandling.Auto)
        {
            return JsonConvert.DeserializeObject<T>(json, GetSettings(typeNameHandling));
        }

        private static JsonSerializerSettings GetSettings(TypeNameHandling typeNameHandling) => new JsonSerializerSettings
        {
            TypeNameHandling = typeNameHandling,
            ReferenceLoopHandling = ReferenceLoopHandling.Ignore,
        };
    }
}
