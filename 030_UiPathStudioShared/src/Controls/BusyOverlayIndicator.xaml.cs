/*
 * Shows a status text inside a BusyOverlayStatus visual built by the creator function given to the
 * base container. Status is kept in a field, so a value set before the visual exists is applied
 * when it is created.
 */
using UiPath.Studio.Shared.Controls.Threading;
using System;
using System.Windows.Controls;
using System.Windows.Media;

namespace UiPath.Studio.Shared.Controls
{
    public class BusyOverlayIndicator : VisualSeparateThreadContainer
    {
        private BusyOverlayStatus _control;
        private TextBlock _statusControl;
        private string _status;

        public string  Status
        {
            get { return _status; }
            set
            {
                _status = value;
                if (_statusControl != null)
                {
                    // Dispatcher.Invoke runs the update on the text block's owning thread and
                    // blocks the caller until it finishes.
                    _statusControl.Dispatcher.Invoke(() => _statusControl.Text = value);
                }
            }
        }

        protected override Func<Visual> VisualCreatorFunc =>
            () =>
            {
                _control = new BusyOverlayStatus();
                _statusControl = _control.Status;
                _statusControl.Text = _status;
                return _control;
            };
    }
}
