/*
 * Abstract container whose content is built by a subclass on its own UI thread. On load it gets a
 * HostVisual from the factory and shows it as its child. The created visual is wrapped in a Grid
 * sized to the container. Size changes reach that grid through the grid's own dispatcher, and
 * unloading shuts the worker thread down.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using System.Windows.Threading;

namespace UiPath.Studio.Shared.Controls.Threading
{
    public abstract class VisualSeparateThreadContainer : VisualContainer
    {
        protected abstract Func<Visual> VisualCreatorFunc { get; }
        private VisualThreadInfo _visualThreadInfo;
        private Grid _grid;

        public VisualSeparateThreadContainer()
        {
            Loaded += OnLoaded;
            Unloaded += OnUnloaded;
        }

        private void OnLoaded(object sender, RoutedEventArgs e)
        {
            // A repeated Loaded keeps the existing thread. After Unloaded the field is null, so
            // the next load creates a new thread.
            if (_visualThreadInfo is not null)
                return;

            _visualThreadInfo = VisualOnSeparateThreadFactory.Create(CreateVisual);

            Child = _visualThreadInfo.Visual;
        }

        private void OnUnloaded(object sender, RoutedEventArgs e)
        {
            if (_visualThreadInfo is not null)
            {
                _visualThreadInfo.Dispose();
                _visualThreadInfo = null;
            }
        }

        protected override void OnRenderSizeChanged(SizeChangedInfo sizeInfo)
        {
            base.OnRenderSizeChanged(sizeInfo);

            if (_grid is not null && (sizeInfo.WidthChanged || sizeInfo.HeightChanged))
                _grid.Dispatcher.BeginInvoke(() =>
                {
                    UpdateGridSize(sizeInfo.NewSize.Width, sizeInfo.NewSize.Height);
                });
        }

        private Visual CreateVisual()
        {
            // Called by the factory on the worker thread, so the subclass's visual is created on
            // that thread.
            Visual visual = VisualCreatorFunc();

            var grid = new Grid
            {
                Width = ActualWidth,
                Height = ActualHeight,
                HorizontalAlignment = HorizontalAlignment.Stretch,
                VerticalAlignment = VerticalAlignment.Stretch
            };

            grid.Children.Add(visual as UIElement);

            // The grid is kept so later size changes can be forwarded to it.
            return _grid = grid;
        }

        private void UpdateGridSize(double width, double height)
        {
            // SetCurrentValue changes the size without replacing the value source of Width or
            // Height.
            _grid.SetCurrentValue(WidthProperty, width);
            _grid.SetCurrentValue(HeightProperty, height);
        }

    }
}
