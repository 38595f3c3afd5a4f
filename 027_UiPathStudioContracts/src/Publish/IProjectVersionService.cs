/*
 * Derives the project version mode from the given publish settings.
 */
using UiPath.Project;

namespace UiPath.Studio.Contracts.Publish
{
  public interface IProjectVersionService
  {
    ProjectVersionMode GetVersionMode(PublishSettings settings);
  }
}
