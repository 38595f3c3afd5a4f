/*
 * Window code-behind that closes the dialog when Escape is pressed.
 */
using System.Windows.Input;

namespace UiPath.Studio.Shared.Browser.Views
{
    /// <summary>
    /// Interaction logic for BrowserDialog.xaml
    /// </summary>
    public partial class BrowserDialog
    {
        public BrowserDialog()
        {
            InitializeComponent();
        }

        private void RibbonWindow_KeyDown(object sender, System.Windows.Input.KeyEventArgs e)
        {
            if (e.Key == Key.Escape)
            {
                // Marked handled before closing, so the key press goes no further.
                e.Handled = true;
                Close();
            }
        }
    }
}
