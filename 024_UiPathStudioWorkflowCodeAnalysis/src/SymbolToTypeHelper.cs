/*
 * Converts Roslyn symbols into runtime System.Type objects by building CLR type-name strings and
 * resolving them with Type.GetType or a specific loaded assembly. The overloads dispatch by symbol
 * kind: named types go through the generic-name builder when generic, and arrays resolve their
 * element type first. Generic type arguments are resolved recursively through the same GetType
 * overloads. When Type.GetType throws FileLoadException, the code looks for a loaded collectible
 * assembly with the same simple name and caches a weak reference to it in a shared static
 * dictionary, so later lookups skip the failing path.
 */
using Microsoft.CodeAnalysis;
using System;
using System.Collections.Concurrent;
using System.Linq;
using System.Reflection;
using System.Text;

namespace UiPath.Studio.Workflow.CodeAnalysis
{
    public static class SymbolToTypeHelper
    {
        /// <summary>
        /// Maps an assembly's simple name to a collectible assembly found earlier; the weak
        /// reference means this cache does not keep the assembly loaded.
        /// </summary>
        private static readonly ConcurrentDictionary<string, WeakReference<Assembly>> KnownCollectableAssemblyNames = new();

        /// <summary>
        /// Produces names like "Ns.Outer.Inner" with no global prefix, and type parameters in angle
        /// brackets; this is used for non-generic names only.
        /// </summary>
        private static SymbolDisplayFormat _generalFormater = new(
            SymbolDisplayGlobalNamespaceStyle.Omitted,
            SymbolDisplayTypeQualificationStyle.NameAndContainingTypesAndNamespaces,
            SymbolDisplayGenericsOptions.IncludeTypeParameters,
            miscellaneousOptions: SymbolDisplayMiscellaneousOptions.ExpandNullable);

        /// <summary>
        /// Drops generic parameters, so a generic type displays as just "Ns.Pair" and
        /// GetFullNameFromGenericType can add the CLR "`arity[...]" suffix itself.
        /// </summary>
        private static SymbolDisplayFormat _genericTypeFormater = new SymbolDisplayFormat(
            SymbolDisplayGlobalNamespaceStyle.Omitted,
            SymbolDisplayTypeQualificationStyle.NameAndContainingTypesAndNamespaces,
            SymbolDisplayGenericsOptions.None,
            SymbolDisplayMemberOptions.None,
            SymbolDisplayDelegateStyle.NameOnly,
            SymbolDisplayExtensionMethodStyle.Default,
            SymbolDisplayParameterOptions.None,
            SymbolDisplayPropertyStyle.NameOnly,
            SymbolDisplayLocalOptions.None,
            SymbolDisplayKindOptions.None,
            SymbolDisplayMiscellaneousOptions.ExpandNullable);

        public static Type GetType(ISymbol symbol)
        {
            if (symbol is ITypeSymbol typeReference)
                return GetType(typeReference);

            // For symbols that are not types, the display string carries no assembly name, so
            // Type.GetType searches only the calling assembly and the core library and returns
            // null when the type is not found there.
            return Type.GetType(symbol.ToDisplayString(_generalFormater));
        }

        public static Type GetType(ITypeSymbol symbol)
        {
            if (symbol is INamedTypeSymbol namedType)
                return GetType(namedType);

            if (symbol is IArrayTypeSymbol arraySymbol)
                return GetType(arraySymbol);

            // Reached for type symbols that are neither named nor arrays; the name gets ",
            // assembly" appended so Type.GetType can locate it.
            return Type.GetType(GetFullyQualifiedName(symbol));
        }

        public static Type GetType(INamedTypeSymbol namedType)
        {
            var typeName = namedType.IsGenericType
                ? GetFullNameFromGenericType(namedType)
                : GetFullyQualifiedName(namedType);

            // Uses a cached collectible assembly when one was recorded for this assembly name and
            // has not yet been collected; a dead weak reference falls through to Type.GetType.
            if (namedType.ContainingAssembly != null &&
                KnownCollectableAssemblyNames.TryGetValue(namedType.ContainingAssembly.Name, out var collectibleAssemblyRef)
                && collectibleAssemblyRef.TryGetTarget(out var collectibleAssembly))
            {
                return collectibleAssembly.GetType(RemoveAssemblyName(typeName, namedType.ContainingAssembly));
            }

            // Only FileLoadException triggers the collectible-assembly fallback; any other
            // exception, or a null result for an unknown type, goes straight to the caller.
            try
            {
                return Type.GetType(typeName);
            }
            catch (System.IO.FileLoadException)
            {
                if (namedType.ContainingAssembly == null)
                    throw;

                // Takes the first loaded collectible assembly whose simple name matches; if there
                // is none, or the symbol has no containing assembly, the original exception is
                // rethrown.
                var possibleCollectibleAssembly =
                    AppDomain.CurrentDomain.GetAssemblies().FirstOrDefault(a =>
                        a.GetName().Name == namedType.ContainingAssembly.Name && a.IsCollectible);

                if (possibleCollectibleAssembly == null)
                    throw;

                // Records the match so the cache check above resolves later types from this
                // assembly without raising the exception again.
                KnownCollectableAssemblyNames[namedType.ContainingAssembly.Name] = new WeakReference<Assembly>(possibleCollectibleAssembly);
                return possibleCollectibleAssembly.GetType(RemoveAssemblyName(typeName, namedType.ContainingAssembly));
            }
        }

        public static Type GetType(IArrayTypeSymbol arraySymbol)
        {
            string fullName;

            var elementType = arraySymbol.ElementType;
            // Named element types reuse the named-type path, so generic and collectible handling
            // also apply to arrays; an unresolved element gives null instead of an array type.
            if (elementType is INamedTypeSymbol namedType)
                return GetType(namedType)?.MakeArrayType();
            else
                fullName = GetFullyQualifiedName(elementType);

            return Type.GetType(fullName + "[]");
        }

        private static string RemoveAssemblyName(string typeName, IAssemblySymbol assembly)
        {
            // Cuts the assembly display text off the end of the name and trims the leftover ", "
            // or ",". For example, "Ns.T, Asm" becomes "Ns.T". This relies on the name ending with
            // exactly that display text, which both name builders append.
            return typeName.Substring(0, typeName.Length - assembly.ToDisplayString().Length).TrimEnd(' ', ',');
        }

        private static string GetFullyQualifiedName(ITypeSymbol symbol)
        {
            var name = symbol.ToDisplayString(_generalFormater);
            var containingAssembly = symbol.ContainingAssembly;
            if (symbol is IArrayTypeSymbol arraySymbol)
            {
                // An array's own containing assembly is not used here; the assembly of its element
                // type is taken instead.
                containingAssembly = arraySymbol.ElementType?.ContainingAssembly;
            }
            if (containingAssembly != null)
            {
                name += ", " + containingAssembly.ToDisplayString();
            }
            return name;
        }

        private static string GetFullNameFromGenericType(INamedTypeSymbol namedType)
        {
            var genericTypeName = namedType.ToDisplayString(_genericTypeFormater);
            var assemblyName = namedType.ContainingAssembly.ToDisplayString();

            var builder = new StringBuilder();
            // Builds the CLR generic form, for example "Ns.Pair`2[[A],[B]],Asm": "Ns.Pair`2[",
            // then "[A]," and "[B],", the last comma removed, then "],Asm".
            builder.Append($"{genericTypeName}`{namedType.Arity}[");

            foreach (var typeArg in namedType.TypeArguments)
            {
                builder.Append("[");
                // Each type argument is resolved recursively. If it resolves, its
                // assembly-qualified name is used; otherwise the symbol's own "Name, Assembly"
                // text is used.
                builder.Append(GetType(typeArg)?.AssemblyQualifiedName ?? GetFullyQualifiedName(typeArg));
                builder.Append("],");
            }

            // remove last comma
            builder.Length -= 1;

            builder.Append("],");
            builder.Append(assemblyName);
            return builder.ToString();
        }
    }
}
