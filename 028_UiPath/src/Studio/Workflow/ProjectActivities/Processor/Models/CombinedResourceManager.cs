/*
 * Answers resource lookups from an ordered list of resource managers, returning the first non-null
 * match, so earlier sources shadow later ones that have the same name.
 */
using System.Collections.Generic;
using System.Globalization;
using System.Resources;

namespace UiPath.Studio.Workflow.ProjectActivities.Processor.Models
{
    public sealed class CombinedResourceManager : ResourceManager
    {
        private readonly List<ResourceManager> _sources = new();

        public void AddSource(ResourceManager source) => _sources.Add(source);

        /// <summary>
        /// Returns null when no source has the name or no source was added; an exception thrown by
        /// a source is not caught here.
        /// </summary>
        public override string GetString(string name, CultureInfo culture)
        {
            foreach (var source in _sources)
            {
                var value = source.GetString(name, culture);
                if (value != null)
                    return value;
            }

            return null;
        }

        public override object GetObject(string name, CultureInfo culture)
        {
            foreach (var source in _sources)
            {
                var value = source.GetObject(name, culture);
                if (value != null)
                    return value;
            }

            return null;
        }
    }
}
