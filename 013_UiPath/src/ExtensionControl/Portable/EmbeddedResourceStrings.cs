namespace UiPath.ExtensionControl.Portable
{
    using System;
    using System.Collections.Concurrent;
    using System.Globalization;
    using System.Reflection;
    using System.Resources;

    /// <summary>
    /// A string localization system that uses top-level resx files in the assembly instead
    /// of the compilier-generated embedded PRI file normally used in UWP or satellite assemblies.
    /// This is a workaround for the fact that WPF and background console-app tasks can't have
    /// satellite assemblies containing PRI files.
    /// </summary>
    /// <remarks>
    /// Usage:
    /// 1) Add your strings to the Resources.resx file
    /// 2) Optionally add .resx files for each supported culture (e.g. Resources.en-US.resx, Resources.fr-FR.resx)
    /// 3) Implement a public wrapper around this class with the static .GetString(name) method
    /// 4) Use EmbeddedResourceStrings.GetString(name, culture) to retrieve a string
    /// 5) Use EmbeddedResourceStrings.Format(name, culture, args...) to retrieve a string with positional replacement arguments
    /// </remarks>
    internal class EmbeddedResourceStrings
    {
        private readonly Assembly _assembly;
        private readonly string _baseName;
        private readonly ResourceManager _neutralResources;
        private readonly ConcurrentDictionary<string, ResourceManager> _cultureResources = new ConcurrentDictionary<string, ResourceManager>();

        public EmbeddedResourceStrings(Assembly assembly, string baseName)
        {
            _assembly = assembly;
            _baseName = baseName;
            _neutralResources = new ResourceManager(baseName, assembly);
        }

        public string Format(CultureInfo culture, string name, params object[] args)
        {
            var unformattedString = GetString(name, culture);
            return args.Length > 0
                ? string.Format(culture, unformattedString, args)
                : unformattedString;
        }

        /// <summary>
        /// Looks up the culture, then its parents up to invariant, then the neutral resources, and
        /// finally returns the name itself. Example: fr-CA, then fr, then neutral.
        /// </summary>
        public string GetString(string name, CultureInfo culture)
        {
            // Fall back to resources for less-specific culture before falling back to neutral strings
            for (var cultureWalker = culture;
                !CultureInfo.InvariantCulture.Equals(cultureWalker);
                // ReSharper disable once AssignNullToNotNullAttribute
                cultureWalker = cultureWalker.Parent)
            {
                var str = GetCultureResources(cultureWalker.Name)
                    ?.GetString(name, CultureInfo.InvariantCulture);
                if (str != null) return str;
            }

            return _neutralResources.GetString(name, CultureInfo.InvariantCulture)
                   ?? name;
        }

        private ResourceManager GetCultureResources(string cultureName)
        {
            // Missing cultures are cached as null, so the manifest is checked only once per
            // culture name.
            return _cultureResources.GetOrAdd(cultureName, CreateCultureResources);
        }

        private ResourceManager CreateCultureResources(string cultureName)
        {
            // The resource name uses an underscore, for example "Base_fr-FR.resources", not the
            // satellite-assembly naming.
            var exactCultureName = _baseName + "_" + cultureName;
            return _assembly.GetManifestResourceInfo(exactCultureName + ".resources") != null
                ? new ResourceManager(exactCultureName, _assembly)
                : null;
        }
    }
}
