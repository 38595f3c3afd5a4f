/*
 * Process-wide static caches built on ConcurrentDictionary, mapping each ObjectFactoryContext to
 * (variable name, type) object-creation syntax, and each assembly to a lazily created metadata
 * reference.
 */
using System;
using System.Collections.Concurrent;
using System.Reflection;
using Microsoft.CodeAnalysis;
using Microsoft.CodeAnalysis.CSharp.Syntax;

namespace UiPath.ActivityCompiler.CompilerV2;

using IDVPair = ConcurrentDictionary<(string varName, Type varType), ObjectCreationExpressionSyntax>;

internal static class LibraryFactoryCache
{
    public static ConcurrentDictionary<ObjectFactoryContext, IDVPair> InArgumentsCache { get; } = [];

    public static ConcurrentDictionary<Assembly, Lazy<MetadataReference>> AssemblyReferenceCache { get; } = [];

    /// <summary>
    /// Empties both caches; each Clear is atomic for its own dictionary, but not across the two.
    /// </summary>
    public static void ClearCache()
    {
        InArgumentsCache.Clear();
        AssemblyReferenceCache.Clear();
    }
}
