/*
 * Converts a custom entity's attribute description into a Roslyn attribute list. The attribute
 * type becomes the attribute name, constructor arguments become positional arguments, and named
 * arguments follow as Name = value pairs. Each argument value is resolved and mapped to an
 * expression by its runtime type. A type it cannot express raises NotSupportedException.
 */
using System;
using System.Activities.DesignViewModels;
using System.Linq;
using Microsoft.CodeAnalysis.CSharp;
using Microsoft.CodeAnalysis.CSharp.Syntax;

namespace UiPath.StudioCommon.CustomEntities;

/// <summary>
/// Turns the attributes of a custom entity, of its properties and of its enum into attribute syntax.
/// </summary>
internal class AttributesGenerator
{
    public AttributeListSyntax CreateAttributeListSyntax(EntityAttribute attribute)
    {
        var name = (NameSyntax)CustomTypeHelper.GenerateTypeReferenceSyntax(attribute.Type);

        // Positional arguments are placed before named ones, as C# requires, and null argument
        // arrays count as empty.
        var arguments = (attribute.ConstructorArguments ?? Array.Empty<EntityAttributeValue>())
            .Select(a => SyntaxFactory.AttributeArgument(CreateValueSyntax(a)))
            .Concat((attribute.NamedArguments ?? Array.Empty<EntityAttributeNamedArgument>())
                .Select(a => SyntaxFactory.AttributeArgument(CreateValueSyntax(a.Value))
                    .WithNameEquals(SyntaxFactory.NameEquals(a.Name))));

        return SyntaxFactory.AttributeList(SyntaxFactory.SingletonSeparatedList(
            SyntaxFactory.Attribute(name, SyntaxFactory.AttributeArgumentList(SyntaxFactory.SeparatedList(arguments)))));
    }

    private static ExpressionSyntax CreateValueSyntax(EntityAttributeValue attributeValue)
    {
        // The success flag is not checked; whatever the out parameter holds is emitted, and a null
        // value becomes a null literal.
        attributeValue.TryResolveValue(out var value);

        switch (value)
        {
            case null:
                return SyntaxFactory.LiteralExpression(SyntaxKind.NullLiteralExpression);
            case Type type:
                return SyntaxFactory.TypeOfExpression(SyntaxTreeHelpers.GetTypeSyntax(type));
            case string s:
                return SyntaxFactory.LiteralExpression(SyntaxKind.StringLiteralExpression, SyntaxFactory.Literal(s));
            case bool b:
                return SyntaxFactory.LiteralExpression(b ? SyntaxKind.TrueLiteralExpression : SyntaxKind.FalseLiteralExpression);
            // Enums are emitted as a cast of their numeric value, e.g. (MyEnum)(2), so no member
            // name is needed and combined flag values keep their exact number.
            case Enum e:
                return SyntaxFactory.CastExpression(
                    SyntaxTreeHelpers.GetTypeSyntax(e.GetType()),
                    SyntaxFactory.ParenthesizedExpression(SyntaxFactory.ParseExpression(Convert.ToInt64(e).ToString())));
            case char c:
                return SyntaxFactory.LiteralExpression(SyntaxKind.CharacterLiteralExpression, SyntaxFactory.Literal(c));
            // string, bool, char and enums are IConvertible too, so their cases must come first;
            // the remaining primitives, such as int or double, are written as C# literals by
            // FormatPrimitive.
            case IConvertible:
                return SyntaxFactory.ParseExpression(SymbolDisplay.FormatPrimitive(value, true, false));
            default:
                throw new NotSupportedException($"Attribute value not supported of type: {value.GetType()}");
        }
    }
}
