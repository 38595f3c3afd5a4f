/*
 * Picks a status bar template from application resources based on the item's view model type, and
 * leaves any other item to the base selector.
 */
using System.Windows;
using System.Windows.Controls;
using UiPath.Studio.Shared.StatusBarControls.ViewModels;

namespace UiPath.Studio.Shared.StatusBarControls
{
    public class StatusBarTemplateSelector : DataTemplateSelector
    {
        public const string StatusBarButtonDataTemplate = "StatusBarButtonDataTemplate";
        public const string StatusBarPopupButtonDataTemplate = "StatusBarPopupButtonDataTemplate";

        public override DataTemplate SelectTemplate(object item, DependencyObject container)
        {
            // This check must come before the plain button check: StatusBarPopupButtonViewModel
            // derives from StatusBarButtonViewModel, so it would otherwise get the plain button
            // template.
            if (item is StatusBarPopupButtonViewModel)
                return Application.Current.FindResource(StatusBarPopupButtonDataTemplate) as DataTemplate;
            if (item is StatusBarButtonViewModel)
                return Application.Current.FindResource(StatusBarButtonDataTemplate) as DataTemplate;
            return base.SelectTemplate(item, container);
        }
    }
}
