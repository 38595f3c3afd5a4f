/*
 * Reads a project profile from JSON as an enum name. When Newtonsoft rejects the value, the reader
 * returns Development instead of failing the whole read.
 */
using Newtonsoft.Json;
using Newtonsoft.Json.Converters;
using UiPath.Project.ProjectData;

namespace UiPath.Project
{
    public class ProjectProfileConverter : StringEnumConverter
    {
        public override object ReadJson(JsonReader reader, System.Type objectType, object? existingValue, JsonSerializer serializer)
        {
            try
            {
                return base.ReadJson(reader, objectType, existingValue, serializer);
            }
            catch (JsonSerializationException)
            {
                return ProjectProfile.Development;
            }
        }
    }
}
