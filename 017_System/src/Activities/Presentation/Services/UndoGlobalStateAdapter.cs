/*
 * Lets undo capture and restore which model item the designer view shows as its root. SaveState
 * returns the root designer's model item, or null when there is no designer view or root.
 * RestoreState re-roots the view on a saved item.
 */
using System.Activities.Presentation.Model;
using System.Activities.Presentation.View;

namespace System.Activities.Presentation.Services;

internal class UndoGlobalStateAdapter : IUndoGlobalStateService
{
    private readonly EditingContext context;

    public UndoGlobalStateAdapter(EditingContext context) => this.context = context;

    public object SaveState()
    {
        DesignerView designerView = context.Services.GetService<DesignerView>();
        if (designerView is not null && designerView.RootDesigner is not null)
        {
            var modelItem = ((WorkflowViewElement)designerView.RootDesigner).ModelItem;
            if (modelItem is null)
            {
                // The error is logged but the null is still returned, so the saved state is null
                // and a later restore does nothing.
                Diagnostics.Trace.TraceError($"SaveState: null designer root. RootDesigner type: {designerView.RootDesigner.GetType().Name}");
            }
            return modelItem;
        }
        return null;
    }

    public void RestoreState(object savedState)
    {
        if (savedState is not ModelItem modelItem)
        {
            return;
        }

        DesignerView designerView = context.Services.GetService<DesignerView>();

        // Important: DesignerView.MakeRootDesigner still relies on references inside the modelItem.Properties. Calling MakeRootDesigner
        // before regenering the modelItem leads to runtime exceptions.
        if (designerView is not null && designerView.RootDesigner is not null && ((WorkflowViewElement)designerView.RootDesigner).ModelItem != modelItem)
        {
            designerView.MakeRootDesigner(modelItem);
        }
    }
}
