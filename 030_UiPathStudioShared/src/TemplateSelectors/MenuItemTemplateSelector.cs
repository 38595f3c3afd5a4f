/*
 * Picks menu templates from application-wide resources based on the view model type of each item.
 * One shared helper feeds two selectors: one for menus that use ItemContainerTemplateSelector and
 * one for ordinary DataTemplateSelector use. When the helper finds no match, both selectors fall
 * back to the base WPF selection through ??.
 */
using System.Windows;
using System.Windows.Controls;
using UiPath.Studio.Shared.ViewModels;

namespace UiPath.Studio.Shared.TemplateSelectors
{
    /// <summary>
    /// Common helper for selector template
    /// </summary>
    class MenuItemTemplateSelectorHelper
    {
        /// <summary>
        /// These constants are resource keys that must exist in the application's resources,
        /// because FindResource throws when a key is missing.
        /// </summary>
        public const string MenuItemDataTemplate = "MenuItemDataTemplate";
        public const string MenuSeparatorDataTemplate = "MenuSeparatorDataTemplate";
        public const string CheckableMenuItemDataTemplate = "CheckableMenuItemDataTemplate";

        public static DataTemplate SelectTemplate(object item)
        {
            // The checkable case is tested first, so if a CheckableContextMenuItemViewModel is
            // also a ContextMenuItemViewModel it still gets its own template.
            if (item is CheckableContextMenuItemViewModel)
                return Application.Current.FindResource(CheckableMenuItemDataTemplate) as DataTemplate;
            if (item is ContextMenuItemViewModel)
                return Application.Current.FindResource(MenuItemDataTemplate) as DataTemplate;
            if (item is ContextMenuSeparatorViewModel)
                return Application.Current.FindResource(MenuSeparatorDataTemplate) as DataTemplate;

            // Returning null for unknown items is what makes the callers fall back to the base
            // selector.
            return null;
        }
    }

    public class MenuItemContentTemplateSelector : ItemContainerTemplateSelector
    {
        public override DataTemplate SelectTemplate(object item, ItemsControl parentItemsControl)
        {
            return MenuItemTemplateSelectorHelper.SelectTemplate(item) ?? base.SelectTemplate(item, parentItemsControl);
        }
    }

    public class MenuItemTemplateSelector : DataTemplateSelector
    {
        public override DataTemplate SelectTemplate(object item, DependencyObject container)
        {
            return MenuItemTemplateSelectorHelper.SelectTemplate(item) ?? base.SelectTemplate(item, container);
        }
    }
}
