/*
 * Project file record that adds a template type, written to JSON by member name rather than
 * number; Clone copies both FileName and TemplateType.
 */
namespace UiPath.Project.ProjectData.Metadata
{
    using Newtonsoft.Json;
    using Newtonsoft.Json.Converters;

    /// <summary>
    /// Class that define template file info
    /// </summary>
    public class TemplateFileInfo : ProjectFileInfo
    {
        [JsonConverter(typeof(StringEnumConverter))]
        public WorkflowDocumentType TemplateType { get; set; }

        public TemplateFileInfo()
            : base()
        {
            // A parameterless instance defaults to Generic, while the type-only constructor leaves
            // FileName null.
            TemplateType = WorkflowDocumentType.Generic;
        }

        public TemplateFileInfo(WorkflowDocumentType templateType)
            : this(fileName: null, templateType)
        {
        }

        public TemplateFileInfo(string fileName, WorkflowDocumentType templateType)
            : base(fileName)
        {
            this.TemplateType = templateType;
        }

        public override object Clone()
        {
            return new TemplateFileInfo(FileName, TemplateType);
        }
    }
}
