/*
 * Builds the syntax for one entity property. CreateProperty makes a public property with its type,
 * an escaped name and any attribute lists, and GeneratePropertyDeclaration adds the accessors. The
 * base version adds plain get; set; accessors. A derived generator can override
 * GeneratePropertyDeclaration and reuse CreateProperty, GetPropertyType and GetIdentifier.
 */
using System.Activities.DesignViewModels;
using System.Collections.Generic;
using System.Linq;
using Microsoft.CodeAnalysis;
using Microsoft.CodeAnalysis.CSharp;
using Microsoft.CodeAnalysis.CSharp.Syntax;

namespace UiPath.StudioCommon.CustomEntities;

/// <summary>
/// Generates the members of one property of a custom entity: a public auto-property.
/// </summary>
internal class CustomEntityPropertyGenerator
{
    /// <summary>
    /// The unused bool only gives this protected constructor a signature distinct from the public
    /// one.
    /// </summary>
    protected CustomEntityPropertyGenerator(EntityType entityType, AttributesGenerator attributesGenerator, bool _)
    {
        EntityType = entityType;
        AttributesGenerator = attributesGenerator;
    }

    public CustomEntityPropertyGenerator(EntityType entityType, AttributesGenerator attributesGenerator)
        : this(entityType, attributesGenerator, false)
    {
    }

    protected EntityType EntityType { get; }

    protected AttributesGenerator AttributesGenerator { get; }

    /// <summary>
    /// Yields a single member; overrides may yield several, such as a backing field followed by the
    /// property.
    /// </summary>
    public virtual IEnumerable<MemberDeclarationSyntax> GeneratePropertyDeclaration(EntityProperty property)
    {
        yield return CreateProperty(property)
            .AddAccessorListAccessors(
                SyntaxFactory.AccessorDeclaration(SyntaxKind.GetAccessorDeclaration).WithSemicolonToken(SyntaxFactory.Token(SyntaxKind.SemicolonToken)),
                SyntaxFactory.AccessorDeclaration(SyntaxKind.SetAccessorDeclaration).WithSemicolonToken(SyntaxFactory.Token(SyntaxKind.SemicolonToken)));
    }

    protected PropertyDeclarationSyntax CreateProperty(EntityProperty property)
    {
        var declaration = SyntaxFactory.PropertyDeclaration(GetPropertyType(property), GetIdentifier(property.Name))
            .WithModifiers(SyntaxFactory.TokenList(SyntaxFactory.Token(SyntaxKind.PublicKeyword)));

        // Attribute lists are added only when there is at least one, so a null or empty collection
        // leaves the declaration without brackets.
        if (property.Attributes is { Count: > 0 })
        {
            declaration = declaration.WithAttributeLists(SyntaxFactory.List(property.Attributes.Select(AttributesGenerator.CreateAttributeListSyntax)));
        }

        return declaration;
    }

    protected static TypeSyntax GetPropertyType(EntityProperty property)
        => CustomTypeHelper.GenerateTypeReferenceSyntax(property.Type);

    protected static SyntaxToken GetIdentifier(string name)
        => SyntaxFactory.Identifier(SyntaxFacts.IsReservedKeyword(SyntaxFacts.GetKeywordKind(name)) ? "@" + name : name);
}
