/*
 * Adorner that shows a new BusyOverlay over an element and keeps the layer it belongs to.
 */
using System.Windows;
using System.Windows.Documents;

namespace UiPath.Studio.Shared.Controls
{
    public class BusyAdorner : AdornerContentPresenter
    {
        public BusyAdorner(AdornerLayer layer, UIElement adornedElement)
            : base(adornedElement, new BusyOverlay())
        {
            BusyOverlay = Content as BusyOverlay;
            AdornerLayer = layer;
        }        

        public BusyOverlay BusyOverlay { get; }
        public AdornerLayer AdornerLayer { get; }

        protected override Size MeasureOverride(Size constraint)
        {
            // The overlay is sized to the adorned element's actual size so it covers that element;
            // if the element is not a FrameworkElement, the measure constraint is used instead.
            var parent = AdornedElement as FrameworkElement;
            BusyOverlay.Width = parent?.ActualWidth ?? constraint.Width;
            BusyOverlay.Height = parent?.ActualHeight ?? constraint.Height;
            return base.MeasureOverride(constraint);
        }
    }
}
