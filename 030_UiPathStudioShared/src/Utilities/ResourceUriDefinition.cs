/*
 * Parses a resource reference made of a prefix, an optional assembly name followed by a semicolon,
 * and a dictionary path and key. It turns the reference into a pack URI for the dictionary's XAML
 * file. The static factory is the only way to get an instance, and it returns null for any input
 * it cannot split.
 */
using System;

namespace UiPath.Studio.Shared.Utilities
{
    /// <summary>
    /// Parses and stores the components of a Uri pointing to a resource. For now, only pointing to the relative path
    /// and key within a resource dictionary is supported.
    /// </summary>
    public class ResourceUriDefinition
    {
        private ResourceUriDefinition() { }

        public string RawUri { get; private set; }
        /// <summary>
        /// For a defition created from this path: "uipath://UiPath.Studio.Plugin.Core;Core/Themes/ThemeDefinition", the
        /// value will be "Core/Themes"
        /// </summary>
        public string DictionaryRelativePath { get; private set; }

        public string DictionaryFullPath
        {
            get
            {
                if (AssemblyName != null)
                {
                    return "pack://application:,,,/" + AssemblyName + ";component/" + DictionaryRelativePath + ".xaml";
                }

                return "pack://application:,,,/" + DictionaryRelativePath + ".xaml";
            }
        }

        /// <summary>
        /// For a defition created from this path: "uipath://UiPath.Studio.Plugin.Core;Core/Themes/ThemeDefinition", the
        /// value will be "ThemeDefinition"
        /// </summary>
        public string DictionaryKey { get; private set; }
        
        public string AssemblyName { get; private set; }

        private const string UiPathUriPrefix = "uipath://";

        public static bool IsUiPathUri(string uri)
        {
            // Null input counts as no match. The prefix check is case-sensitive and
            // culture-sensitive.
            return uri?.StartsWith(UiPathUriPrefix) ?? false;
        }

        public static ResourceUriDefinition FromUiPathUriString(string uri)
        {
            if (!IsUiPathUri(uri)) return null;
            
            var definition = new ResourceUriDefinition();
            definition.RawUri = uri;

            uri = uri.Substring(UiPathUriPrefix.Length);
            
            // One fragment means there is no assembly. Two fragments mean an assembly followed by
            // the path and key. More than one semicolon makes the input invalid.
            var fragments = uri.Split(new []{';'});
            string pathAndKey = null;
            switch (fragments.Length)
            {
                case 1:
                    pathAndKey = fragments[0];
                    break;
                case 2:
                    pathAndKey = fragments[1];
                    definition.AssemblyName = fragments[0];
                    break;
                default:
                    return null;
            }

            // The last slash separates path from key, so Themes/Dark/Accent gives path Themes/Dark
            // and key Accent. Input with no slash is rejected, and a trailing slash leaves an
            // empty key.
            if (pathAndKey.IndexOf('/') < 0) return null;

            definition.DictionaryRelativePath = pathAndKey.Substring(0, pathAndKey.LastIndexOf('/'));
            definition.DictionaryKey = pathAndKey.Substring(pathAndKey.LastIndexOf('/') + 1);

            return definition;
        }
                             
    }
}
