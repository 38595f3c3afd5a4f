/*
 * Keeps a placeholder as tall as the diff layout reports for the model item behind its data
 * context. On Loaded it takes that item from a WorkflowViewElement data context, subscribes to the
 * IDiffLayoutService, and applies the current layout at once. On Unloaded it removes the
 * subscription and forgets both the service and the item.
 */
using System.Activities.Presentation.Common.Diff;
using System.Activities.Presentation.Model;
using System.Windows;
using System.Windows.Media;

namespace System.Activities.Presentation.Annotations;

public sealed class DockedAnnotationDiffPlaceholder : DiffPlaceholderBorder
{
    private IDiffLayoutService _diffLayoutService;
    private ModelItem _subscribedModelItem;

    public DockedAnnotationDiffPlaceholder()
    {
        Loaded += OnLoaded;
        Unloaded += OnUnloaded;
    }

    private void OnLoaded(object sender, RoutedEventArgs e)
    {
        ModelItem modelItem = (DataContext as WorkflowViewElement)?.ModelItem;
        if (modelItem is null)
        {
            return;
        }

        _diffLayoutService = modelItem.GetEditingContext().Services.GetService<IDiffLayoutService>();
        if (_diffLayoutService is null)
        {
            return;
        }

        _subscribedModelItem = modelItem;
        _diffLayoutService.Subscribe(modelItem, OnLayoutChanged);

        // Applies the layout that is already known, so the height is set without waiting for a
        // change notification.
        var currentLayout = _diffLayoutService.GetLayoutInfo(modelItem);
        if (currentLayout is not null)
        {
            OnLayoutChanged(currentLayout);
        }
    }

    private void OnUnloaded(object sender, RoutedEventArgs e)
    {
        if (_diffLayoutService is not null && _subscribedModelItem is not null)
        {
            _diffLayoutService.Unsubscribe(_subscribedModelItem, OnLayoutChanged);
        }

        _diffLayoutService = null;
        _subscribedModelItem = null;
    }

    private void OnLayoutChanged(DiffLayoutInfo info)
    {
        // A layout with no placeholder collapses the element to zero height.
        Height = info.Placeholder?.Height ?? 0;
    }

    /// <summary>
    /// Unlike the base class, this paints only its own bounds, with no overhang and no hatch bands.
    /// </summary>
    protected override void OnRender(DrawingContext drawingContext)
    {
        drawingContext.DrawRectangle(
            PlaceholderBrush ?? Brushes.LightGray,
            null,
            new Rect(0, 0, ActualWidth, ActualHeight));
    }
}
