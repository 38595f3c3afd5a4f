/*
 * Code-behind for a user control whose constructor only loads the content defined in its XAML.
 */
using System.Windows;
using System.Windows.Controls;

namespace UiPath.Studio.Shared.Controls
{
    public partial class BusyOverlayStatus : UserControl
    {
        public BusyOverlayStatus()
        {
            this.InitializeComponent();
        }
    }
}
