/*
 * FrameworkElement that hosts at most one Visual as its only visual child and keeps the visual
 * tree in step when that child is replaced.
 */
using System;
using System.Windows;
using System.Windows.Media;

namespace UiPath.Studio.Shared.Controls.Threading
{
    [System.Windows.Markup.ContentProperty(nameof(Child))]
    public class VisualContainer : FrameworkElement
    {
        private Visual _child;

        public Visual Child
        {
            get { return _child; }
            set { SetChild(value); }
        }

        protected override int VisualChildrenCount => (_child is null) ? 0 : 1;

        protected override Visual GetVisualChild(int index)
        {
            // Index 0 is the only valid index, and only while a child is set.
            if (_child is null || index != 0)
            {
                throw new ArgumentOutOfRangeException(nameof(index));
            }

            return _child;
        }

        private void SetChild(Visual value)
        {
            // Assigning the same instance does nothing, so the child is not removed and added
            // back.
            if (_child == value)
                return;

            // The old child is detached before the new one is attached.
            if (_child is not null)
                RemoveVisualChild(_child);

            _child = value;

            if (_child is not null)
                AddVisualChild(_child);
        }
    }
}
