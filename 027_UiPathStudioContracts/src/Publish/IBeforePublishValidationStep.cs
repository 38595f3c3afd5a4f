/*
 * A pre-publish step has a display name and says whether it shows UI. Execute returns its
 * validation result asynchronously.
 */
using System.Threading.Tasks;

namespace UiPath.Studio.Contracts.Publish
{
  public interface IBeforePublishValidationStep
  {
    string DisplayName { get; }

    bool HasUI { get; }

    Task<IBeforePublishValidationResult> Execute(IBeforePublishValidationArgs args);
  }
}
