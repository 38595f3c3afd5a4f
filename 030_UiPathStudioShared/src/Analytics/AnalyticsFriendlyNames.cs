/*
 * Collects string constants naming tracked UI actions: copying, cutting and pasting with the
 * clipboard, expanding, collapsing, refreshing and searching a tree, and creating a new project.
 * Each value is identical to its constant's name.
 */
namespace UiPath.Studio.Shared.Analytics
{
    public class AnalyticsFriendlyNames
    {
        public const string CopyToClipboard = "CopyToClipboard";
        public const string CutToClipboard = "CutToClipboard";
        public const string PasteFromClipboard = "PasteFromClipboard";
        public const string GenericTreeExpandAll = "GenericTreeExpandAll";
        public const string GenericTreeRefresh = "GenericTreeRefresh";
        public const string GenericTreeCollapseAll = "GenericTreeCollapseAll";
        public const string GenericTreeStartSearch = "GenericTreeStartSearch";
        public const string NewProject = "NewProject";
    }
}
