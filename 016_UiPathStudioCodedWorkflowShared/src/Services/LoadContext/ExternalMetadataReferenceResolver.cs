/*
 * Roslyn metadata reference resolver that handles only missing assemblies. It turns the requested
 * identity into an AssemblyName and asks the injected delegate for a file path. It then loads that
 * path through a metadata reference cache. Explicit reference strings are never resolved.
 */
using Microsoft.CodeAnalysis;
using System;
using System.Collections.Immutable;
using System.Reflection;

namespace UiPath.Studio.CodedWorkflow.Shared.Services.LoadContext;

public class ExternalMetadataReferenceResolver : MetadataReferenceResolver
{
    public static MetadataReferenceResolver Default { get; set; }
    private readonly IMetadataReferenceCache _metadataReferenceCache;
    private readonly Func<AssemblyName, string> _assemblyResolver;

    /// <summary>
    /// Without an explicit cache, the shared MetadataReferenceCache.Default instance is used.
    /// </summary>
    public ExternalMetadataReferenceResolver(Func<AssemblyName, string> assemblyResolver) : this(assemblyResolver, MetadataReferenceCache.Default)
    { 
    }

    public ExternalMetadataReferenceResolver(Func<AssemblyName, string> assemblyResolver, IMetadataReferenceCache metadataReferenceCache)
    {
        _metadataReferenceCache = metadataReferenceCache;
        _assemblyResolver = assemblyResolver;
    }

    public override bool ResolveMissingAssemblies => true;

    public override PortableExecutableReference ResolveMissingAssembly(MetadataReference definition, AssemblyIdentity referenceIdentity)
    {
        // With MetadataReferenceCache, a null or empty path from the delegate yields null, leaving
        // the assembly unresolved.
        return _metadataReferenceCache.GetMetadata(_assemblyResolver(
         new AssemblyName
         {
                Name = referenceIdentity.Name,
                Version = referenceIdentity.Version,
                CultureName = referenceIdentity.CultureName
            }));
    }

    public override ImmutableArray<PortableExecutableReference> ResolveReference(string reference, string baseFilePath,
        MetadataReferenceProperties properties)
    {
        return ImmutableArray<PortableExecutableReference>.Empty;
    }

    /// <summary>
    /// Equality is by instance, so two resolvers with the same delegate still compare unequal.
    /// </summary>
    public override bool Equals(object other) => ReferenceEquals(this, other);
    public override int GetHashCode() => GetType().GetHashCode();
}
