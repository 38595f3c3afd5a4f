// Stand-in for the control suite's ribbon (ActiproSoftware.Windows.Controls.Ribbon, .Controls,
// .Controls.Primitives): plain WPF windows and controls.
using System.Windows;
using System.Windows.Controls;
using System.Windows.Markup;

[assembly: XmlnsDefinition("http://schemas.actiprosoftware.com/winfx/xaml/ribbon", "ActiproSoftware.Windows.Controls.Ribbon")]
[assembly: XmlnsDefinition("http://schemas.actiprosoftware.com/winfx/xaml/ribbon", "ActiproSoftware.Windows.Controls.Ribbon.Controls")]

namespace ActiproSoftware.Windows.Controls.Ribbon
{
    public class RibbonWindow : Window
    {
        public static readonly DependencyProperty ApplicationNameProperty = DependencyProperty.Register(
            nameof(ApplicationName), typeof(string), typeof(RibbonWindow));

        public string ApplicationName
        {
            get => (string)GetValue(ApplicationNameProperty);
            set => SetValue(ApplicationNameProperty, value);
        }
    }
}

namespace ActiproSoftware.Windows.Controls.Ribbon.Controls
{
    public class TextBox : System.Windows.Controls.TextBox
    {
    }

    public class Menu : System.Windows.Controls.Menu
    {
    }

    /// <summary>A button that opens a popup, most often a menu.</summary>
    public class PopupButton : ContentControl
    {
        /// <summary>
        /// In this stub IsPopupOpen only stores a flag, which shows no popup and is not changed by
        /// clicks, unlike the suite's PopupButton, which opens its popup when the flag becomes
        /// true.
        /// </summary>
        public static readonly DependencyProperty IsPopupOpenProperty = DependencyProperty.Register(
            nameof(IsPopupOpen), typeof(bool), typeof(PopupButton));

        public bool IsPopupOpen
        {
            get => (bool)GetValue(IsPopupOpenProperty);
            set => SetValue(IsPopupOpenProperty, value);
        }
    }
}

namespace ActiproSoftware.Windows.Controls.Ribbon.Controls.Primitives
{
    /// <summary>Lays out the controls of one ribbon group.</summary>
    public class GroupPresenter : StackPanel
    {
        public GroupPresenter() => Orientation = Orientation.Horizontal;
    }
}
