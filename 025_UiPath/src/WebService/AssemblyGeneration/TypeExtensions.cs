/*
 * Type checks used during generation: whether a type is numeric, and whether a type or any of its
 * base types is built from a given open generic.
 */
using System.Linq;

namespace UiPath.WebService.AssemblyGeneration;

public static class TypeExtensions
{
    /// <summary>
    /// Nullable numerics count as numeric, so int? is unwrapped to int and returns true. Enums
    /// return false even though their type code is an integer, and char, bool and string also
    /// return false.
    /// </summary>
    public static bool IsNumeric(this Type type)
    {
        if (type.IsSubclassOfRawGeneric(typeof(Nullable<>)))
            type = type.GenericTypeArguments.First();

        if (type.IsEnum)
            return false;

        TypeCode typeCode = Type.GetTypeCode(type);
        switch (typeCode)
        {
            case TypeCode.Byte:
            case TypeCode.SByte:
            case TypeCode.UInt16:
            case TypeCode.UInt32:
            case TypeCode.UInt64:
            case TypeCode.Int16:
            case TypeCode.Int32:
            case TypeCode.Int64:
            case TypeCode.Decimal:
            case TypeCode.Double:
            case TypeCode.Single:
                return true;
            default:
                return false;
        }
    }

    /// <summary>
    /// Walks the type and its base types up to object, comparing each one's generic definition with
    /// generic; Nullable&lt;int&gt; matches typeof(Nullable&lt;&gt;) on the first step.
    /// </summary>
    public static bool IsSubclassOfRawGeneric(this Type toCheck, Type generic)
    {
        while (toCheck != null && toCheck != typeof(object))
        {
            var cur = toCheck.IsGenericType ? toCheck.GetGenericTypeDefinition() : toCheck;
            if (generic == cur)
                return true;

            toCheck = toCheck.BaseType;
        }

        return false;
    }
}
