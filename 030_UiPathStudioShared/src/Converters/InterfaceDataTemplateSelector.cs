/*
 * Picks a DataTemplate for an item by looking up a DataTemplateKey for its concrete type, then one
 * for each interface it implements, through the container's resource lookup. If none is found, it
 * falls back to the default selection.
 */
using System;
using System.Linq;
using System.Windows;
using System.Windows.Controls;

namespace UiPath.Studio.Shared.Converters
{
    public class InterfaceDataTemplateSelector : DataTemplateSelector
    {
        public override DataTemplate SelectTemplate(object item, DependencyObject container)
        {
            if (item == null || !(container is FrameworkElement element))
            {
                return base.SelectTemplate(item, container);
            }

            Type itemType = item.GetType();

            // The query is evaluated lazily, so lookups stop at the first key that resolves to a
            // DataTemplate; the order among interfaces follows GetInterfaces.
            var typeResources = new[] { itemType }
                .Concat(itemType.GetInterfaces())
                .Select(t => new DataTemplateKey(t))
                .Select(element.TryFindResource)
                .OfType<DataTemplate>();

            var template = typeResources.FirstOrDefault();
            return template ?? base.SelectTemplate(item, container);
        }
    }
}
