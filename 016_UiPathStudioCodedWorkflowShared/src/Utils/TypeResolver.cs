/*
 * Turns C#-style type name strings into Type objects. ResolveType dispatches after trimming and
 * renaming anonymous types. It checks in order: angle-bracket generics, array syntax, a '?'
 * marker, primitive keywords, assembly-composed and dotted lookups, bracket-form generic names,
 * and finally a namespace search in the given assemblies, then all loaded ones. Helpers call back
 * into ResolveType for element and argument types, so a name like "Dictionary<string, List<int>>"
 * is resolved piece by piece. A name that no step resolves gives null. The only shared state is
 * two compiled regexes that are read but never changed.
 */
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Text;
using System.Text.RegularExpressions;
using UiPath.Shared;

namespace UiPath.Studio.CodedWorkflow.Shared.Utils;

public static class TypeResolver
{
    /// <summary>
    /// Removes everything from the first comma, turning an assembly full name such as "mscorlib,
    /// Version=..." into its simple name "mscorlib".
    /// </summary>
    private static readonly Regex assemblyInfoPrune = new(",.*", RegexOptions.Compiled);
    /// <summary>
    /// Removes the last dotted segment: "System.Collections.Generic.List`1" becomes
    /// "System.Collections.Generic"; a name with no dot is removed entirely.
    /// </summary>
    private static readonly Regex typeNamePrune = new(".[^.]*$", RegexOptions.Compiled);

    public static Type ResolveType(string typeName, IEnumerable<string> namespaces, params Assembly[] additionalSearchAssemblies)
    {
        return ResolveType(typeName, namespaces, null, additionalSearchAssemblies);
    }

    public static Type ResolveType(string typeName, IEnumerable<string> namespaces, string rootAssemblyName, params Assembly[] additionalSearchAssemblies)
    {
        // Strips "static " from using entries so "static System.Math" can be tried as a containing
        // type.
        namespaces = namespaces.ClearNamespaces();
        if (StringMethods.IsNullOrWhiteSpace(typeName))
            return null;
        typeName = typeName.Trim();
        // The rename drops the "<>" so an anonymous type name is not sent down the generic path
        // below.
        if (IsAnonymousType(typeName))
            typeName = typeName.Replace("<>f__AnonymousType", "AnonymousType");

        // The order of these checks matters: any name with both angle brackets goes to the generic
        // path before the array or '?' checks.
        if (IsGenericType(typeName))
            return GetGenericType(typeName, namespaces, rootAssemblyName, additionalSearchAssemblies);
        // Arrays are checked before '?', so "int[]?" reaches the array path, which strips the
        // trailing marker itself.
        if (typeName.Contains("[]") || HasRectangularArraySuffix(typeName))
            return GetArrayTypeFromString(typeName, rootAssemblyName, additionalSearchAssemblies);
        // Any remaining '?' is treated as a nullable marker.
        if (typeName.Contains("?"))
            return GetNullableTypeFromString(typeName, namespaces, rootAssemblyName, additionalSearchAssemblies);

        Type resultType = GetPrimitiveType(typeName);
        if (resultType != null)
            return resultType;
        
        // Tries the name joined with the root assembly first, then GetTypeFromDottedTypeName,
        // which also tries nested-type splits.
        resultType = GetComposedTypeName(typeName, rootAssemblyName).GetTypeSafe(false)
                     ?? GetTypeFromDottedTypeName(typeName, rootAssemblyName, additionalSearchAssemblies);
        if (resultType != null)
            return resultType;

        // Catches reflection-style generic names such as
        // "System.Collections.Generic.List`1[System.Int32]".
        if (IsFullyQualified(typeName))
            return GetFullyQualifiedType(typeName, namespaces, rootAssemblyName, additionalSearchAssemblies);

        // Without namespaces, a short name that none of the earlier steps found yields null.
        if (namespaces.Any())
        {
            var result = SearchTypeInAssemblies(additionalSearchAssemblies, typeName, namespaces);
            if (result != null)
                return result;

            // Falls back to every assembly loaded in the current AppDomain; the first match in
            // enumeration order wins.
            result = SearchTypeInAssemblies(AppDomain.CurrentDomain.GetAssemblies(), typeName, namespaces);
            if (result != null)
                return result;
        }

        return null;
    }

    private static Type SearchTypeInAssemblies(IEnumerable<Assembly> assemblies, string typeName, IEnumerable<string> namespaces)
    {
        foreach (var assembly in assemblies)
        {
            var result = ResolveTypeFromUsings(typeName, namespaces, assembly);
            if (result != null)
                return result;
        }
        return null;
    }

    public static Type ResolveNonNestedType(string typeName, IEnumerable<string> namespaces)
    {
        var nonNestedType = ResolveType(typeName, namespaces);
        // Nested types are rejected, and a null lookup stays null.
        return nonNestedType?.IsNested == false ? nonNestedType : null;
    }

    public static Type ResolveOutNonNestedType(string typeName, IEnumerable<string> namespaces)
    {
        var outNonNestedType = ResolveType(typeName, namespaces);

        // Unwraps one level of Task<T>: "Task<int>" yields int, while a non-generic Task is kept
        // as is.
        if (outNonNestedType != null && outNonNestedType.IsGenericType && outNonNestedType.GetGenericTypeDefinition() == typeof(System.Threading.Tasks.Task<>))
            outNonNestedType = outNonNestedType.GetGenericArguments()[0];
        return outNonNestedType?.IsNested == false ? outNonNestedType : null;
    }

    /// <summary>
    /// Element types are resolved with an empty namespace list, so only names that resolve without
    /// usings work as array elements.
    /// </summary>
    private static Type GetArrayTypeFromString(string typeString, string rootAssemblyName, Assembly[] additionalSearchAssemblies)
    {
        // Strip a trailing nullable marker: int[]? -> int[]
        typeString = typeString.TrimEnd('?');

        // Handle nullable array elements of jagged arrays: the ? must come directly after ']'
        // and be immediately followed by '[', as in string[]?[]
        // We must NOT match Nullable<T>? (nullable-value element) where ? follows '>'
        var lastNrtBoundary = FindLastNrtBracketBoundary(typeString);
        // Example "string[]?[]": the boundary is the '?' at index 8, the element "string[]"
        // resolves to string[], the remaining "[]" has rank 1, and the result is string[][].
        if (lastNrtBoundary >= 0)
        {
            var elementType = typeString.Substring(0, lastNrtBoundary);
            var sizeArray = typeString.Substring(lastNrtBoundary + 1).TrimEnd('?');
            var elType = ResolveType(elementType, new List<string>(), rootAssemblyName, additionalSearchAssemblies);
            if (elType == null)
                return null;

            // Rank is the comma count plus one: "[,,]" gives 3.
            var size = sizeArray.Count(c => c == ',') + 1;
            if (size != 1)
                return elType.MakeArrayType(size);
            return elType.MakeArrayType();
        }

        // Example "int[,][]": the first rank spec is "[,]" and the rest "[]" is kept on the
        // element, so "int[]" resolves to int[] and MakeArrayType(2) gives the C# type int[,][],
        // whose first spec is the outermost array.
        var startIndex = typeString.IndexOf('[');
        var endIndex = typeString.IndexOf(']', startIndex);
        var arrayRankSpec = typeString.Substring(startIndex, endIndex - startIndex + 1);
        var arraySpec = typeString.Substring(endIndex + 1);
        Type elementTypeResolved = ResolveType((typeString.Substring(0, startIndex)) + arraySpec, new List<string>(), rootAssemblyName, additionalSearchAssemblies);

        if (elementTypeResolved == null)
            return null;

        int totalSize = arrayRankSpec.Count(c => c == ',') + 1;
        if (totalSize != 1)
            return elementTypeResolved.MakeArrayType(totalSize);

        return elementTypeResolved.MakeArrayType();
    }

    /// <summary>
    /// Finds the last occurrence of an NRT ] ? [ boundary in a type name string.
    /// The characters around the boundary must specifically be '?' following ']' and '?' followed by '['.
    /// Returns the index of the '?' character, or -1 if not found.
    /// This avoids matching Nullable&lt;T&gt;? (where ? follows '&gt;') as an NRT marker.
    /// </summary>
    private static int FindLastNrtBracketBoundary(string typeString)
    {
        // Starts at Length-2 and stops at 2, so i-1 and i+1 always stay inside the string.
        for (int i = typeString.Length - 2; i >= 2; i--)
        {
            if (typeString[i] == '?' && typeString[i - 1] == ']' && typeString[i + 1] == '[')
                return i;
        }
        return -1;
    }

    private static bool HasRectangularArraySuffix(string typeName)
    {
        // "int[,]" is true; "int[]" has an empty rank spec and "List`1[System.Int32]" has letters,
        // so both are false.
        if (!typeName.EndsWith("]"))
            return false;

        var openBracket = typeName.LastIndexOf('[');
        if (openBracket < 0)
            return false;

        var rankSpec = typeName.Substring(openBracket + 1, typeName.Length - openBracket - 2);
        return rankSpec.Length > 0 && rankSpec.All(c => c == ',');
    }

    private static Type GetNullableTypeFromString(string typeString, IEnumerable<string> namespaces, string rootAssemblyName, Assembly[] additionalSearchAssemblies)
    {
        // Every '?' is removed before resolving; "int?" becomes Nullable<int>, while "string?"
        // stays string, since nullable reference types have no distinct runtime type.
        var typeResult = ResolveType(typeString.Replace("?", ""), namespaces, rootAssemblyName, additionalSearchAssemblies);

        return typeResult != null && typeResult.IsValueType
            ? typeof(Nullable<>).MakeGenericType(typeResult)
            : typeResult;
    }

    private static Type GetGenericType(string typeName, IEnumerable<string> namespaces, string rootAssemblyName, Assembly[] additionalSearchAssemblies)
    {
        // Example "Dictionary<string, List<int>>": the name is "Dictionary" and the argument text
        // is "string, List<int>", taken between the first '<' and the last '>'.
        var genericTypeName = typeName.Substring(0, typeName.IndexOf('<'));
        var typeArguments = SplitArguments(typeName.Substring(typeName.IndexOf('<') + 1, typeName.LastIndexOf('>') - typeName.IndexOf('<') - 1), namespaces, ['<', '>'], rootAssemblyName, additionalSearchAssemblies);

        if (typeArguments == null)
            return null;

        // Fails when the arity-suffixed name does not resolve to an open generic definition.
        if (!TryGetGenericTypeDefinition(genericTypeName, typeArguments.Length, namespaces, out Type resolvedGenericType, rootAssemblyName, additionalSearchAssemblies))
            return null;

        return resolvedGenericType.MakeGenericType(typeArguments);
    }

    private static Type GetFullyQualifiedType(string typeName, IEnumerable<string> namespaces, string rootAssemblyName, Assembly[] additionalSearchAssemblies)
    {
        // Example "List`1[[System.Int32, mscorlib]]": the inner text "[System.Int32, mscorlib]" is
        // resolved recursively as an empty-named bracket form. There "System.Int32" resolves, and
        // "mscorlib", if it names no type, is dropped because bracket mode tolerates unresolved
        // pieces. That leaves one argument, returned by the empty-name branch below.
        var genericTypeName = typeName.Substring(0, typeName.IndexOf('['));
        var typeArguments = SplitArguments(typeName.Substring(typeName.IndexOf('[') + 1, typeName.LastIndexOf(']') - typeName.IndexOf('[') - 1), namespaces, ['[', ']'], rootAssemblyName, additionalSearchAssemblies);

        if (typeArguments == null)
            return null;

        if (StringMethods.IsNullOrEmpty(genericTypeName))
        {
            if (typeArguments.Length == 1)
                return typeArguments[0];
            return null;
        }

        // Resolves the open definition name, such as "System.Collections.Generic.List`1".
        Type genericType = ResolveType(genericTypeName, namespaces, rootAssemblyName, additionalSearchAssemblies) ?? GetComposedTypeName(typeName, rootAssemblyName).GetTypeSafe(false);
        if (genericType == null)
        {
            // search assemblies by simple name (could be incorrect in references outside 'CurrentDomain' and if multiple assemblies would have the same simple name)
            var assembliesBySimpleName = AppDomain.CurrentDomain.GetAssemblies().GroupBy(a => assemblyInfoPrune.Replace(a.FullName, "")).ToDictionary(group => group.Key, group => group.First());
            // Uses the type's namespace as an assembly simple name, so this only finds types whose
            // assembly is named like their namespace.
            if (assembliesBySimpleName.TryGetValue(typeNamePrune.Replace(genericTypeName, ""), out Assembly mscorlib))
                genericType = mscorlib.GetType(genericTypeName, false);
        }

        // search for full name string in all appdomain assemblies
        if (genericType == null)
        {
            foreach (var assembly in AppDomain.CurrentDomain.GetAssemblies())
            {
                genericType = assembly.GetType(genericTypeName, false);
                if (genericType != null)
                    break;
            }
        }

        // The open type's parameter count must equal the number of resolved arguments.
        if (genericType == null || genericType.GetGenericArguments().Length != typeArguments.Length)
            return null;

        return genericType.MakeGenericType(typeArguments);
    }

    private static string GetComposedTypeName(string typeName, string assemblyName)
    {
        // Example: "Foo.Bar" with assembly "MyAsm" becomes "Foo.Bar,MyAsm"; a null assembly leaves
        // the name unchanged.
        if (assemblyName != null)
            return typeName + "," + assemblyName;
        return typeName;
    }

    /// <summary>
    /// Splits only at top-level commas, tracking nesting with the given open and close characters,
    /// and resolves each piece through ResolveType. Example "string, List&lt;int&gt;": the comma at
    /// depth 0 yields "string". The '&gt;' that returns depth to 0 yields " List&lt;int&gt;", which
    /// ResolveType trims. The empty remainder is allowed, giving [string, List&lt;int&gt;].
    /// </summary>
    private static Type[] SplitArguments(string argTypeName, IEnumerable<string> namespaces, char[] separators, string rootAssemblyName, Assembly[] additionalSearchAssemblies)
    {
        var types = new List<Type>();
        var currentArgTypeName = new StringBuilder();
        int stackCount = 0;

        var genericOpenChar = separators[0];
        var genericCloseChar = separators[1];

        foreach (char c in argTypeName)
        {
            currentArgTypeName.Append(c);

            if (c == genericOpenChar)
                stackCount++;
            else if (c == genericCloseChar)
            {
                stackCount--;
                if (stackCount == 0)
                {
                    var type = ResolveType(currentArgTypeName.ToString(), namespaces, rootAssemblyName, additionalSearchAssemblies);
                    if (type != null)
                        types.Add(type);
                    else
                        return null;
                    currentArgTypeName.Clear();
                }
            }
            else if (c == ',' && stackCount == 0)
            {
                // Trim(',') removes the separator just appended; surrounding spaces are trimmed
                // later by ResolveType.
                var argName = currentArgTypeName.ToString().Trim(',');
                var type = ResolveType(argName, namespaces, rootAssemblyName, additionalSearchAssemblies);
                if (type != null)
                    types.Add(type);
                else if (genericOpenChar == '<' && !StringMethods.IsNullOrWhiteSpace(argName))
                    return null;
                currentArgTypeName.Clear();
            }
        }
        // An empty or blank final piece is tolerated in both modes.
        var lastArgName = currentArgTypeName.ToString().Trim(' ');
        var lastType = ResolveType(lastArgName, namespaces, rootAssemblyName, additionalSearchAssemblies);
        if (lastType != null)
            types.Add(lastType);
        else if (genericOpenChar == '<' && !StringMethods.IsNullOrWhiteSpace(lastArgName))
            return null;
        return types.ToArray();
    }

    private static bool TryGetGenericTypeDefinition(string typeName, int argCount, IEnumerable<string> namespaces, out Type genericType, string rootAssemblyName, Assembly[] additionalSearchAssemblies)
    {
        // Appends the CLR arity suffix: "Dictionary" with 2 arguments becomes "Dictionary`2".
        typeName = $"{typeName}`{argCount}";
        genericType = ResolveType(typeName, namespaces, rootAssemblyName, additionalSearchAssemblies);
        // A closed or non-generic type with that name is rejected.
        return genericType != null && genericType.IsGenericTypeDefinition;
    }

    private static bool IsGenericType(string typeName) => typeName.Contains('<') && typeName.Contains('>');

    /// <summary>
    /// True for "List`1[System.Int32]"; false for anything containing "[]".
    /// </summary>
    private static bool IsFullyQualified(string typeName) => typeName.Contains('[') && typeName.Contains(']') && !typeName.Contains("[]");

    private static bool IsAnonymousType(string typeName) => typeName.Contains("<>f__AnonymousType");

    /// <summary>
    /// Matches C# keywords case-sensitively, so "Int32" or "Bool" return null here.
    /// </summary>
    public static Type GetPrimitiveType(string typeName)
    {
        switch (typeName)
        {
            case "bool":
                return typeof(bool);
            case "byte":
                return typeof(byte);
            case "sbyte":
                return typeof(sbyte);
            case "char":
                return typeof(char);
            case "decimal":
                return typeof(decimal);
            case "double":
                return typeof(double);
            case "float":
                return typeof(float);
            case "int":
                return typeof(int);
            case "uint":
                return typeof(uint);
            case "long":
                return typeof(long);
            case "ulong":
                return typeof(ulong);
            case "object":
                return typeof(object);
            case "short":
                return typeof(short);
            case "ushort":
                return typeof(ushort);
            case "string":
                return typeof(string);
            default:
                return null;
        }
    }

    public static Type ResolveTypeFromUsings(string typeName, IEnumerable<string> usingStatements, Assembly assembly = null)
    {
        // Without an assembly, Type.GetType searches the calling assembly and core library for the
        // bare name.
        Type type = assembly != null ? assembly.GetType(typeName) : Type.GetType(typeName);
        if (type != null)
            return type;

        foreach (var usingStatement in usingStatements)
        {
            // For each using entry, the namespace-qualified form is tried first.
            var nameWithNamespace = $"{usingStatement}.{typeName}";
            type = assembly != null ? assembly.GetType(nameWithNamespace) : Type.GetType(nameWithNamespace);
            if (type != null)
                return type;
            // Then the entry is treated as a containing type: "static Foo.Outer" with "Inner"
            // gives "Foo.Outer+Inner".
            var nestedTypeName = $"{usingStatement}+{typeName}";
            type = assembly != null ? assembly.GetType(nestedTypeName) : Type.GetType(nestedTypeName);
            if (type != null)
                return type;
        }

        return null;
    }

    private static Type GetTypeFromDottedTypeName(string dottedTypeName, string rootAssemblyName, Assembly[] additionalSearchAssemblies)
    {
        foreach (var assembly in additionalSearchAssemblies)
        { 
            try
            {
                // Appends each extra assembly's full name; errors from malformed names are
                // swallowed so the next assembly is tried.
                var fullName = dottedTypeName + ", " + assembly.FullName;
                var type = Type.GetType(fullName, false);
                if (type != null)
                    return type;
            }
            catch (Exception) { }
        }

        Type resultType = null;
        try
        {
            resultType = Type.GetType(dottedTypeName, false);
        }
        catch (Exception) { }
        
        if (resultType != null)
            return resultType;
        // Tries nesting splits from the rightmost dot leftward: "A.B.C.D" gives "A.B.C+D", then
        // "A.B+C.D", then "A+B.C.D".
        var parts = dottedTypeName.Split('.');
        for (int i = parts.Length - 2; i >= 0; i--)
        {
            string assemblyReference = string.Join(".", parts.Take(i + 1)) + "+" + string.Join(".", parts.Skip(i + 1));
            // Each split is tried bare, then joined with the root assembly, then in each extra
            // assembly.
            resultType = assemblyReference.GetTypeSafe(false) ?? GetComposedTypeName(assemblyReference, rootAssemblyName)!.GetTypeSafe(false);
            if (resultType != null)
                return resultType;
            foreach (var assembly in additionalSearchAssemblies)
            {
                var type = assembly.GetType(assemblyReference);
                if (type != null)
                    return type;
            }
        }
        return null;
    }

    /// <summary>
    /// The projection is lazy, so it is re-run each time the namespaces are enumerated.
    /// </summary>
    private static IEnumerable<string> ClearNamespaces(this IEnumerable<string> namespaces)
        => namespaces.Select(ns => ns.Replace("static ", "").Trim());
}
