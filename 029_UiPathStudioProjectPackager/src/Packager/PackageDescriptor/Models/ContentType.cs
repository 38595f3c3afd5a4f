/*
 * Package content kinds. The attached converter makes JSON carry member names such as "WebApp"
 * rather than numbers.
 */
using System.Text.Json.Serialization;

namespace UiPath.Studio.ProjectPackager.Packager.PackageDescriptor.Models
{
    [JsonConverter(typeof(JsonStringEnumConverter<ContentType>))]
    public enum ContentType
    {
        Agent = 0,
        Tests,
        WebApp,
        Process,
        ProcessOrchestration,
        Coded,
        CodedWorkflow,
    }
}
