/*
 * Picks the display template for each settings entry by testing the entry's view model type in a
 * fixed order and fetching the template with the matching key from the application's resources.
 * Any other item falls back to the base selector's result.
 */
using System.Windows;
using System.Windows.Controls;

namespace UiPath.Studio.Shared.DashboardControls
{
    public class DashboardDataTemplateSelector : DataTemplateSelector
    {
        // key needs to correspond to the x:Key directive in the property control template file
        public const string IntTextBoxDataTemplate = "IntTextBoxDataTemplate";
        public const string PathTextBoxDataTemplate = "PathTextBoxDataTemplate";
        public const string SubHeaderDataTemplate = "SubHeaderDataTemplate";
        public const string ToggleSwitchDataTemplate = "ToggleSwitchDataTemplate";

        public override DataTemplate SelectTemplate(object item, DependencyObject container)
        {
            // FindResource throws when the key is missing from the application resources, and the
            // as cast yields null if the resource found is not a DataTemplate.
            if (item is DashboardIntTextBoxViewModel)
                return Application.Current.FindResource(IntTextBoxDataTemplate) as DataTemplate;
            if (item is DashboardPathTextBoxViewModel)
                return Application.Current.FindResource(PathTextBoxDataTemplate) as DataTemplate;
            if (item is DashboardToggleSwitchViewModel)
                return Application.Current.FindResource(ToggleSwitchDataTemplate) as DataTemplate;
            if (item is DashboardSubHeaderViewModel)
                return Application.Current.FindResource(SubHeaderDataTemplate) as DataTemplate;

            return base.SelectTemplate(item, container);
        }
    }
}
