/*
 * Turns an ITypeInfo into the type name to emit in code. A fully qualified name gets the array and
 * nullable suffixes that appear in the short TypeName; with no fully qualified name, the short
 * TypeName is used.
 */
using UiPath.Studio.CodedWorkflow.Shared.Interfaces;
using UiPath.Shared;

namespace UiPath.Studio.CodedWorkflow.Shared.Extensions
{
    public static class TypeExtensions
    {
        /// <summary>
        /// A fully qualified name that already ends in [] or ? is returned as is; otherwise
        /// suffixes are copied from TypeName, and the fully qualified name is used bare when there
        /// are none.
        /// </summary>
        public static string TypeName(this ITypeInfo typeInfo)
        {
            if (!typeInfo.IsFullyQualified())
            {
                return typeInfo.TypeName;
            }

            if (typeInfo.FullyQualifiedName.EndsWith("?[]") || typeInfo.FullyQualifiedName.EndsWith("[]") || typeInfo.FullyQualifiedName.EndsWith("?"))
            {
                return typeInfo.FullyQualifiedName;
            }

            return GetArrayAndNullableTypeNamesFromString(typeInfo) ?? typeInfo.FullyQualifiedName;
        }

        public static bool IsFullyQualified(this ITypeInfo typeInfo)
        {
            return !typeInfo.FullyQualifiedName.IsNullOrEmpty();
        }

        public static bool IsVoid(this ITypeInfo typeInfo)
        {
            return typeInfo.TypeName == "void";
        }

        /// <summary>
        /// Rebuilds suffixes on the fully qualified name from the shape of TypeName. Example:
        /// TypeName string[]? with System.String gives System.String[]?; int?[][] with System.Int32
        /// gives System.Int32?[][], because a ? right before the first [ marks a nullable element.
        /// Returns null when TypeName has neither suffix.
        /// </summary>
        public static string GetArrayAndNullableTypeNamesFromString(ITypeInfo typeInfo)
        {
            var value = typeInfo.FullyQualifiedName;

            if (typeInfo.TypeName.EndsWith("?[]"))
            {
                value = GetNullableTypeNameFromString(value) ?? value;
                return GetArrayTypeNameFromString(value, typeInfo) ?? value;
            }
            else if (typeInfo.TypeName.EndsWith("[]") || typeInfo.TypeName.Contains("[]?"))
            {
                if (typeInfo.TypeName.IndexOf("?[") + 1 == typeInfo.TypeName.IndexOf('['))
                {
                    value = GetNullableTypeNameFromString(value) ?? value;
                }
                value = GetArrayTypeNameFromString(value, typeInfo) ?? value;
                return typeInfo.TypeName.EndsWith("?") ? GetNullableTypeNameFromString(value) ?? value : value;
            }
            else if (typeInfo.TypeName.EndsWith("?"))
            {
                return GetNullableTypeNameFromString(value) ?? value;
            }

            return null;
        }

        private static string GetNullableTypeNameFromString(string elementType)
        {
            return elementType == null ? null : $"{elementType}?";
        }

        private static string GetArrayTypeNameFromString(string elementType, ITypeInfo typeInfo)
        {
            if (elementType == null)
            {
                return null;
            }
            else
            {
                // Counts bracket pairs from the split pieces. Example: int?[][] splits into five
                // pieces, and five halved gives two pairs.
                int count = typeInfo.TypeName.Split('[', ']').Length / 2;

                if (count > 0)
                {
                    for (int i = 0; i < count; i++)
                    {
                        elementType += "[]";
                    }

                    return elementType;
                }
                else
                {
                    return elementType;
                }
            }
        }
    }
}
