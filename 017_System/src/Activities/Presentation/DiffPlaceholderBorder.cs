/*
 * Draws a hatched band where diff content is missing, and orders it among sibling placeholders by
 * DiffIndex. AttachVisualChild inserts a plain proxy copy into another panel, UpdateVisualChild
 * resizes that copy, and RemoveVisualChild takes it out. The proxy and its panel are held until
 * removal.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;

namespace System.Activities.Presentation
{
    public class DiffPlaceholderBorder : FrameworkElement
    {
        /// <summary>
        /// Sort key for placing proxy placeholders among their siblings.
        /// </summary>
        internal int DiffIndex { get; set; }

        protected Brush PlaceholderBrush
        {
            get
            {
                return DiffColors.Get(DiffColors.OpaqueHatchBrushKey);
            }
        }

        private Brush TransparentPlaceholderBrush
        {
            get
            {
                return DiffColors.Get(DiffColors.HatchBrushKey);
            }
        }

        #region Visual Child Attach/Detach

        private DiffPlaceholderBorder _proxyPlaceholder;
        private Panel _proxyContainer;

        internal void AttachVisualChild(Panel parent, double height, Thickness margin)
        {
            _proxyContainer = parent;
            _proxyPlaceholder = new DiffPlaceholderBorder()
            {
                DiffIndex = DiffIndex,
                Height = height,
                Margin = margin
            };

            // Find the correct position based on DiffIndex
            var insertionIndex = parent.Children.Count - 1;
            // The scan runs from the next-to-last child down to index 1, so with two or more
            // children a proxy lands after the first child and before the last. Example: children
            // [A, P1, B, P5, Z] with DiffIndex 3 stop at P1 and insert at 2, giving [A, P1, proxy,
            // B, P5, Z].
            for (var i = parent.Children.Count - 2; i >= 1; i--)
            {
                var child = parent.Children[i] as DiffPlaceholderBorder;
                if (child is not null && child.DiffIndex < DiffIndex)
                {
                    insertionIndex = i + 1;
                    break;
                }
                insertionIndex = i;
            }

            parent.Children.Insert(insertionIndex, _proxyPlaceholder);
        }

        internal void UpdateVisualChild(double height, Thickness margin)
        {
            if (_proxyPlaceholder is not null)
            {
                _proxyPlaceholder.Height = height;
                _proxyPlaceholder.Margin = margin;
            }
        }

        internal void RemoveVisualChild()
        {
            if (_proxyPlaceholder is not null && _proxyContainer is not null)
            {
                _proxyContainer.Children.Remove(_proxyPlaceholder);
                _proxyPlaceholder = null;
                _proxyContainer = null;
            }
        }

        #endregion

        protected override void OnRender(DrawingContext drawingContext)
        {
            // The fill starts at -10000 and spans ActualWidth plus 20000, so it reaches 10000 past
            // each side of the element's bounds.
            double width = ActualWidth + 40 * 500;
            double left = -10000;

            drawingContext.DrawRectangle(PlaceholderBrush ?? Brushes.LightGray, null, new Rect(left, 0, width, ActualHeight));

            Brush translucentBrush = TransparentPlaceholderBrush;
            // Bands 12.5 high are drawn at 75% opacity just above the top edge and just below the
            // bottom edge. They are skipped when the element has no height.
            if (translucentBrush is not null && ActualHeight > 0)
            {
                drawingContext.PushOpacity(0.75);
                drawingContext.DrawRectangle(translucentBrush, null, new Rect(left, -12.5, width, 12.5));
                drawingContext.DrawRectangle(translucentBrush, null, new Rect(left, ActualHeight, width, 12.5));
                drawingContext.Pop();
            }
        }
    }
}
