/*
 * Project-open origin strings; nameof makes each value equal its field name, so renaming a field
 * changes the string.
 */
namespace UiPath.Studio.Contracts
{
    public static class OpenProjectOriginType
    {
        public const string Undefined = nameof(Undefined);

        public const string StudioFileDialog = nameof(StudioFileDialog);

        public const string StudioRecentProject = nameof(StudioRecentProject);

        public const string TaskBarRecentList = nameof(TaskBarRecentList);

        public const string OpenDocument = nameof(OpenDocument);
    }
}
