/*
 * Records holding project metadata and web app settings. Every property is nullable and freely
 * settable, and because they are records, two instances with equal field values compare as equal.
 */
#nullable enable
namespace UiPath.Project
{
    public record ProjectMetadata
    {
        private string? name;
        private string? projectType;
        private WebAppSettings? webAppSettings;
        private string? description;
        private string? mainFile;
        public string? Name { get => name; set => name = value; }
        public string? ProjectType { get => projectType; set => projectType = value; }
        public WebAppSettings? WebAppSettings { get => webAppSettings; set => webAppSettings = value; }
        public string? Description { get => description; set => description = value; }
        public string? MainFile { get => mainFile; set => mainFile = value; }
    }

    /// <summary>
    /// Record equality compares the app id, so two settings objects with the same id are equal.
    /// </summary>
    public record WebAppSettings
    {
        private string? appId;
        public string? AppId { get => appId; set => appId = value; }
    }
}
