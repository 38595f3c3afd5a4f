using System.Activities.Presentation.Model;

namespace System.Activities.Presentation.Common.Wrappers
{
    public interface IQueryModelItemSelection
    {
        /// <summary>
        /// Returns a potentially design wrapped flow node item that should be selected based
        /// on the passed <param name="modelItem"/>.
        /// <param name="modelItem"/> can be selected itself.
        /// <param name="modelItem"/> can be 'redirected' to a different selectable byproduct (e.g. action inside a wrapped flow step).
        /// no item can be selected in the design.
        /// </summary>
        ModelItem GetSelectableModelItem(ModelItem modelItem);

        /// <summary>
        /// Called by the flowchart designer when <see cref="SelectionService"/>'s selection changes.
        /// The method is expected to return <see langword="true"/> 
        /// if a given wrapper should be focused after creation (inserting a flow step or drawing a
        /// connection from a decision branch endpoint).
        /// </summary>
        bool ShouldFocusOnInsertion(ModelItem modelItem);
    }
}
