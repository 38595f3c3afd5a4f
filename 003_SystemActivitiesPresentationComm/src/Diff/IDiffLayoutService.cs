/*
 * Contract for reporting activity sizes per model item, reading layout info and watching layout
 * changes; Unsubscribe takes the same item and callback pair that was passed to Subscribe.
 */
using System.Activities.Presentation.Model;

namespace System.Activities.Presentation.Common.Diff
{
    public interface IDiffLayoutService
    {
        void ReportSize(ModelItem modelItem, ActivitySizeInfo size);

        DiffLayoutInfo GetLayoutInfo(ModelItem modelItem);

        void Subscribe(ModelItem modelItem, Action<DiffLayoutInfo> onLayoutChanged);

        void Unsubscribe(ModelItem modelItem, Action<DiffLayoutInfo> onLayoutChanged);
    }
}
