/*
 * PresentationSource that joins a visual tree on a worker thread to a HostVisual on another thread
 * through a VisualTarget. The tree becomes the source's root, and the HostVisual displays it.
 */
using System;
using System.Windows;
using System.Windows.Media;

namespace UiPath.Studio.Shared.Controls.Threading
{
    public class VisualTargetPresentationSource : PresentationSource, IDisposable
    {
        /// <summary>
        /// An infinite measure size lets the root take its full desired size.
        /// </summary>
        private static readonly Size MaxSize = new(double.PositiveInfinity, double.PositiveInfinity);

        /// <summary>
        /// Stores target for the hosted visual tree.
        /// </summary>
        private readonly VisualTarget _visualTarget;

        private bool _isDisposed;

        public VisualTargetPresentationSource(HostVisual hostVisual)
        {
            _visualTarget = new VisualTarget(hostVisual);
        }

        public override Visual RootVisual
        {
            get => _visualTarget.RootVisual;
            set => SetRootVisual(value);
        }

        public override bool IsDisposed => _isDisposed;

        protected override CompositionTarget GetCompositionTargetCore() => _visualTarget;

        private void SetRootVisual(Visual value)
        {
            // The old root is read first, because RootChanged needs both the old root and the new
            // root.
            var rootVisual = _visualTarget.RootVisual;

            _visualTarget.RootVisual = value;

            // Must call PresentationSource's method (RootChanged).  
            RootChanged(rootVisual, value);

            // This is necessary to to get keyboarding to work.
            if (value is UIElement rootUIElement)
            {
                // The root is measured and arranged at its desired size because nothing else lays
                // out this detached tree.
                rootUIElement.Measure(MaxSize);
                rootUIElement.Arrange(new Rect(rootUIElement.DesiredSize));
            }
        }

        public void Dispose()
        {
            // Repeated calls return early, so the VisualTarget is disposed only once.
            if (_isDisposed)
            {
                return;
            }

            _isDisposed = true;
            _visualTarget?.Dispose();
        }
    }
}
