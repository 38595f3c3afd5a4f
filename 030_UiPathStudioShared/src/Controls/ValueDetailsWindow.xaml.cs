/*
 * A ribbon window that shows a message string, copies it to the clipboard on request, and closes
 * on Escape. The title falls back to a localized string when none is given.
 */
using System.Windows;
using System.Windows.Input;
using ActiproSoftware.Windows.Controls.Ribbon;
using UiPath.Studio.Shared.Utilities;

namespace UiPath.Studio.Shared.Controls
{
    public partial class ValueDetailsWindow : RibbonWindow
    {
        public ValueDetailsWindow(string message, string title = null)
        {
            // Message is a plain property with no change notification, so later assignments are
            // not announced to any binding.
            this.Message = message;
            this.Title = title ?? LocalizationResources.strings.LogMessageWindow_Title;
            this.ApplicationName = this.Title;
            InitializeComponent();
        }

        public string Message { get; set; }

        private void Copy_Click(object sender, RoutedEventArgs e)
        {
            RetriableClipboard.SetText(Message);
            // When the window was opened with ShowDialog, setting DialogResult closes it and
            // ShowDialog returns true.
            DialogResult = true;
        }

        private void LogMessageWnd_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.Key == Key.Escape)
            {
                // Marked handled before closing so Escape does not route any further.
                e.Handled = true;
                this.Close();
            }
        }
    }
}
