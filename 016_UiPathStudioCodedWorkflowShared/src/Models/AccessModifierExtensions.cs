/*
 * Reduces a Roslyn modifier token list to an AccessModifier, testing public first, then protected.
 */
using Microsoft.CodeAnalysis;
using Microsoft.CodeAnalysis.CSharp;
using System.Linq;

namespace UiPath.Studio.CodedWorkflow.Shared.Models;
public static class AccessModifierExtensions
{
    public static AccessModifier ToAccessModifier(this SyntaxTokenList modifiers)
    {
        if (modifiers.Any(modifier => modifier.IsKind(SyntaxKind.PublicKeyword)))
        {
            return AccessModifier.Public;
        }
        if (modifiers.Any(modifier => modifier.IsKind(SyntaxKind.ProtectedKeyword)))
        {
            return AccessModifier.Protected;
        }
        // Internal, private, any other combination or an empty list all fall back to Private.
        return AccessModifier.Private;
    }
}
