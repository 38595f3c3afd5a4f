/*
 * Assembly-level attribute naming a plugin type, an optional service registry type and a category.
 * The shorter constructors chain to the full one, defaulting the registry to null and the category
 * to Generic. By default it may appear once per assembly.
 */
using System;

namespace UiPath.Studio.Contracts
{
    [AttributeUsage(AttributeTargets.Assembly)]
    public class StudioPluginAttribute 
        : Attribute
    {
        public StudioPluginAttribute(Type pluginType)
            : this(pluginType, null)
        {
        }

        public StudioPluginAttribute(Type pluginType, Type serviceRegistryType)
            : this (pluginType, serviceRegistryType, StudioPluginCategory.Generic)
        {
        }

        public StudioPluginAttribute(Type pluginType, Type serviceRegistryType, StudioPluginCategory category)
        {
            this.PluginType = pluginType;
            this.ServiceRegistryType = serviceRegistryType;
            this.Category = category;
        }

        public Type PluginType { get; }

        public Type ServiceRegistryType { get; }

        public StudioPluginCategory Category { get; }
    }
}
