/*
 * Answers which type or symbol sits at a given line and column of a file, using semantic models
 * prepared per file path. TypeAndAssemblyLookup turns the location into a text offset and finds
 * the token touching it. It then climbs to an enclosing array, nullable-array or qualified-name
 * node and renders that node's symbol as a string: fully qualified for types, minimally qualified
 * with signature details for other symbols. It also reports the assembly containing the symbol of
 * the touched token itself, and TypeLookup is the same call with the assembly dropped.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Threading;
using System.Threading.Tasks;

using Microsoft.CodeAnalysis;
using Microsoft.CodeAnalysis.CSharp;
using Microsoft.CodeAnalysis.Text;

using UiPath.Studio.CodedWorkflow.Shared.Interfaces;
using UiPath.Studio.CodedWorkflow.Shared.Extensions;

namespace UiPath.Studio.CodedWorkflow.Shared.Services;

public class StandaloneTypeLookupService : ITypeLookupService
{
    private readonly Dictionary<string, SemanticModel> _semanticModels = new();

    /// <summary>
    /// Initializes a new instance of the <see cref="StandaloneTypeLookupService"/> class.
    /// </summary>
    public StandaloneTypeLookupService(Dictionary<string, SemanticModel> semanticModels)
    {
        _semanticModels = semanticModels;
    }

    /// <summary>
    /// False when built from an empty dictionary, in which case every lookup returns the caller's
    /// own type name with no assembly.
    /// </summary>
    public bool IsReady => _semanticModels.Any();

    public async Task<string> TypeLookup(string filePath, ITypeInfo typeInfo)
    {
        var (type, _) = await TypeAndAssemblyLookup(filePath, typeInfo);
        return type;
    }

    public async Task<(string typeName, string assemblyName)> TypeAndAssemblyLookup(string filePath, ITypeInfo typeInfo)
    {
        // The key must match exactly the file path the tree was given when the compilation was
        // built.
        if (!IsReady || !_semanticModels.TryGetValue(filePath, out var semanticModel))
            return (typeInfo.TypeName(), null);

        var text = semanticModel.SyntaxTree.GetText();
        // Roslyn's LinePosition is zero-based, so Line and Column are used as zero-based offsets.
        var position = text.Lines.GetPosition(new(typeInfo.Location.Line, typeInfo.Location.Column));
        var (symbol, declaringSymbol) = await FindSymbolAtPositionAsync(semanticModel, position, CancellationToken.None);
        if (symbol != null)
        {
            if (symbol is INamedTypeSymbol named && named.IsGenericType)
                if (named.TypeArguments.Any(arg => arg.Kind == SymbolKind.ErrorType)) return (null, null);

            // For example, a token in "A.B.Foo[]" renders as "A.B.Foo[]", while a method yields a
            // signature like "int C.M(int x)", shortened for this position.
            var result = symbol.Kind is SymbolKind.ArrayType or SymbolKind.NamedType
                    ? symbol.ToDisplayString(DefaultFormat)
                    : symbol.ToMinimalDisplayString(semanticModel, position, MinimalFormat);

            // Adds the marker when the symbol was annotated for a NullableType parent but the
            // display string does not end with it.
            if (symbol is ITypeSymbol { NullableAnnotation: NullableAnnotation.Annotated } && !result.EndsWith("?"))
            {
                result += "?";
            }
            // declaringSymbol comes from the touched token's own parent, so for "A.B.Foo[]" its
            // assembly is that of Foo, not of the array.
            return (result == "System.Void" ? "void" : result, declaringSymbol?.ContainingAssembly?.Name); ;
        }
        return (null, null);
    }

    /// <summary>
    /// The second WithMiscellaneousOptions replaces the first, and neither includes
    /// UseSpecialTypes. Built-in types therefore render as names like "System.Int32", which is why
    /// "System.Void" is mapped back to "void". A leading global:: is omitted.
    /// </summary>
    private static readonly SymbolDisplayFormat DefaultFormat = SymbolDisplayFormat.FullyQualifiedFormat
        .WithGlobalNamespaceStyle(SymbolDisplayGlobalNamespaceStyle.Omitted)
        .WithMiscellaneousOptions(SymbolDisplayMiscellaneousOptions.None)
        .WithMiscellaneousOptions(SymbolDisplayMiscellaneousOptions.IncludeNullableReferenceTypeModifier |
                                  SymbolDisplayMiscellaneousOptions.EscapeKeywordIdentifiers);

    private static readonly SymbolDisplayFormat MinimalFormat = SymbolDisplayFormat.MinimallyQualifiedFormat
        .WithMemberOptions(SymbolDisplayMemberOptions.IncludeContainingType |
                                  SymbolDisplayMemberOptions.IncludeParameters |
                                  SymbolDisplayMemberOptions.IncludeConstantValue |
                                  SymbolDisplayMemberOptions.IncludeRef |
                                  SymbolDisplayMemberOptions.IncludeType);

    private async Task<(ISymbol symbol, ISymbol declaringSymbol)> FindSymbolAtPositionAsync(SemanticModel semanticModel, int position, CancellationToken cancellationToken)
    {
        var syntaxToken = await GetTouchingTokenAsync(semanticModel.SyntaxTree, position, cancellationToken);
        if (syntaxToken != default && syntaxToken.Span.IntersectsWith(position))
        {
            var syntaxNode = syntaxToken.Parent;

            var declaringSymbol = semanticModel.GetDeclaredSymbol(syntaxNode) ??
                                  semanticModel.GetSymbolInfo(syntaxNode).Symbol;

            // Walk up through array types, nullable array elements and qualified names.
            while (syntaxNode.Parent?.IsKind(SyntaxKind.ArrayType) == true ||
                   (syntaxNode.Parent?.IsKind(SyntaxKind.NullableType) == true && syntaxNode.Parent.Parent?.IsKind(SyntaxKind.ArrayType) == true) ||
                   syntaxNode.Parent?.IsKind(SyntaxKind.QualifiedName) == true)
            {
                // In "int?[]", starting from the "int" node, this climbs to the NullableType (its
                // parent is an ArrayType) and then to the ArrayType.
                syntaxNode = syntaxNode.Parent;
            }

            var symbol = semanticModel.GetDeclaredSymbol(syntaxNode) ??
                         semanticModel.GetSymbolInfo(syntaxNode).Symbol;

            // After climbing, a remaining NullableType parent means a plain "T?" outside an array,
            // so the type symbol is marked Annotated.
            return syntaxNode?.Parent?.IsKind(SyntaxKind.NullableType) == true && symbol is ITypeSymbol typeSymbol
                ? (typeSymbol.WithNullableAnnotation(NullableAnnotation.Annotated), declaringSymbol)
                : (symbol, declaringSymbol);
        }
        return (null, null);
    }

    private async Task<SyntaxToken> GetTouchingTokenAsync(SyntaxTree syntaxTree, int position, CancellationToken cancellationToken)
    {
        // A position equal to Length is still searched, so a caret at the very end of the file can
        // touch the last token.
        if (position > syntaxTree.Length)
        {
            return default; // we are out of range, no node found
        }

        var root = await syntaxTree.GetRootAsync(cancellationToken).ConfigureAwait(false);
        var token = root.FindToken(position); // find the token that intersects position

        // Check this token, and move back one token if it does not touch the position
        if (token.Span.Contains(position) || token.Span.End == position)
        {
            return token;
        }

        // Reached when the position lies outside the found token's span. Only a previous token
        // that ends exactly at the position counts as touching.
        token = token.GetPreviousToken();
        if (token.Span.End == position)
        {
            return token;
        }
        return default;
    }
}
