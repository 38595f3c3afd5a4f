/*
 * Base window model for Studio panes and documents, raising property-change notifications for
 * content and selection. Closing is a two-phase protocol: TryClose first polls Closing handlers
 * one by one, any of which can veto. Only when none does, it raises Closed through OnClose.
 * DisplayName and Tooltip return null here; subclasses may override DisplayName.
 */
using System;
using System.ComponentModel;
using System.Windows;
using System.Windows.Media;

using UiPath.Studio.Contracts.BaseClasses;

namespace UiPath.Studio.Contracts
{
    /// <summary>
    /// Basic implementation for a pane or document window for Studio's UI
    /// </summary>
    public class StudioWindowBase : NotifyPropertyChangedImpl, IStudioWindow
    {
        private FrameworkElement _content;
        private bool _isSelected;

        public event EventHandler Closed;
        public event EventHandler<CancelEventArgs> Closing;

        public virtual string DisplayName
        {


            get { return null; }
        }

        public DrawingBrush IconBrush { get; protected set; }

        public string Tooltip
        {
            get { return null; }
        }

        public FrameworkElement WindowContent
        {
            get { return _content; }
            protected set
            {
                // Equal values raise no notification, avoiding redundant binding updates.
                if (_content != value)
                {
                    _content = value;
                    OnPropertyChanged(nameof(WindowContent));
                }
            }
        }


        public bool IsSelected
        {
            get
            {
                return _isSelected;
            }
            set
            {
                if (_isSelected != value)
                {
                    _isSelected = value;
                    OnPropertyChanged(nameof(IsSelected));
                }
            }
        }

        protected virtual void OnClose()
        {
            Closed?.Invoke(this, EventArgs.Empty);
        }

        protected virtual bool OnClosing()
        {
            if (Closing == null)
                return true;

            var listener = new CancelEventArgs { Cancel = false };

            // Each handler is invoked separately with the same args, so polling stops at the first
            // veto and later handlers never run; e.g. with three handlers where the second
            // cancels, the third is skipped. A handler that throws surfaces wrapped in
            // TargetInvocationException by DynamicInvoke.
            var actionList = Closing.GetInvocationList();

            foreach (var action in actionList)
            {
                // listeners take turns asking
                action.DynamicInvoke(this, listener);

                // if at least one of them cancels, we stop
                if (listener.Cancel)
                {
                    return false;
                }
            }

            // nobody canceled
            return true;
        }

        public bool TryClose()
        {
            bool canClose = OnClosing();
            if (canClose)
            {
                OnClose();
            }

            return canClose;
        }
    }
}
