/*
 * Turns an EntityTypeReference into a Roslyn TypeSyntax. It recurses through the reference's type
 * arguments and relies on SyntaxTreeHelpers for namespace-qualified and CLR-derived names. A null
 * reference yields null rather than throwing.
 */
using System;
using Microsoft.CodeAnalysis.CSharp.Syntax;
using Microsoft.CodeAnalysis.CSharp;
using System.Data;
using System.Linq;
using System.Activities.DesignViewModels;

namespace UiPath.StudioCommon.CustomEntities;

internal static class CustomTypeHelper
{
    public static TypeSyntax GenerateTypeReferenceSyntax(EntityTypeReference reference)
    {
        if (reference == null)
        {
            return null;
        }
        if (reference.TypeArguments != null && reference.TypeArguments.Count > 0)
        {
            var typeArguments = SyntaxFactory.SeparatedList(reference.TypeArguments.Select(GenerateTypeReferenceSyntax));
            // A definition name wins over the CLR name. For List`1 the CLR fallback strips the
            // arity suffix to List, and a non-empty namespace is added in front as
            // global::System.Collections.Generic.
            var n = reference.DefinitionName ?? reference.ClrType?.Name?.Split('`')[0];
            return
                !string.IsNullOrEmpty(reference?.ClrType?.Namespace)
                    ? SyntaxFactory.QualifiedName(
                        SyntaxTreeHelpers.CreateQualifiedNameSyntax(reference.ClrType.Namespace),
                        SyntaxFactory.GenericName(SyntaxFactory.Identifier(n)).WithTypeArgumentList(
                            SyntaxFactory.TypeArgumentList(typeArguments)))
                    : SyntaxFactory.GenericName(SyntaxFactory.Identifier(n))
                        .WithTypeArgumentList(SyntaxFactory.TypeArgumentList(typeArguments));
        }

        // A non-generic reference without a definition name goes through GetTypeSyntax, so int
        // becomes the int keyword. A definition name is emitted as a bare identifier.
        return reference.DefinitionName == null ? SyntaxTreeHelpers.GetTypeSyntax(reference.ClrType) : SyntaxFactory.IdentifierName(reference.DefinitionName);
    }
}
