// Stand-in for the control suite's wizard (ActiproSoftware.Windows.Controls.Wizard): pages shown one at a time.
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;

namespace ActiproSoftware.Windows.Controls.Wizard
{
    public class Wizard : Selector
    {
        protected override bool IsItemItsOwnContainerOverride(object item) => item is WizardPage;

        protected override DependencyObject GetContainerForItemOverride() => new WizardPage();
    }

    public class WizardPage : ContentControl
    {
    }
}
