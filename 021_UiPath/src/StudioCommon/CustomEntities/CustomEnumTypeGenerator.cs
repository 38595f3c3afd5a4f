/*
 * Turns an enum entity into a public Roslyn enum declaration. It takes the entity's attributes and
 * values, escapes member names that are reserved keywords, and writes explicit integer values
 * where they are given. When the entity carries no attributes other than CompilerGenerated, the
 * enum is marked with a single fully qualified CompilerGenerated attribute.
 */
#nullable disable

using System;
using System.Activities.DesignViewModels;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.Linq;
using System.Runtime.CompilerServices;
using Microsoft.CodeAnalysis;
using Microsoft.CodeAnalysis.CSharp;
using Microsoft.CodeAnalysis.CSharp.Syntax;

namespace UiPath.StudioCommon.CustomEntities;

internal class CustomEnumTypeGenerator
{
    /// <summary>
    /// The attributes generator is created per instance and turns entity attributes into attribute
    /// list syntax.
    /// </summary>
    internal CustomEnumTypeGenerator([NotNull] EntityType type, EntitiesBundle bundle)
    {
        Bundle = bundle;
        EntityType = type;

        AttributesGenerator = new();
    }

    [NotNull] protected EntitiesBundle Bundle { get; }
    [NotNull] protected EntityType EntityType { get; }
    protected readonly AttributesGenerator AttributesGenerator;

    /// <summary>
    /// Throws InvalidOperationException for a non-enum entity before building anything.
    /// </summary>
    public EnumDeclarationSyntax GenerateEnumDeclaration()
    {
        if (!EntityType.IsEnum)
        {
            throw new InvalidOperationException("EntityType is not an enum: " + EntityType.Name);
        }

        EnumDeclarationSyntax enumDecl = SyntaxFactory.EnumDeclaration(EntityType.Name);

        enumDecl = AddAttributes(enumDecl, EntityType.Attributes);

        // Add CompilerGenerated if there are no other attributes.
        if (EntityType.Attributes.All(
            static a =>
                a.Type.ClrType == typeof(CompilerGeneratedAttribute)))
        {
            // All is true for an empty attribute collection, so enums with no attributes get the
            // marker too. This replaces any lists AddAttributes produced, leaving exactly one
            // CompilerGenerated attribute.
            enumDecl = enumDecl.WithAttributeLists(
                SyntaxFactory.SingletonList(
                    SyntaxFactory.AttributeList(
                        SyntaxFactory.SingletonSeparatedList(
                            SyntaxFactory.Attribute(GlobalCompilerGeneratedSyntax)))));
        }

        // A null Value leaves the member without an initializer, so the compiler assigns it the
        // usual implicit value.
        EnumMemberDeclarationSyntax CreateEnumMember(EnumValue v)
        {
            EnumMemberDeclarationSyntax enumMemberDecl = SyntaxFactory.EnumMemberDeclaration(GetNameIdentifier(v.Name));
            return v.Value == null ? enumMemberDecl :
                    enumMemberDecl.WithEqualsValue(
                        SyntaxFactory.EqualsValueClause(
                            SyntaxFactory.LiteralExpression(
                                SyntaxKind.NumericLiteralExpression,
                                GetLiteral(v))));
        }

        var members = EntityType.Values.Select(CreateEnumMember);

        // Members keep the order of EntityType.Values.
        enumDecl = enumDecl.WithModifiers(SyntaxFactory.TokenList(SyntaxFactory.Token(SyntaxKind.PublicKeyword)))
                           .WithMembers(SyntaxFactory.SeparatedList<EnumMemberDeclarationSyntax>(members));

        return enumDecl;
    }

    private static readonly QualifiedNameSyntax GlobalCompilerGeneratedSyntax =
        SyntaxFactory.QualifiedName(
            SyntaxFactory.QualifiedName(
                SyntaxFactory.QualifiedName(
                    SyntaxFactory.AliasQualifiedName(
                        SyntaxFactory.IdentifierName(
                            SyntaxFactory.Token(SyntaxKind.GlobalKeyword)), SyntaxFactory.IdentifierName("System")), 
                    SyntaxFactory.IdentifierName("Runtime")),
                SyntaxFactory.IdentifierName("CompilerServices")),
            SyntaxFactory.IdentifierName("CompilerGenerated"));

    private static SyntaxToken GetNameIdentifier(string name)
    {
        return SyntaxFactory.Identifier(SyntaxFacts.IsReservedKeyword(
                                            SyntaxFacts.GetKeywordKind(name)) 
                                            ? "@" + name : name);
    }

    /// <summary>
    /// Only int values are supported; any other type throws NotSupportedException. Callers pass
    /// only non-null values, so GetType is safe to call here.
    /// </summary>
    private static SyntaxToken GetLiteral(EnumValue value)
    {
        if (value.Value is int intValue)
        {
            return SyntaxFactory.Literal(intValue);
        }

        throw new NotSupportedException($"EnumValue value not supported of type: {value.Value.GetType()}");
    }

    /// <summary>
    /// Null or empty attribute collections leave the declaration unchanged; otherwise each
    /// attribute becomes its own attribute list.
    /// </summary>
    private EnumDeclarationSyntax AddAttributes(EnumDeclarationSyntax enumDecl, IReadOnlyCollection<EntityAttribute> entityAttributes)
    {
        if (entityAttributes == null || entityAttributes.Count == 0)
        {
            return enumDecl;
        }

        return enumDecl.WithAttributeLists(
            SyntaxFactory.List(entityAttributes.Select(AttributesGenerator.CreateAttributeListSyntax)));
    }
}
