/*
 * Links an enum value to the wizard page whose Name equals that enum member's name, in both
 * directions. Convert expects the enum value first and the Wizard second, with the enum Type as
 * its parameter. ConvertBack parses the page's Name back to that enum and returns it together with
 * the page's parent wizard.
 */
using System;
using System.Globalization;
using System.Linq;
using System.Windows;
using System.Windows.Data;

using ActiproSoftware.Windows.Controls.Wizard;

namespace UiPath.Studio.Shared.Converters
{
    public class WizardPageToEnumConverter : IMultiValueConverter
    {
        public object Convert(object[] values, Type targetType, object parameter, CultureInfo culture)
        {
            if (values[0] == DependencyProperty.UnsetValue)
            {
                return DependencyProperty.UnsetValue;
            }

            var type = parameter as Type;

            var wizPage = Enum.ToObject(type, values[0]);
            var wizard = values[1] as Wizard;

            return wizard.Items.OfType<WizardPage>().FirstOrDefault(i => i.Name == wizPage.ToString());
        }

        public object[] ConvertBack(object value, Type[] targetTypes, object parameter, CultureInfo culture)
        {
            var type = parameter as Type;
            var vm = value as WizardPage;
            var wiz = vm.Parent as Wizard;
            var wizPage = Enum.Parse(type, vm.Name);
            return new object[] { wizPage, wiz };
        }
    }
}
