/*
 * Holds string constants for package tags, built by concatenating shared prefixes. For example,
 * Process becomes "UiPathStudioProcess" and Objects becomes "UiPathObjects". The language tags
 * come in a short and a long form, grouped into arrays, and All gathers a subset of the tags into
 * one list.
 */
namespace UiPath.Studio.Contracts.Packaging
{
    public static class PackageTags
    {
        private const string UiPathPrefix = "UiPath";
        /// <summary>
        /// StudioPrefix expands to "UiPathStudio", so every tag built on it starts with that text.
        /// </summary>
        private const string StudioPrefix = UiPathPrefix + "Studio";

        public const string Process = StudioPrefix + "Process";
        public const string Test = StudioPrefix + "Test";
        public const string Trigger = StudioPrefix + "Trigger";
        public const string Task = StudioPrefix + "Task";
        public const string Library = StudioPrefix + "Library";
        public const string FileTemplates = StudioPrefix + "FileTemplates";
        public const string ExecutionTemplates = StudioPrefix + "ExecutionTemplates";
        public const string Objects = UiPathPrefix + "Objects";
        public const string Activities = UiPathPrefix + "Activities";
        public const string UiPathStudioX = StudioPrefix + "X";
        public const string TestAutomationTemplate = StudioPrefix + "TestAutomationTemplate";
        public const string TestCases = UiPathPrefix + "TestCases";
        public const string Entities = UiPathPrefix + "Entities";
        public const string WebServices = UiPathPrefix + "WebServices";
        public const string Template = StudioPrefix + "Template";
        public const string LocalizedTemplate = StudioPrefix + "LocalizedTemplate";
        public const string GettingStartedTag = "GettingStarted";
        /// <summary>
        /// Resolves to "GettingStartedTemplate", with no UiPath prefix.
        /// </summary>
        public const string GettingStartedTemplate = GettingStartedTag + "Template";
        public const string Forms = UiPathPrefix + "Forms";
        /// <summary>
        /// Built from the UiPath prefix plus a literal "StudioPerformanceTesting", so it shares its
        /// leading text with the StudioPrefix tags.
        /// </summary>
        public const string PerformanceTesting = UiPathPrefix + "StudioPerformanceTesting";

        public const string SupportingPackage = "supporting-package";

        public const string CSharpShort = "C#";
        public const string CSharpLong = "CSharp";
        public static readonly string[] CSharpTags = { CSharpLong, CSharpShort };
        public const string VBShort = "VB";
        public const string VBLong = "VisualBasic";
        public static readonly string[] VBTags = { VBLong, VBShort };

        public static readonly string[] ObjectsLibraryTags = { Library, Objects };

        /// <summary>
        /// All leaves out Trigger, FileTemplates, ExecutionTemplates, TestAutomationTemplate,
        /// PerformanceTesting, SupportingPackage and the bare GettingStartedTag. A membership check
        /// against All will not match any of these.
        /// </summary>
        public static readonly string[] All =
        {
            Process,
            Test,
            Task,
            Library,
            Objects,
            Activities,
            UiPathStudioX,
            TestCases,
            Entities,
            WebServices,
            Template,
            LocalizedTemplate,
            CSharpShort,
            CSharpLong,
            VBShort,
            VBLong,
            GettingStartedTemplate,
            Forms
        };
    }
}
