using System;
using System.IO;
using System.Reflection;

namespace UiPath.Studio.Shared.MVVM
{
    public static class AssemblyExtensions
    {
        public static string Title(this Assembly assembly)
        {
            var attributeValue = GetAssemblyAttributeValue(assembly, typeof (AssemblyTitleAttribute), "Title");
            if (!string.IsNullOrEmpty(attributeValue))
                return attributeValue;

            // When there is no title, the CodeBase file name without its extension is used; a
            // CodeBase ending in /Tools.dll gives "Tools".
            return Path.GetFileNameWithoutExtension(assembly.CodeBase);
        }

        public static string Copyright(this Assembly assembly)
        {
            // When the attribute is missing, the result is an empty string, not null.
            return GetAssemblyAttributeValue(assembly, typeof (AssemblyCopyrightAttribute), "Copyright");
        }

        private static string GetAssemblyAttributeValue(Assembly assembly, Type attribute, string property)
        {
            var attributes = assembly.GetCustomAttributesEx(attribute);
            if (attributes.Length == 0)
                return string.Empty;

            var objAttribute = attributes[0];
            if (objAttribute == null)
                return string.Empty;

            // The property is looked up by name on the attribute's runtime type and then read with
            // no index arguments.
            var propertyInfo = objAttribute.GetType().GetPropertyEx(property, true, false, true);
            if (propertyInfo == null)
                return string.Empty;

            var propertyValue = propertyInfo.GetValue(objAttribute, null);
            if (propertyValue == null)
                return string.Empty;

            return propertyValue.ToString();
        }
    }
}
