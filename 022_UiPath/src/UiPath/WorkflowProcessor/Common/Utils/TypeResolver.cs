/*
 * Turns a type name written as C# source text into a runtime Type, or null when nothing matches.
 * ResolveType tries, in order, generic syntax, C# keyword aliases, Type.GetType on the bare name,
 * each namespace as a prefix, and then every assembly loaded in the current AppDomain.
 * GetGenericType rewrites angle brackets into reflection's backtick form, resolves each type
 * argument through ResolveType, and feeds the rebuilt name back in. The rebuilt name has no angle
 * brackets, so it goes through the non-generic steps.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UiPath.Shared;

namespace UiPath.WorkflowProcessor.Common.Utils
{
    public static class TypeResolver
    {
        public static Type ResolveType(string typeName, IEnumerable<string> namespaces)
        {
            typeName = typeName.Trim();
            // A name made only of whitespace is empty after Trim and resolves to null.
            if (typeName.IsNullOrEmpty())
            {
                return null;
            }

            if (typeName.Contains('<') && typeName.Contains('>'))
            {
                return GetGenericType(typeName, namespaces);
            }

            var type = GetPrimitiveType(typeName);
            if (type != null)
            {
                return type;
            }

            type = Type.GetType(typeName);
            if (type != null)
            {
                return type;
            }

            type = ResolveTypeFromUsings(typeName, namespaces);
            if (type != null)
            {
                return type;
            }

            // The scan of loaded assemblies only happens when at least one namespace is given,
            // even though ResolveTypeFromUsings also tries the bare name in each assembly.
            if (namespaces.Any())
            {
                var assemblies = AppDomain.CurrentDomain.GetAssemblies();
                foreach (var asm in assemblies)
                {
                    type = ResolveTypeFromUsings(typeName, namespaces, asm);
                    if (type != null)
                    {
                        return type;
                    }
                }
            }

            return null;
        }

        /// <summary>
        /// Resolves a generic type name such as `List<string>` by turning it into the form `List`1[System.String]`.
        /// </summary>
        private static Type GetGenericType(string typeName, IEnumerable<string> namespaces)
        {
            // Example: "List<string>" becomes "List[string]". The '[' is at index 4, so the base
            // is "List" and the arguments are Substring(5, 12 - 4 - 2), which is "string".
            typeName = typeName.Replace("<", "[").Replace(">", "]");
            var indexOpenBrace = typeName.IndexOf(('['));
            if (indexOpenBrace < 0)
            {
                return null;
            }

            var baseTypeName = typeName.Substring(0, indexOpenBrace);
            // Everything between the first '[' and the last character is taken as the argument
            // list.
            var typeParamsString = typeName.Substring(indexOpenBrace + 1, (typeName.Length - indexOpenBrace) - 2);
            var typeParamsArr = typeParamsString.Split(',');

            var typeGenerics = new List<string>();
            foreach (var type in typeParamsArr)
            {
                // Each part of the comma split is trimmed by ResolveType, so "Dictionary<string,
                // int>" resolves both arguments. One unresolved argument makes the whole generic
                // resolve to null.
                var resolvedType = ResolveType(type, namespaces);
                if (resolvedType == null)
                {
                    return null;
                }
                typeGenerics.Add(resolvedType.FullName);
            }

            // "List<string>" is rebuilt as "List`1[System.String]" and resolved again, for example
            // through a "System.Collections.Generic" namespace prefix.
            return ResolveType($"{baseTypeName}`{typeGenerics.Count}[{string.Join(",", typeGenerics)}]", namespaces);
        }

        /// <summary>
        /// Maps C# keyword aliases to their types. Any other name, including full names such as
        /// "System.Int32", returns null here and is left to the later steps.
        /// </summary>
        public static Type GetPrimitiveType(string typeName) => typeName switch
        {
            "bool" => typeof(bool),
            "byte" => typeof(byte),
            "sbyte" => typeof(sbyte),
            "char" => typeof(char),
            "decimal" => typeof(decimal),
            "double" => typeof(double),
            "float" => typeof(float),
            "int" => typeof(int),
            "uint" => typeof(uint),
            "long" => typeof(long),
            "ulong" => typeof(ulong),
            "object" => typeof(object),
            "short" => typeof(short),
            "ushort" => typeof(ushort),
            "string" => typeof(string),
            _ => null,
        };

        /// <summary>
        /// The name is tried as given and then with each namespace as a prefix, in order; the first
        /// hit wins. With an assembly only that assembly is searched. Without one, Type.GetType
        /// searches the calling assembly and the core library.
        /// </summary>
        public static Type ResolveTypeFromUsings(string typeName, IEnumerable<string> usingStatements, System.Reflection.Assembly assembly = null)
        {
            var type = assembly != null ? assembly.GetType(typeName) : Type.GetType(typeName);

            if (type != null)
            {
                return type;
            }

            foreach (var nsp in usingStatements)
            {
                var fullTypeName = nsp + "." + typeName;
                type = assembly != null ? assembly.GetType(fullTypeName) : Type.GetType(fullTypeName);
                if (type != null)
                {
                    return type;
                }
            }

            return null;
        }
    }
}
