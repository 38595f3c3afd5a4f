/*
 * Builds the filter that decides which model items a model-tree search may visit, based on the
 * editing context's view service.
 */
using System;
using System.Activities.Presentation.Model;
using System.Activities.Presentation.View;

namespace System.Activities.Presentation.Services;

internal class ViewServiceAdapter : IModelTreeViewService
{
    private readonly EditingContext context;

    public ViewServiceAdapter(EditingContext context) => this.context = context;

    public Predicate<ModelItem> GetSearchFilter(ModelItem startingItem)
    {
        WorkflowViewService viewService = context.Services.GetService<ViewService>() as WorkflowViewService;

        if (viewService is null)
        {
            // Without a WorkflowViewService every item passes; startingItem is not used in either
            // branch.
            return _ => true;
        }
        else
        {
            // Items whose designer is not a WorkflowViewElement always pass; others pass only if
            // they are expanded and shown on the breadcrumb.
            return currentModelItem =>
                !typeof(WorkflowViewElement).IsAssignableFrom(viewService.GetDesignerType(currentModelItem))
                || (ViewUtilities.IsViewExpanded(currentModelItem, context)
                    && viewService.ShouldAppearOnBreadCrumb(currentModelItem, true));
        }
    }
}
