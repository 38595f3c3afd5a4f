/*
 * Supplies a Description attribute whose text is looked up by key in a resource type's strings on
 * every read, so it follows the current UI culture.
 */
using System;
using System.ComponentModel;
using System.Resources;

namespace UiPath.Studio.Contracts.BaseClasses
{
    public class LocalizedDescriptionAttribute : DescriptionAttribute
    {
        private readonly ResourceManager _resourceManager;
        private readonly string _resourceKey;

        public LocalizedDescriptionAttribute(string resourceKey, Type resourceType)
        {
            _resourceManager = new ResourceManager(resourceType);
            _resourceKey = resourceKey;
        }

        public override string Description
        {
            get
            {
                var description = _resourceManager.GetString(_resourceKey);
                if (!string.IsNullOrWhiteSpace(description))
                {
                    return description;
                }

                // Null, empty or blank lookups show the bracketed key, e.g. "Title" becomes
                // "[[Title]]".
                return string.Format("[[{0}]]", _resourceKey);
            }
        }
    }
}
