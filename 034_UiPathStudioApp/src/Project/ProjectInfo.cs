/*
 * Plain settable record of a project's identity, language, framework, output type, profile, source
 * control and path, whose DocumentType is always the constant "Project".
 */
using UiPath.Studio.Contracts.Recents;

namespace UiPath.Studio.App.Project
{
    public sealed class ProjectInfo : IHasSourceControlTag, IDocumentInfoTag, IWorkspaceInfo
    {
        public const string ProjectDocumentType = "Project";
        public string Id { get; set; }
        /// <summary>
        /// Read-only and fixed, so every instance reports the same document type.
        /// </summary>
        public string DocumentType => ProjectDocumentType;
        public string ProjectLanguage { get; set; }
        public string TargetFramework { get; set; }
        public string OutputType { get; set; }
        public string Profile { get; set; }
        public bool IsTemplate { get; set; }
        public bool IsSnapshot { get; set; }
        public string SourceControl { get; set; }
        public string FilePath { get; set; }
    }
}
