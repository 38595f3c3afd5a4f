/*
 * Parses resource URIs that start with UiPathUriPrefix into an optional assembly name, a
 * dictionary path and a key, and builds WPF pack URIs for XAML resource dictionaries from them.
 * Because the constructor is private, FromUiPathUriString is the only way to get an instance, and
 * it returns null for any string it can't parse. DictionaryFullPath then joins the assembly and
 * relative path into the pack URI, leaving out the assembly segment when none was given.
 */
using System;
using System.Reflection;
using UiPath.Studio.Contracts;

namespace UiPath.Studio.App.URL
{
    public sealed class ResourceUriDefinition
    {
        private const string UiPathUriPrefix = "uipath://";
        
        private ResourceUriDefinition()
        {
        }

        public string RawUri { get; private set; }

        public string DictionaryRelativePath { get; private set; }

        /// <summary>
        /// Gets the pack URI to the dictionary. Eg: "pack://application:,,,/AssemblyName;component/StudioModel/IconDictionary.xaml"
        /// </summary>
        public string DictionaryFullPath
        {
            get
            {
                if (AssemblyName != null)
                {
                    return $"pack://application:,,,/{AssemblyName};component/{DictionaryRelativePath}.xaml";
                }

                return "pack://application:,,,/" + DictionaryRelativePath + ".xaml";
            }
        }

        public string DictionaryKey { get; private set; }

        /// <summary>
        /// Gets the name of the assembly where the dictionary is located.
        /// </summary>
        public string AssemblyName { get; private set; }

        public static bool IsUiPathUri(string uri)
        {
            // Null input yields false rather than throwing; the prefix test uses the default
            // culture-sensitive StartsWith.
            return uri?.StartsWith(UiPathUriPrefix) ?? false;
        }

        public static ResourceUriDefinition FromUiPathUriString(string uri)
        {
            if (!IsUiPathUri(uri))
            {
                return null;
            }

            var result = new ResourceUriDefinition();
            result.RawUri = uri;

            uri = uri.Substring(UiPathUriPrefix.Length);
            var parts = uri.Split(';');

            string pathPart = null;
            // One part means no assembly; two parts mean assembly;path, so Asm;Folder/Key gives
            // assembly Asm and path Folder/Key; a second semicolon makes the URI invalid.
            switch (parts.Length)
            {
                case 1:
                    pathPart = parts[0];
                    break;
                case 2:
                    pathPart = parts[1];
                    result.AssemblyName = parts[0];
                    break;
                default:
                    return null;
            }

            if(pathPart.IndexOf('/') < 0) // if no folder, then can't be a valid UI path
            {
                return null;
            }

            // Splits at the last slash, so Folder/Sub/Key gives DictionaryRelativePath Folder/Sub
            // and DictionaryKey Key.
            result.DictionaryRelativePath = pathPart.Substring(0, pathPart.LastIndexOf('/'));
            result.DictionaryKey = pathPart.Substring(pathPart.LastIndexOf('/') + 1);

            return result;
        }

        /// <summary>
        /// Chooses DarkIcons only for the Dark theme, with every other theme falling back to Icons,
        /// inside the given assembly's Resources folder.
        /// </summary>
        public static string GetIconPackUri(ThemeTypes theme, Assembly assembly)
        {
            string iconsDictionary = theme == ThemeTypes.Dark ? "DarkIcons" : "Icons";
            return $"pack://application:,,,/{assembly.GetName().Name};Component/Resources/{iconsDictionary}.xaml";
        }
    }
}
