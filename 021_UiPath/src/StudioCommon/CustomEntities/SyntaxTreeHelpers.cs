/*
 * Builds Roslyn syntax for type names and assembly attributes from reflection types. To get a
 * type's syntax, GetFriendlyFullName writes a global::-qualified C# name, which is then parsed as
 * a declaration. Built-in types take their keywords from Predefined, and parsed results are kept
 * in a shared thread-safe cache. Namespace strings become global::-rooted qualified names, which
 * CustomTypeHelper and MakeGenericQualifiedNameSyntax use for generic types. The attribute helpers
 * turn key/value pairs into [assembly: ...AssemblyMetadataAttribute(...)] lists with literal
 * arguments, the form that DataTableCodeGenerationMetadata reads back.
 */
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Reflection;
using Microsoft.CodeAnalysis;
using Microsoft.CodeAnalysis.CSharp;
using Microsoft.CodeAnalysis.CSharp.Syntax;

namespace UiPath.StudioCommon.CustomEntities;

internal static class SyntaxTreeHelpers
{
    /// <summary>
    /// Holds the parsed TypeSyntax for each Type, shared by GetTypeSyntax and GenerateTypeSyntax.
    /// Under contention GetOrAdd may run the factory more than once, but only one result is stored.
    /// </summary>
    private static readonly ConcurrentDictionary<Type, TypeSyntax> Cache = new();

    /// <summary>
    /// Maps built-in types to their C# keywords, so generated code reads int rather than
    /// global::System.Int32. Only GetTypeSyntax consults this table.
    /// </summary>
    internal static readonly IReadOnlyDictionary<Type, TypeSyntax> Predefined =
        new ReadOnlyDictionary<Type, TypeSyntax>(
            new Dictionary<Type, TypeSyntax>
            {
                [typeof(byte)] = SyntaxFactory.PredefinedType(SyntaxFactory.Token(SyntaxKind.ByteKeyword)),
                [typeof(sbyte)] = SyntaxFactory.PredefinedType(SyntaxFactory.Token(SyntaxKind.SByteKeyword)),
                [typeof(char)] = SyntaxFactory.PredefinedType(SyntaxFactory.Token(SyntaxKind.CharKeyword)),
                [typeof(int)] = SyntaxFactory.PredefinedType(SyntaxFactory.Token(SyntaxKind.IntKeyword)),
                [typeof(uint)] = SyntaxFactory.PredefinedType(SyntaxFactory.Token(SyntaxKind.UIntKeyword)),
                [typeof(short)] = SyntaxFactory.PredefinedType(SyntaxFactory.Token(SyntaxKind.ShortKeyword)),
                [typeof(ushort)] = SyntaxFactory.PredefinedType(SyntaxFactory.Token(SyntaxKind.UShortKeyword)),
                [typeof(long)] = SyntaxFactory.PredefinedType(SyntaxFactory.Token(SyntaxKind.LongKeyword)),
                [typeof(ulong)] = SyntaxFactory.PredefinedType(SyntaxFactory.Token(SyntaxKind.ULongKeyword)),
                [typeof(float)] = SyntaxFactory.PredefinedType(SyntaxFactory.Token(SyntaxKind.FloatKeyword)),
                [typeof(double)] = SyntaxFactory.PredefinedType(SyntaxFactory.Token(SyntaxKind.DoubleKeyword)),
                [typeof(decimal)] = SyntaxFactory.PredefinedType(SyntaxFactory.Token(SyntaxKind.DecimalKeyword)),
                [typeof(bool)] = SyntaxFactory.PredefinedType(SyntaxFactory.Token(SyntaxKind.BoolKeyword)),
                [typeof(string)] = SyntaxFactory.PredefinedType(SyntaxFactory.Token(SyntaxKind.StringKeyword)),
                [typeof(object)] = SyntaxFactory.PredefinedType(SyntaxFactory.Token(SyntaxKind.ObjectKeyword))
            });
    
    /// <summary>
    /// Returns a C# source spelling of the type, or null when FullName is null, as it is for
    /// generic type parameters.
    /// </summary>
    internal static string GetFriendlyFullName(this Type type)
    {
        var name = type?.FullName;
        if (name == null)
        {
            return null;
        }
        name = $"global::{name}";
        // Arrays recurse on the element type, so int[] becomes global::System.Int32[]. The
        // prefixed name built above is not used on this path.
        if (type.IsArray)
        {
            return GetFriendlyFullName(type.GetElementType()) + "[]";
        }

        if (!type.IsGenericType)
        {
            // FullName writes nested types with +, which C# spells as a dot: NS.A+B becomes
            // global::NS.A.B.
            return name.Replace('+', '.');
        }

        // Generic arguments are dequeued in order across nesting levels. For NS.Outer`1+Inner`1
        // closed over int and string, Outer takes int and Inner takes string, giving
        // global::NS.Outer<global::System.Int32>.Inner<global::System.String>.
        var arguments = new Queue<Type>(type.GetGenericArguments());
        return "global::" + string.Join(".", type.GetGenericTypeDefinition().FullName.Split('+').Select(part =>
        {
            var tick = part.IndexOf('`');
            return tick < 0
                ? part
                : $"{part.Substring(0, tick)}<{string.Join(", ", Enumerable.Range(0, int.Parse(part.Substring(tick + 1))).Select(_ => GetFriendlyFullName(arguments.Dequeue())))}>";
        }));
    }

    public static TypeSyntax GetTypeSyntax(Type type)
    {
        // Keywords come straight from Predefined and are never cached. Every other type is parsed
        // once and then served from Cache.
        return Predefined.TryGetValue(type, out var typeSyntax)
            ? typeSyntax
            : Cache.GetOrAdd(type, GetTypeSyntaxFactory);

        TypeSyntax GetTypeSyntaxFactory(Type i)
        {
            // Parsing "global::X a;" yields a top-level local declaration whose declared type is
            // the wanted TypeSyntax, so Roslyn builds the generic, array and qualified shapes.
            var compilationUnit = (CompilationUnitSyntax)CSharpSyntaxTree
                .ParseText(i.GetFriendlyFullName() + " a;").GetRoot();

            if (compilationUnit?.ChildNodes().FirstOrDefault() is GlobalStatementSyntax
                {
                    Statement: LocalDeclarationStatementSyntax { Declaration: { } } st
                })
            {
                return st.Declaration.Type;
            }

            // Thrown when the text does not parse into a local declaration.
            throw new InvalidOperationException();
        }
    }

    /// <summary>
    /// Splits on dots and roots the first part with the global alias. System.Data becomes
    /// global::System.Data, built as a QualifiedName over an AliasQualifiedName.
    /// </summary>
    public static NameSyntax CreateQualifiedNameSyntax(string namespaceString)
    {
        if (namespaceString == null)
        {
            throw new ArgumentNullException(nameof(namespaceString));
        }

        var aliasQualifiedName =
            SyntaxFactory.IdentifierName(SyntaxFactory.Token(SyntaxKind.GlobalKeyword));
        var strings = namespaceString.Split('.');
        NameSyntax toReturn = SyntaxFactory.AliasQualifiedName(aliasQualifiedName, SyntaxFactory.IdentifierName(strings[0]));
        for (var i = 1; i < strings.Length; i++)
        {
            toReturn = SyntaxFactory.QualifiedName(toReturn, SyntaxFactory.IdentifierName(strings[i]));
        }

        return toReturn;
    }

    public static QualifiedNameSyntax MakeGenericQualifiedNameSyntax(
        Type collectionType, TypeSyntax genericArgument)
    {
        // Uses the type's simple name with the arity suffix removed (List`1 becomes List) and
        // exactly one type argument.
        return SyntaxFactory.QualifiedName(CreateQualifiedNameSyntax(collectionType.Namespace),
            SyntaxFactory.GenericName(SyntaxFactory.Identifier(collectionType.Name.Split('`')[0]))
                .WithTypeArgumentList(SyntaxFactory.TypeArgumentList(
                    SyntaxFactory.SingletonSeparatedList(genericArgument))));
    }

    public static IEnumerable<AttributeListSyntax> GenerateAssemblyMetadataAttributes(
        IReadOnlyDictionary<string, string> keyValues)
    {
        // Yields one attribute list per pair, lazily. A null dictionary yields nothing instead of
        // throwing.
        if (keyValues != null)
        {
            foreach (var (key, value) in keyValues)
            {
                yield return GenerateAssemblyAttribute(typeof(AssemblyMetadataAttribute), key, value);
            }
        }
    }

    public static AttributeListSyntax GenerateAssemblyAttribute(Type attributeType, params object[] constants)
    {
        return InternalGenerateAttribute(true, attributeType, constants);
    }

    private static AttributeListSyntax InternalGenerateAttribute(bool isAssembly, Type attributeType,
        params object[] constants)
    {
        // Resolved without Predefined, so the attribute type comes back as a parsed
        // global::-qualified name, which the NameSyntax cast below relies on.
        var typeSyntax = GenerateTypeSyntax(attributeType);
        var arguments = SyntaxFactory.SeparatedList<AttributeArgumentSyntax>();
        foreach (var constant in constants)
        {
            var argument = SyntaxFactory.AttributeArgument(ConstantToLiteralSyntax(constant));
            arguments = arguments.Add(argument);
        }

        var list = SyntaxFactory.AttributeList(SyntaxFactory.SingletonSeparatedList(SyntaxFactory.Attribute(
            (NameSyntax)typeSyntax, SyntaxFactory.AttributeArgumentList(arguments))));
        // The assembly: target applies the list at assembly level, for example [assembly:
        // global::System.Reflection.AssemblyMetadataAttribute("Id", "5")].
        if (isAssembly)
        {
            list = list.WithTarget(SyntaxFactory.AttributeTargetSpecifier(
                SyntaxFactory.Token(SyntaxKind.AssemblyKeyword)));
        }

        return list;
    }

    private static LiteralExpressionSyntax ConstantToLiteralSyntax(object constant)
    {
        // Only null, string, int, long and bool are supported. Anything else, such as a double,
        // throws ArgumentException. Null is matched first, so the default case never sees it.
        switch (constant)
        {
            case null:
                return SyntaxFactory.LiteralExpression(SyntaxKind.NullLiteralExpression);
            case string str:
                return SyntaxFactory.LiteralExpression(SyntaxKind.StringLiteralExpression, SyntaxFactory.Literal(str));
            case int i:
                return SyntaxFactory.LiteralExpression(SyntaxKind.NumericLiteralExpression, SyntaxFactory.Literal(i));
            case long l:
                return SyntaxFactory.LiteralExpression(SyntaxKind.NumericLiteralExpression, SyntaxFactory.Literal(l));
            case bool b:
                return SyntaxFactory.LiteralExpression(b ? SyntaxKind.TrueLiteralExpression : SyntaxKind.FalseLiteralExpression);
            default:
                throw new ArgumentException($"Unsupported constant type: {constant.GetType()}");
        }
    }

    /// <summary>
    /// Shares Cache with GetTypeSyntax, so a type parsed by either path is reused by the other.
    /// </summary>
    private static TypeSyntax GenerateTypeSyntax(Type type)
        => Cache.GetOrAdd(type, GetTypeSyntaxFactory);
    
    /// <summary>
    /// Performs the same parse-and-extract step as the local function inside GetTypeSyntax.
    /// </summary>
    private static TypeSyntax GetTypeSyntaxFactory(Type i)
    {
        var compilationUnit = (CompilationUnitSyntax)CSharpSyntaxTree
            .ParseText(i.GetFriendlyFullName() + " a;").GetRoot();

        if (compilationUnit?.ChildNodes().FirstOrDefault() is GlobalStatementSyntax
            {
                Statement: LocalDeclarationStatementSyntax { Declaration: { } } st
            })
        {
            return st.Declaration.Type;
        }

        throw new InvalidOperationException();
    }
}
