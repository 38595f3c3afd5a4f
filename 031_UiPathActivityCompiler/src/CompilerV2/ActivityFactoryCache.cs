/*
 * Holds two shared concurrent dictionaries that map string keys to reusable Roslyn syntax nodes,
 * one for object-creation expressions and one for literal expressions. ClearCache empties both
 * together, so neither keeps entries after the other is reset.
 */
using System.Collections.Concurrent;
using Microsoft.CodeAnalysis.CSharp.Syntax;

namespace UiPath.ActivityCompiler.CompilerV2
{
    internal static class ActivityFactoryCache
    {
        public static ConcurrentDictionary<string, ObjectCreationExpressionSyntax> AssemblyNamesForImplementationCache { get; } = new ConcurrentDictionary<string, ObjectCreationExpressionSyntax>();

        public static ConcurrentDictionary<string, LiteralExpressionSyntax> NamespacesForImplementationCache { get; } = new ConcurrentDictionary<string, LiteralExpressionSyntax>();

        public static void ClearCache()
        {
            AssemblyNamesForImplementationCache.Clear();
            NamespacesForImplementationCache.Clear();
        }
    }
}
