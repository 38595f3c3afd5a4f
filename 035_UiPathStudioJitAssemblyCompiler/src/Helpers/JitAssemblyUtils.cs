/*
 * Shared helpers for custom type assemblies: locations under a project directory, cache keys by
 * provider, default reference assembly sets, and workflow state records whose BundleHash is a
 * signature. Signatures are SHA-256 hashes of a sorted, semicolon-joined list of names, encoded as
 * base64 kept to letters and digits; GetDirectoryName prefixes such a hash with EntitiesBundle_.
 */
using System.Activities.DesignViewModels;
using System.Activities.ViewModels.Interfaces;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Data;
using System.Text;
using Microsoft.CodeAnalysis;
using Newtonsoft.Json;
using UiPath.StudioCommon.CustomEntities;
using UiPath.Shared;
using System.ComponentModel.DataAnnotations.Schema;
using System.ComponentModel;
using System.Reflection;
using System.IO;
using Nito.Disposables.Internals;

namespace UiPath.Studio.JitAssemblyCompiler.Helpers;

public static class JitAssemblyUtils
{
    public const string CustomEntitiesProviderName = "CustomEntities";
    public const string TypedDataTableProviderName = "TypedDataTable";
    public const string WorkflowStateFileName = "JitCustomTypes.json";
    private static readonly string EntitiesBundlePrefix = "EntitiesBundle";
    private static readonly string CustomTypesDirectoryName = ".customtypes";

    public static string GetJitAssembliesProjectDirectory(string projectDirectory) 
        => Path.Combine(projectDirectory, ".project");

    /// <summary>
    /// Local copies live under .local/.customtypes, while paths from GetJitResourceVersionedPath
    /// sit directly under .project.
    /// </summary>
    public static string GetJitAssembliesLocalDirectory(string projectDirectory) 
        => Path.Combine(projectDirectory, ".local", CustomTypesDirectoryName);

    public static string GetJitResourcePath(string projectDirectory, string resourceName)
        => Path.Combine(GetJitAssembliesLocalDirectory(projectDirectory), resourceName);

    public static string GetJitResourceVersionedPath(string projectDirectory, string resourceName)
        => Path.Combine(GetJitAssembliesProjectDirectory(projectDirectory), resourceName);

    public static string GetDirectoryName(string bundleHash) => $"{EntitiesBundlePrefix}_{bundleHash}";

    /// <summary>
    /// Keeps the first assembly seen for each short name and drops later ones with the same name.
    /// </summary>
    public static IReadOnlyCollection<Assembly> DistinctAssemblies(this IEnumerable<Assembly> assemblies)
        => assemblies.GroupBy(a => a.GetCachedShortName()).Select(g => g.First()).ToArray();

    /// <summary>
    /// CustomEntities assemblies are keyed by name and TypedDataTable ones by hash; any other
    /// provider, or a null assembly since ?. then yields null, throws NotImplementedException.
    /// </summary>
    public static string GetAssemblyCacheKey(CustomTypesAssembly customTypesAssembly)
        => customTypesAssembly?.ProviderName switch
        {
            CustomEntitiesProviderName => customTypesAssembly.Key.Name,
            TypedDataTableProviderName => customTypesAssembly.Key.Hash,
            _ => throw new System.NotImplementedException(),
        };

    /// <summary>
    /// Nothing is marked discarded here; the signature covers every key's assembly name and hash,
    /// and the key sequence is enumerated twice.
    /// </summary>
    public static WorkflowState GetWorkflowState(this IEnumerable<EntityAssemblyKey> assemblyKeys) 
        => new()
        {
            DiscardedAssemblyNames = [],
            DiscardedAssemblyReplacements = new Dictionary<string, string>(),
            BundleHash = GetSignature(assemblyKeys.Select(assemblyKey => assemblyKey.AssemblyName).Concat(assemblyKeys.Select(asm => asm.Hash))),
        };

    public static WorkflowState GetWorkflowState(IEnumerable<CustomTypesAssembly> assemblies)
    {
        // Discarded assemblies are left out of the names, but their hashes still count, so
        // discarding one changes the signature.
        string signature = GetSignature(GetAssemblies(assemblies).Concat(assemblies.Select(asm => asm.Key.Hash)));

        IEnumerable<string> GetAssemblies(IEnumerable<CustomTypesAssembly> c)
            => c.Where(x => !x.IsDiscarded).Select(x => x.AssemblyName);
        IEnumerable<string> GetDiscardedAssemblies(IEnumerable<CustomTypesAssembly> d)
            => d.Where(x => x.IsDiscarded).Select(x => x.AssemblyName);
        Dictionary<string, string> GetDiscardedAssemblyReplacements(IEnumerable<CustomTypesAssembly> e)
            => e.Where(x => x.IsDiscarded).ToDictionary(x => x.AssemblyName, x => x.ReplacementAssemblyName);

        return new()
        {
            BundleHash = signature,
            DiscardedAssemblyNames = GetDiscardedAssemblies(assemblies).ToList(),
            DiscardedAssemblyReplacements = GetDiscardedAssemblyReplacements(assemblies),
        };
    }
    /// <summary>
    /// A new read-only list is built on each call; Assembly.Load by name throws if the runtime
    /// cannot resolve that name.
    /// </summary>
    public static IReadOnlyCollection<Assembly> GetCustomTypesDefaultAssemblyReferences() => new ReadOnlyCollection<Assembly>(new List<Assembly>
    {
        typeof(System.Guid).Assembly,
        typeof(File).Assembly,
        typeof(System.Tuple).Assembly,
        typeof(object).Assembly,
        typeof(System.Collections.Generic.ISet<>).Assembly,
        typeof(System.Runtime.CompilerServices.ITuple).Assembly,
        typeof(BundleOptions).Assembly,
        typeof(System.ComponentModel.INotifyPropertyChanged).Assembly,
        Assembly.Load("System.Runtime"),
        Assembly.Load("netstandard"),
    });

    /// <summary>
    /// Adds data, XML serialization, JSON attribute and schema attribute assemblies on top of the
    /// core ones.
    /// </summary>
    public static IReadOnlyCollection<Assembly> GetTypedDataTableDefaultAssemblyReferences() => new ReadOnlyCollection<Assembly>(new List<Assembly>
    {
        typeof(System.Guid).Assembly,
        typeof(object).Assembly,
        typeof(DataTable).Assembly,
        typeof(System.Data.Common.DataColumnMappingCollection).Assembly,
        typeof(System.ComponentModel.TypeConverter).Assembly,
        typeof(MarshalByValueComponent).Assembly,
        typeof(JsonIgnoreAttribute).Assembly,
        typeof(DataTableExtensions).Assembly,
        typeof(System.Linq.Enumerable).Assembly,
        typeof(AssemblyMetadataAttribute).Assembly,
        typeof(ColumnAttribute).Assembly,
        typeof(System.Xml.Serialization.IXmlSerializable).Assembly,
        typeof(ISupportInitialize).Assembly,
        Assembly.Load("netstandard"),
        Assembly.Load("System.Runtime"),
        Assembly.Load("System.Xml.ReaderWriter"),
        Assembly.Load("System.Collections"),
        Assembly.Load("System.ComponentModel"),
    });

    public static string GetSignature(IEnumerable<string> assemblyNames)
    {
        // Sorting with the default string comparer makes the result independent of input order:
        // names b and a both join to a;b. An empty join, as from no names, throws
        // ArgumentNullException.
        string value = string.Join(";", assemblyNames.OrderBy(x => x));
        if (value.Length == 0) throw new System.ArgumentNullException(nameof(assemblyNames), "Cannot have null assemblyNames");

        return GetSignature(value);
    }

    public static string GetSignature(string value)
    {
        byte[] data = Encoding.UTF8.GetBytes(value);
        return BytesToBase64(System.Security.Cryptography.SHA256.Create().ComputeHash(data));
    }

    public static string StringToBase64(string s) => BytesToBase64(Encoding.UTF8.GetBytes(s));

    /// <summary>
    /// SHA-256 gives 32 bytes, or 44 base64 characters ending in one '='; removing '=', '+' and '/'
    /// leaves at most 43.
    /// </summary>
    private static string BytesToBase64(byte[] bytes) => new(Convert.ToBase64String(bytes).Where(char.IsLetterOrDigit).ToArray());
}
