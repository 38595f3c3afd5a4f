/*
 * Generates a notifying property as two members. The first is a private field named after the
 * property with an underscore prefix. The second is a property whose getter returns the field and
 * whose setter calls OnPropertyChanging before assigning and OnPropertyChanged after. Both calls
 * receive the property name and an (old, new) tuple.
 */
using System.Activities.DesignViewModels;
using System.Collections.Generic;
using Microsoft.CodeAnalysis.CSharp;
using Microsoft.CodeAnalysis.CSharp.Syntax;

namespace UiPath.StudioCommon.CustomEntities;

/// <summary>
/// Generates a property backed by a field whose setter raises OnPropertyChanging and OnPropertyChanged
/// (declared by <see cref="CustomEntityTypeNotifyChangesGenerator"/>) with the (old, new) values.
/// </summary>
internal class CustomEntityPropertyNotifyChangesGenerator : CustomEntityPropertyGenerator
{
    public CustomEntityPropertyNotifyChangesGenerator(EntityType entityType, AttributesGenerator attributesGenerator)
        : base(entityType, attributesGenerator, false)
    {
    }

    public override IEnumerable<MemberDeclarationSyntax> GeneratePropertyDeclaration(EntityProperty property)
    {
        var type = GetPropertyType(property);
        var name = GetIdentifier(property.Name).Text;
        // The field uses the raw property name, not the escaped identifier, so a property @class
        // is backed by _class, which needs no escaping.
        var field = "_" + property.Name;

        // The field is yielded before the property, so callers adding members in order place the
        // field first.
        yield return SyntaxFactory.FieldDeclaration(
                SyntaxFactory.VariableDeclaration(type).AddVariables(SyntaxFactory.VariableDeclarator(field)))
            .WithModifiers(SyntaxFactory.TokenList(SyntaxFactory.Token(SyntaxKind.PrivateKeyword)));

        yield return CreateProperty(property)
            .AddAccessorListAccessors(
                SyntaxFactory.AccessorDeclaration(SyntaxKind.GetAccessorDeclaration)
                    .WithExpressionBody(SyntaxFactory.ArrowExpressionClause(SyntaxFactory.IdentifierName(field)))
                    .WithSemicolonToken(SyntaxFactory.Token(SyntaxKind.SemicolonToken)),
                SyntaxFactory.AccessorDeclaration(SyntaxKind.SetAccessorDeclaration)
                    .WithBody(SyntaxFactory.Block(SyntaxFactory.ParseStatement(
                        $"{{ var tuple = ({field}, value); OnPropertyChanging(nameof({name}), tuple); {field} = value; OnPropertyChanged(nameof({name}), tuple); }}"))));
    }
}
