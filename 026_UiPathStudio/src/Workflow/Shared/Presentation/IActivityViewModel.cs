/*
 * View model over an activity ModelItem that exposes its visible properties or all of them and
 * commits edits asynchronously.
 */
using System.Activities.Presentation.Model;

namespace UiPath.Studio.Workflow.Shared.Presentation;

public interface IActivityViewModel
{
    ModelItem ModelItem { get; }
    IEnumerable<IPropertyViewModel> GetVisibleProperties();
    IEnumerable<IPropertyViewModel> GetAllProperties();
    Task CommitChangesAsync();
    bool ShouldUsePropertyViewModelsSearch { get; }
}
