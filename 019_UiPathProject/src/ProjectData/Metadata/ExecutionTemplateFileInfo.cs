/*
 * Template file record whose type both constructors set to ExecutionTemplate; Clone copies only
 * FileName, because the constructor restores the type.
 */
namespace UiPath.Project.ProjectData.Metadata
{
    /// <summary>
    /// Class that define execution template file info
    /// </summary>
    public sealed class ExecutionTemplateFileInfo : TemplateFileInfo
    {
        public ExecutionTemplateFileInfo()
            : base(WorkflowDocumentType.ExecutionTemplate)
        {
        }

        public ExecutionTemplateFileInfo(string fileName)
            : base(fileName, WorkflowDocumentType.ExecutionTemplate)
        {
        }

        public override object Clone()
        {
            return new ExecutionTemplateFileInfo(FileName);
        }
    }
}
