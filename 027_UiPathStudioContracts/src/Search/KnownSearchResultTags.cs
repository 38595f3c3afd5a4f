/*
 * Collects the string tags attached to search results, so providers and consumers share one
 * spelling. Each value equals its constant's name, and matching is by string, so changing a value
 * breaks any code that stored or compares the old text. The class is excluded from coverage and
 * holds only constants.
 */
using System.Diagnostics.CodeAnalysis;

namespace UiPath.Studio.Contracts.Search
{
    /// <summary>
    /// Constants for SearchResult.Tags
    /// </summary>
    [ExcludeFromCodeCoverage]
    public static class KnownSearchResultTags
    {
        /// <summary>
        /// Argument tags are split by direction, with PropertyArgument as a separate kind.
        /// </summary>
        public const string InArgument = "InArgument";
        public const string OutArgument = "OutArgument";
        public const string InOutArgument = "InOutArgument";
        public const string PropertyArgument = "PropertyArgument";
        /// <summary>
        /// Variable, GlobalVariable and Constant are distinct tags; a filter wanting all of them
        /// must list each.
        /// </summary>
        public const string Variable = "Variable";
        public const string GlobalVariable = "GlobalVariable";
        public const string Constant = "Constant";
        public const string Property = "Property";
        public const string Annotation = "Annotation";
        public const string Activity = "Activity";
        public const string ActivitySpecific = "ActivitySpecific";
        public const string DesignerActivity = "DesignerActivity";
        public const string Import = "Import";
        public const string CommonScenario = "CommonScenario";
        public const string Selector = "Selector";
        public const string Snippet = "Snippet";
        public const string ProjectFile = "ProjectFile";
        public const string Dependency = "Dependency";
        public const string CommandPalette = "CommandPalette";
        public const string Autopilot = "Autopilot";
        public const string CodeSegment = "CodeSegment";
        public const string ToolboxInstalledActivity = "ToolboxInstalledActivity";
        public const string ToolboxContextAwareActivity = "ToolboxContextAwareActivity";
        public const string ActivityRecommandation = "ActivityRecommandation";
        public const string TypeCacheActivity = "TypeCacheActivity";
    }
}
