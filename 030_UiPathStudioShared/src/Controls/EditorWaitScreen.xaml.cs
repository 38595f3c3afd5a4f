/*
 * Code-behind for a user control whose constructor only loads its XAML-defined content.
 */
using System.Windows.Controls;

namespace UiPath.Studio.Shared.Controls
{
    public partial class EditorWaitScreen : UserControl
    {
        public EditorWaitScreen()
        {
            InitializeComponent();
        }
    }
}
