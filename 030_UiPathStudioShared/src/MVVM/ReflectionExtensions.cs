using System;
using System.Reflection;

namespace UiPath.Studio.Shared.MVVM
{
    public static class ReflectionExtensions
    {
        /// <summary>
        /// The assembly's attributes of the given type; an empty array when it has none.
        /// </summary>
        public static Attribute[] GetCustomAttributesEx(this Assembly assembly, Type attributeType)
        {
            return Attribute.GetCustomAttributes(assembly, attributeType);
        }

        /// <summary>
        /// The property of that name, looked up with <see cref="BindingFlagsHelper.GetFinalBindingFlags"/>; null when there is none.
        /// </summary>
        public static PropertyInfo GetPropertyEx(this Type type, string name, bool flattenHierarchy, bool allowStaticMembers, bool allowNonPublicMembers)
        {
            return type.GetProperty(name, BindingFlagsHelper.GetFinalBindingFlags(flattenHierarchy, allowStaticMembers, allowNonPublicMembers));
        }
    }
}
