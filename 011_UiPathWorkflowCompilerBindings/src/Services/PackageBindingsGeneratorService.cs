/*
 * Builds package bindings for a project from two sources. The first is bindings on workflow
 * activities, fetched in chunks through a database query service. The second is connections
 * referenced in C# source, found by a regex and looked up in JSON metadata under the project's
 * ".project" folder. GeneratePackageBindingsFile queries per-workflow binding references, scans
 * the coded files, merges both lists with duplicates removed by unique id, and writes the result
 * as JSON. GetPerWorkflowBindings instead loads every project workflow model and collects each
 * one's bindings by walking its activity tree. It then passes those maps to a
 * StudioBindingsGenerator for each requested workflow.
 */
using System.Collections.Concurrent;
using System.IO.Abstractions;
using System.Text.Json;
using System.Text.RegularExpressions;
using UiPath.Shared;
using UiPath.Shared.Extensions;
using UiPath.Studio;
using UiPath.Studio.Activities.Api.PackageBindings;
using UiPath.Studio.Analyzer.Models;
using UiPath.Studio.DataBaseServer.Shared;
using UiPath.Studio.DataBaseServer.Shared.Models.JobArgs;
using UiPath.Studio.DataBaseServer.Shared.Models.Workflow;
using UiPath.Studio.DataBaseServer.Shared.Services;
using UiPath.Studio.Ipc.Shared;
using UiPath.Studio.ActivitiesInformation.PackageBindings.Models;
using UiPath.Studio.ActivitiesInformation.PackageBindings.CompilerBindings;
using UiPath.Studio.Shared;
using UiPath.WorkflowCompiler.Bindings.Models;

namespace UiPath.WorkflowCompiler.Bindings.Services;

public sealed class PackageBindingsGeneratorService : IPackageBindingsGeneratorService
{
    /// <summary>
    /// Matched as a prefix of the activity type in GetAllBindings, so a matching activity and its
    /// whole subtree contribute no bindings.
    /// </summary>
    private static readonly string CommentOutActivityName = "UiPath.Core.Activities.CommentOut";

    /// <summary>
    /// Matches the word "connections", a dot, a type segment, a dot and a name segment, allowing
    /// spaces or newlines around the dots. For "connections.Gmail.MyAccount;" the type is "Gmail"
    /// and the name is "MyAccount". Dots are not excluded from the name, so "connections.A.B.C"
    /// gives the name "B.C".
    /// </summary>
    private readonly Regex _connectionsRegex = new(@"(?<connections>(\bconnections))[ \n]*\.(?<connectionType>\b([^;.() \n])+)[ \n]*\.(?<connectionName>[^"" \n()!? ;]+)[ \n;()]*", RegexOptions.Compiled);

    /// <summary>
    /// Invoked at the start of each query method, so every query works with the service the factory
    /// returns at that moment.
    /// </summary>
    private readonly Func<IDataBaseQueryService> _dataBaseQueryServiceFunc;
    private readonly IPerformanceLog _performanceLog;
    private readonly IFileSystem _fileSystem;

    public delegate IPackageBindingsGeneratorService Factory(Func<IDataBaseQueryService> dataBaseQueryServiceFunc);

    public PackageBindingsGeneratorService(
        Func<IDataBaseQueryService> dataBaseQueryServiceFunc,
        IPerformanceLog performanceLog,
        IFileSystem fileSystem)
    {
        _dataBaseQueryServiceFunc = dataBaseQueryServiceFunc;
        _fileSystem = fileSystem;
        _performanceLog = performanceLog;
    }

    public async Task GeneratePackageBindingsFile(
        IReadOnlyCollection<string> workflows,
        IReadOnlyCollection<string> cSharpFiles,
        string packageBindingsFilePath,
        string projectDirectoryPath,
        CancellationToken cancellationToken = default)
    {
        using var _ = _performanceLog.TrackInterval(methodName: nameof(GeneratePackageBindingsFile));

        // Bindings are fully computed before anything is written, so a failed query or scan leaves
        // any existing bindings file untouched.
        var bindings = await GeneratePackageBindings(workflows, cSharpFiles, projectDirectoryPath, cancellationToken);
        GenerateBindingsFile(packageBindingsFilePath, bindings);
    }

    public async Task<Dictionary<string, IReadOnlyCollection<Studio.ActivitiesInformation.PackageBindings.CompilerBindings.Binding>>> GetPerWorkflowBindings(
        IEnumerable<string> workflowsForBindings,
        IEnumerable<string> allProjectWorkflows,
        string projectDirectory,
        CancellationToken cancellationToken = default)
    {
        using var _ = _performanceLog.TrackInterval(methodName: nameof(GetPerWorkflowBindings));
        return await GetPerWorkflowAllBindings(workflowsForBindings, allProjectWorkflows, projectDirectory, cancellationToken);
    }

    /// <summary>
    /// Loads every project workflow, not only the requested ones, so the generator can see all
    /// models and their bindings. Requested paths are made relative to projectDirectory and must
    /// match a model's RelativePath exactly. A workflow the query did not return is silently left
    /// out of the result.
    /// </summary>
    public async Task<Dictionary<string, IReadOnlyCollection<Studio.ActivitiesInformation.PackageBindings.CompilerBindings.Binding>>> GetPerWorkflowAllBindings(
        IEnumerable<string> workflowsForBindings,
        IEnumerable<string> allProjectWorkflows,
        string projectDirectory,
        CancellationToken cancellationToken = default)
    {
        var dbQueryService = _dataBaseQueryServiceFunc();
        var allWorkflows = new Dictionary<string, IWorkflowModel>();
        var jsonBindingsPerFile = new Dictionary<string, List<PackageBindingsJsonModel>>();
        await dbQueryService.Query<QueryWorkflowModelArgs, QueryWorkflowModelResult>(
            new QueryWorkflowModelArgs
            {
                Workflows = allProjectWorkflows.ToList()
            }, new DataBaseServiceCallArgs<QueryWorkflowModelResult>
            {
                CancellationToken = cancellationToken,
                OnResultChunkReceived = batch =>
                {
                    // Bindings for the chunk are recorded before the models are stored. Both
                    // dictionaries use Add, so a RelativePath returned twice throws inside the
                    // chunk callback.
                    UpdateBindingsFromQueryResults(batch, jsonBindingsPerFile);
                    batch.ForEach(w =>
                    {
                        var workflowModel = w.WorkflowModel?.Unwrap<IWorkflowModel>();
                        if (workflowModel is not null)
                        {
                            allWorkflows.Add(workflowModel.RelativePath, workflowModel);
                        }
                    });
                }
            });
        
        var perWorkflowBindings = new Dictionary<string, IReadOnlyCollection<Studio.ActivitiesInformation.PackageBindings.CompilerBindings.Binding>>();
        foreach (var workflow in workflowsForBindings)
        {
            var fileModel = workflow.GetPathRelativeTo(projectDirectory);
            if (allWorkflows.TryGetValue(fileModel, out var workflowModel) && workflowModel is not null)
            {
                // Each generator receives the complete model and binding maps, not just the entry
                // for the workflow being generated.
                var generator = new StudioBindingsGenerator(allWorkflows, jsonBindingsPerFile);
                perWorkflowBindings.Add(fileModel, generator.GenerateForWorkflow(workflowModel));
            }
        }
        return perWorkflowBindings;
    }

    /// <summary>
    /// Results are keyed by InvokerFileName, and a later chunk with the same invoker replaces the
    /// earlier list. Any failure is traced and rethrown as InvalidOperationException, keeping the
    /// original message and inner exception.
    /// </summary>
    public async Task<Dictionary<string, IReadOnlyCollection<PackageBindingsJsonModel>>> QueryBindingsDiscardingDuplicateConnections(IReadOnlyCollection<string> workflows, CancellationToken cancellationToken = default)
    {
        var dbQueryService = _dataBaseQueryServiceFunc();
        var bindings = new Dictionary<string, IReadOnlyCollection<PackageBindingsJsonModel>>();
        try
        {
            await dbQueryService.Query<QueryPackageBindingReferencesArgs, QueryPackageBindingReferencesResult>(new QueryPackageBindingReferencesArgs
            {
                Workflows = workflows
            }, new DataBaseServiceCallArgs<QueryPackageBindingReferencesResult>
            {
                CancellationToken = cancellationToken,
                OnResultChunkReceived = batch =>
                {
                    batch.ForEach(r => bindings[r.InvokerFileName] = r.References.Select(pbRef => CreateWorkflowPackageBindings(pbRef)).ToList().AsReadOnly());
                }
            });
            return bindings;
        }
        catch (Exception e)
        {
            e.Trace();
            throw new InvalidOperationException(e.Message, e);
        }
    }
    
    /// <summary>
    /// A null batch counts as empty. Only chunks whose model unwraps to WorkflowModel add an entry,
    /// keyed by RelativePath.
    /// </summary>
    private static void UpdateBindingsFromQueryResults(
        IReadOnlyCollection<QueryWorkflowModelResult>? batch,
        Dictionary<string, List<PackageBindingsJsonModel>> bindingsPerWorkflow)
    {
        foreach (var chunk in batch ?? [])
        {
            var workflowModel = chunk.WorkflowModel?.Unwrap<WorkflowModel>();
            if (workflowModel is not null)
            {
                var bindings = GetAllBindings(workflowModel.Root);
                bindingsPerWorkflow.Add(workflowModel.RelativePath, bindings.ToList());
            }
        }
    }
    
    /// <summary>
    /// Walks the tree depth-first. Each node's own bindings come before those of its children, in
    /// child order. A null root or a comment-out activity yields an empty result, which prunes that
    /// branch.
    /// </summary>
    private static IReadOnlyCollection<PackageBindingsJsonModel> GetAllBindings(IActivityModel? root) 
    {
        if (root == null || root.Type.StartsWith(CommentOutActivityName))
            return Array.Empty<PackageBindingsJsonModel>();
        
        var list = new List<PackageBindingsJsonModel>();
        if (root.PackageBindings != null)
        {
            foreach (var binding in root.PackageBindings)
            {
                list.Add(ToPackageBindingJsonModel(binding)); 
            }
        }

        if (root.Children != null)
        {
            foreach (IActivityModel child in root.Children)
            {
                list.AddRange(GetAllBindings(child));
            }
        }

        return list;
    }
    
    /// <summary>
    /// Copies the binding into a PackageBindingReference so it goes through the same conversion as
    /// database results. Extra metadata is added with Add, so a key already taken from MetadataV2
    /// would throw. Callers in this class pass none.
    /// </summary>
    private static PackageBindingsJsonModel ToPackageBindingJsonModel(IPackageBindingModel binding, params KeyValuePair<string, string>[] additionalMetadata)
    {
        var pbRef = new PackageBindingReference();
        pbRef.CopyFrom(binding);
        var packageBindings = CreateWorkflowPackageBindings(pbRef);
        foreach (var kvp in additionalMetadata)
        {
            packageBindings.Metadata.Add(kvp.Key, kvp.Value);
        }
        return packageBindings;
    }

    private async Task<PackageBindingsJsonFileModel> GeneratePackageBindings(
        IReadOnlyCollection<string> workflows,
        IReadOnlyCollection<string> cSharpFiles,
        string projectDirectory,
        CancellationToken cancellationToken = default)
    {
        var dbResult = await QueryBindingsDiscardingDuplicateConnections(workflows, cancellationToken);
        var codedBindings = QueryCodedBindings(cSharpFiles, projectDirectory);
        return Convert(dbResult, codedBindings);
    }

    /// <summary>
    /// Serialization, directory preparation and write failures are all traced and rethrown as
    /// InvalidOperationException.
    /// </summary>
    private void GenerateBindingsFile(string packageBindingsFilePath, PackageBindingsJsonFileModel packageBindings)
    {
        try
        {
            var json = packageBindings.ToJson();
            _fileSystem.EnforcePathDirectory(packageBindingsFilePath);
            _fileSystem.File.WriteAllText(packageBindingsFilePath, json);
        }
        catch (Exception e)
        {
            e.Trace();
            throw new InvalidOperationException(e.Message, e);
        }
    }

    private HashSet<string> FindUsedConnections(IReadOnlyCollection<string> cSharpFiles)
    {
        // Used as a thread-safe set, since files are scanned in parallel; the byte value is
        // ignored. If reading any file fails, Parallel.ForEach surfaces the error as an
        // AggregateException.
        var connections = new ConcurrentDictionary<string, byte>();
        Parallel.ForEach(cSharpFiles, cSharpFile =>
        {
            var contents = _fileSystem.File.ReadAllText(cSharpFile);
            var allConnectionsMatchCollection = _connectionsRegex.Matches(contents);
            if (allConnectionsMatchCollection.Count > 0)
            {
                var groups = allConnectionsMatchCollection
                            .OfType<Match>()
                            .Select(m => m.Groups);

                foreach (var group in groups)
                {
                    var connectionType = group["connectionType"].Value;
                    var connectionName = group["connectionName"].Value;

                    if (!connectionType.IsNullOrEmpty() && !connectionName.IsNullOrEmpty())
                    {
                        // The key format "type.name", for example "Gmail.MyAccount", must match
                        // the keys in CodedBindingsMetadata.json for QueryCodedBindings to find a
                        // schema.
                        connections.TryAdd(connectionType.Trim() + "." + connectionName.Trim(), 0);
                    }
                }
            }
        });
        return connections.Keys.ToHashSet();
    }
    
    private List<PackageBindingsJsonModel> QueryCodedBindings(IReadOnlyCollection<string> cSharpFiles, string projectDirectory)
    {
        // The C# files are scanned before the metadata file is checked, so the scan runs even when
        // the method returns empty.
        var queriedBindings = FindUsedConnections(cSharpFiles);
        var finalBindings = new List<PackageBindingsJsonModel>();

        var metadataDirectory = _fileSystem.Path.Combine(projectDirectory, ".project");
        var metadataPath = _fileSystem.Path.Combine(metadataDirectory, "CodedBindingsMetadata.json");

        if (!_fileSystem.File.Exists(metadataPath))
        {
            // Without CodedBindingsMetadata.json the method returns nothing, and ReadISBindings is
            // skipped even if ISBindingMetadata.json exists.
            return [];
        }

        // Only schemas whose key is a connection used in code are kept, looked up with the
        // dictionary's default case-sensitive comparer. A null deserialization result contributes
        // no matches.
        var schemas = JsonSerializer.Deserialize<Dictionary<string, PackageBindingsJsonModel>>(_fileSystem.File.SafeReadAllText(metadataPath));
        
        foreach (var connectionKey in queriedBindings)
        {
            if (schemas?.TryGetValue(connectionKey, out var possibleSchema) == true)
            {
                finalBindings.Add(possibleSchema);
            }
        }

        // These bindings are appended whether or not any matching connection appears in the
        // scanned code.
        finalBindings.AddRange(ReadISBindings(metadataDirectory));

        return finalBindings;
    }

    /// <summary>
    /// Reads the dictionary values and ignores its keys. Only entries whose Resource equals
    /// "Connection" exactly are returned, and a missing file or null JSON gives an empty list.
    /// </summary>
    private List<PackageBindingsJsonModel> ReadISBindings(string metadataDirectory)
    {
        var serviceSchemaPath = _fileSystem.Path.Combine(metadataDirectory, "ISBindingMetadata.json");

        if (!_fileSystem.File.Exists(serviceSchemaPath))
        {
            return [];
        }

        var finalBindings = new List<PackageBindingsJsonModel>();
        var schemas = JsonSerializer.Deserialize<Dictionary<string, PackageBindingsJsonModel>>(_fileSystem.File.SafeReadAllText(serviceSchemaPath));
        if (schemas != null)
        {
            foreach (PackageBindingsJsonModel schema in schemas.Values)
            {
                if (schema.Resource == "Connection")
                {
                    finalBindings.Add(schema);
                }
            }
        }
        return finalBindings;
    }
    
    /// <summary>
    /// Flattens the per-workflow lists, then appends the coded bindings, and keeps the first entry
    /// for each GetUniqueId. Because workflow bindings come first, a workflow entry wins over a
    /// coded entry with the same id.
    /// </summary>
    private static PackageBindingsJsonFileModel Convert(
        Dictionary<string, IReadOnlyCollection<PackageBindingsJsonModel>> workflowPackageBindings,
        IEnumerable<PackageBindingsJsonModel> codedBindings) =>
        new()
        {
            BindingsData = new InternalPackageBindingsJsonFileData
            {
                Resources = workflowPackageBindings
                    .SelectMany(x => x.Value)
                    .Concat(codedBindings)
                    .GroupBy(x => x.GetUniqueId())
                    .Select(g => g.First())
                    .ToList()
            }
        };

    /// <summary>
    /// Maps a binding reference to its JSON model. Value is always non-null, even when Properties
    /// is null. For metadata, the first MetadataV2 entry with a given name wins and later
    /// duplicates are dropped. Key and Description are null when the reference has none.
    /// </summary>
    private static PackageBindingsJsonModel CreateWorkflowPackageBindings(PackageBindingReference workflowPackageBindingReference)
    {
        Dictionary<string, PackageBindingsPropertiesJsonModel>? value = null;
        GetFromProperties(ref value, workflowPackageBindingReference.Properties);

        var metadata = new Dictionary<string, string>();
        if (workflowPackageBindingReference.MetadataV2 != null)
        {
            foreach (PackageBindingProperty pbp in workflowPackageBindingReference.MetadataV2)
            {
                if (!metadata.ContainsKey(pbp.Name))
                {
                    metadata.Add(pbp.Name, pbp.Value);
                }
            }
        }

        var packageBindingsJsonModel = new PackageBindingsJsonModel
        {
            ActivityDisplayName = workflowPackageBindingReference.ActivityDisplayName,
            ActivityId = workflowPackageBindingReference.ActivityId,
            Resource = workflowPackageBindingReference.BindingType,
            Value = value,
            Metadata = metadata,
            Key = workflowPackageBindingReference.Key?.Value,
            Id = workflowPackageBindingReference.Id,
            Description = workflowPackageBindingReference.Description?.Value
        };
        return packageBindingsJsonModel;
    }

    /// <summary>
    /// Turns a null dictionary into an empty one before anything else, so the caller gets a
    /// dictionary even when properties is null. When a property name repeats, the first occurrence
    /// is kept.
    /// </summary>
    private static void GetFromProperties(ref Dictionary<string, PackageBindingsPropertiesJsonModel>? models, IEnumerable<PackageBindingProperty>? properties)
    {
        models ??= [];
        if (properties == null)
        {
            return;
        }

        foreach (var property in properties)
        {
            if (!models.ContainsKey(property.Name))
            {
                models.Add(property.Name, new()
                {
                    DefaultValue = property.Value,
                    IsExpression = property.IsExpression,
                    DisplayName = property.DisplayName,
                    Description = property.Description,
                    MappedPropertyName = property.MappedPropertyName
                });
            }
        }
    }
}
