/*
 * Lists the kinds of project tree items. ProjectRoot is first, so it is the enum's default value.
 */
namespace UiPath.Studio.Contracts.Project
{
  public enum ProjectItemType
  {
    ProjectRoot,
    ReferenceCollection,
    Reference,
    Folder,
    File,
    WebServiceCollection,
    WebService,
    Custom,
    Solution
  }
}
