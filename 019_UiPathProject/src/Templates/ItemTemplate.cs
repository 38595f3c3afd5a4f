/*
 * Holds a new item's title, target folder, name and description; VerifyNameAndPath is true only
 * when both the name and the folder are non-blank.
 */
namespace UiPath.Project.Templates
{
    public class ItemTemplate
    {
        public string Title { get; set; }
        public string RootPath { get; set; }
        public string Name { get; set; }
        public string Description { get; set; }

        public virtual bool VerifyNameAndPath()
        {
            return !string.IsNullOrWhiteSpace(Name) &&
                   !string.IsNullOrWhiteSpace(RootPath);
        }
    }
}
