using System.ComponentModel;

namespace UiPath.Studio.Contracts.Publish
{
    public enum PublishOutputType
    {
        [Description(nameof(None))]
        None = 0,
        [Description("Workflow")]
        Process,
        [Description(nameof(Library))]
        Library,
        [Description(nameof(Tests))]
        Tests,
        [Description(nameof(Objects))]
        Objects,
        [Description(nameof(Template))]
        Template
    }
}
