/*
 * Hosts any visual above an adorned element by wrapping it in one ContentPresenter, which is the
 * adorner's only visual child. Layout passes straight through: measure reports the presenter's
 * desired size, and arrange gives it the whole final rectangle.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Media;

namespace UiPath.Studio.Shared.Controls
{
    public class AdornerContentPresenter : Adorner
    {
        readonly VisualCollection _visualCollection;
        readonly ContentPresenter _contentPresenter;

        public AdornerContentPresenter(UIElement adornedElement, Visual content)
            : base(adornedElement)
        {
            // The collection is created with this adorner as parent, so the presenter joins the
            // visual tree, and GetVisualChild and VisualChildrenCount expose it.
            _visualCollection = new VisualCollection(this);
            _contentPresenter = new ContentPresenter();
            _visualCollection.Add(_contentPresenter);
            _contentPresenter.Content = content;
        }

        public object Content => _contentPresenter.Content;

        protected override Size MeasureOverride(Size constraint)
        {
            _contentPresenter.Measure(constraint);
            return _contentPresenter.DesiredSize;
        }

        protected override Size ArrangeOverride(Size finalSize)
        {
            _contentPresenter.Arrange(new Rect(0, 0, finalSize.Width, finalSize.Height));
            return _contentPresenter.RenderSize;
        }

        protected override Visual GetVisualChild(int index) => _visualCollection[index];
        protected override int VisualChildrenCount => _visualCollection.Count;
    }
}
