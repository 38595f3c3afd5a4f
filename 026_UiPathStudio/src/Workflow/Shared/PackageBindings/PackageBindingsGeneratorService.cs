/*
 * Collects package bindings for a project's workflows and C# files and writes them as JSON.
 * Workflow bindings arrive in chunks from the database query service, and each reference is mapped
 * into two models. The obsolete model goes to "bindings_v2.json" beside the target file and the
 * current model goes to the target path itself. Coded bindings come from scanning C# sources for
 * `connections.Type.Name` references and looking those keys up in
 * `.project/CodedBindingsMetadata.json`. Per-workflow bindings load every project workflow model
 * first, then run `StudioBindingsGenerator` for each requested workflow. Several methods trace
 * failures and rethrow them as `InvalidOperationException` carrying the original message.
 */
using System.Collections.Concurrent;
using System.Text.RegularExpressions;
using UiPath.Shared;
using UiPath.Shared.Extensions;
using UiPath.Studio.Analyzer.Models;
using UiPath.Studio.DataBaseServer.Shared.Models.JobArgs;
using UiPath.Studio.DataBaseServer.Shared.Services;
using UiPath.Studio.Plugin.Workflow.Contracts.PackageBindings;
using UiPath.Studio.Plugin.Workflow.Contracts.PackageBindings.Models;
using UiPath.Studio.Shared;
using UiPath.Studio.Workflow.Shared.Interfaces;

namespace UiPath.Studio.Workflow.Shared.PackageBindings;

/// <summary>
/// Responsible for generating and exporting package bindings (v2) files.
/// </summary>
public sealed class PackageBindingsGeneratorService : IPackageBindingsGeneratorService
{
    /// <summary>
    /// Type-name prefix. `GetAllBindings` returns nothing for any activity whose type starts with
    /// it, so a commented-out activity and its whole subtree add no bindings.
    /// </summary>
    private static readonly string CommentOutActivityName = "UiPath.Core.Activities.CommentOut";

    /// <summary>
    /// Captures a connection type (no dots, semicolons, parentheses, spaces or newlines) and a
    /// connection name, separated by dots after the word "connections". For example,
    /// "connections.Slack.MyConn;" gives type "Slack" and name "MyConn". The name may contain dots,
    /// so "connections.A.B.C" gives type "A" and name "B.C". One instance is shared across the
    /// parallel file scan in `FindUsedConnections`.
    /// </summary>
    private readonly Regex _connectionsRegex = new Regex(@"(?<connections>(\bconnections))[ \n]*\.(?<connectionType>\b([^;.() \n])+)[ \n]*\.(?<connectionName>[^"" \n()!? ;]+)[ \n;()]*",
        RegexOptions.Compiled);

    private readonly IDataBaseQueryService _dataBaseQueryService;
    private readonly IPerformanceLog _performanceLog;
    private readonly System.IO.Abstractions.IFileSystem _fileSystem;

    public delegate IPackageBindingsGeneratorService Factory(
        IDataBaseQueryService dataBaseQueryService);

    public PackageBindingsGeneratorService(IDataBaseQueryService dataBaseQueryService, IPerformanceLog performanceLog, System.IO.Abstractions.IFileSystem fileSystem)
    {
        _dataBaseQueryService = dataBaseQueryService;
        _fileSystem = fileSystem;
        _performanceLog = performanceLog;
    }

    /// <summary>
    /// Both output files come from a single database query. The cancellation token reaches that
    /// query but not the C# scan or the file writes.
    /// </summary>
    public async Task GeneratePackageBindingsFiles(IReadOnlyCollection<string> workflows, IReadOnlyCollection<string> cSharpFiles, string packageBindingsFilePath, string projectDirectoryPath, CancellationToken cancellationToken = default)
    {
        using var _ = _performanceLog.TrackInterval(null, nameof(GeneratePackageBindingsFiles), false);
        var (bindingsObsolete, bindings) = await GeneratePackageBindings(workflows, cSharpFiles, projectDirectoryPath, cancellationToken);
        // The obsolete path is built from the directory of the main path. If the main path is
        // itself named "bindings_v2.json", the following write replaces this file.
        GenerateObsoleteBindingsFile(GetObsoleteFileName(packageBindingsFilePath), bindingsObsolete);
        GenerateBindingsFile(packageBindingsFilePath, bindings);
    }

    /// <summary>
    /// Serializes a dictionary keyed by relative workflow path with default Newtonsoft settings and
    /// overwrites the target file. Any exception, including cancellation, is rethrown as
    /// `InvalidOperationException`.
    /// </summary>
    public async Task GeneratePerWorkflowBindingsFile(IEnumerable<string> workflowsForBindings, IEnumerable<string> allProjectWorkflows, string bindingsPerWorkflowFilePath, string projectDirectory, CancellationToken cancellationToken = default)
    {
        using var _ = _performanceLog.TrackInterval(null, nameof(GeneratePerWorkflowBindingsFile), false);
        try
        {
            var bindings = await GetPerWorkflowAllBindings(workflowsForBindings, allProjectWorkflows, projectDirectory, cancellationToken);
            _fileSystem.File.WriteAllText(bindingsPerWorkflowFilePath, Newtonsoft.Json.JsonConvert.SerializeObject(bindings));
        }
        catch (Exception e)
        {
            e.Trace();
            throw new InvalidOperationException(e.Message, e);
        }
    }

    public async Task<Dictionary<string, IReadOnlyCollection<Binding>>> GetPerWorkflowAllBindings(IEnumerable<string> workflowsForBindings, IEnumerable<string> allProjectWorkflows, string projectDirectory, CancellationToken cancellationToken = default)
    {
        Dictionary<string, IWorkflowModel> allWorkflows = new Dictionary<string, IWorkflowModel>();
        Dictionary<string, List<PackageBindingsJsonModel>> jsonBindingsPerFile = new Dictionary<string, List<PackageBindingsJsonModel>>();

        // Every project workflow is loaded, not only the requested ones, because each generator
        // below receives the full model and binding maps.
        await _dataBaseQueryService.Query<QueryWorkflowModelArgs, QueryWorkflowModelResult>(
            new QueryWorkflowModelArgs { Workflows = allProjectWorkflows.ToList() },
            new DataBaseServiceCallArgs<QueryWorkflowModelResult>
            {
                CancellationToken = cancellationToken,
                OnResultChunkReceived = batch =>
                {
                    // Runs on every chunk. `Add` throws if two results share a `RelativePath`,
                    // both here and in `allWorkflows` below.
                    UpdateBindingsFromQueryResults(batch, jsonBindingsPerFile);

                    batch.ForEach(w => 
                    {
                        if (w.WorkflowModel?.Unwrap<IWorkflowModel>() is {} model)
                        {
                            allWorkflows.Add(model.RelativePath, model);
                        }
                    });
                }
            });

        Dictionary<string, IReadOnlyCollection<Binding>> workflowsAndTheirBindings = new ();
        foreach (var workflowToCalculateBindingsFor in workflowsForBindings)
        {
            // The lookup only works when this relative form matches the `RelativePath` stored in
            // the models. Requested workflows that are not found are skipped silently, so the
            // result can have fewer entries than were requested.
            string relativePath = workflowToCalculateBindingsFor.GetPathRelativeTo(projectDirectory);
            if (allWorkflows.TryGetValue(relativePath, out var model) && model is not null)
            {
                // A new generator is built for each workflow, but all of them read the same two
                // shared dictionaries.
                var bindingsGenerator = new StudioBindingsGenerator(allWorkflows, jsonBindingsPerFile);
                workflowsAndTheirBindings.Add(relativePath, bindingsGenerator.GenerateForWorkflow(model));
            }
        }

        return workflowsAndTheirBindings;
    }

    /// <summary>
    /// Deletes the current file and its obsolete sibling. A file that does not exist is skipped, so
    /// calling this repeatedly is harmless.
    /// </summary>
    public void CleanUp(string packageBindingsFilePath)
    {
        try
        {
            if (_fileSystem.File.Exists(packageBindingsFilePath))
            {
                _fileSystem.File.Delete(packageBindingsFilePath);
            }

            var obsoleteFile = GetObsoleteFileName(packageBindingsFilePath);

            if (_fileSystem.File.Exists(obsoleteFile))
            {
                _fileSystem.File.Delete(obsoleteFile);
            }
        }
        catch (Exception e)
        {
            e.Trace();
            throw new InvalidOperationException(e.Message, e);
        }
    }

    /// <summary>
    /// Maps each reference twice, once to the obsolete shape and once to the current one. Entries
    /// are assigned by `InvokerFileName`, so a later result for the same file replaces the earlier
    /// list instead of extending it. Duplicate bindings across files remain here and are removed
    /// later in `Convert`.
    /// </summary>
    public async Task<(Dictionary<string, IReadOnlyCollection<PackageBindingsJsonModelObsolete>>, Dictionary<string, IReadOnlyCollection<PackageBindingsJsonModel>>)> QueryBindingsDiscardingDuplicateConnections(IReadOnlyCollection<string> workflows, CancellationToken cancellationToken = default)
    {
        var bindingsObsolete = new Dictionary<string, IReadOnlyCollection<PackageBindingsJsonModelObsolete>>();
        var bindings = new Dictionary<string, IReadOnlyCollection<PackageBindingsJsonModel>>();
        try
        {
            await _dataBaseQueryService.Query<QueryPackageBindingReferencesArgs, QueryPackageBindingReferencesResult>(
                new QueryPackageBindingReferencesArgs
                {
                    Workflows = workflows
                },
                new DataBaseServiceCallArgs<QueryPackageBindingReferencesResult>
                {
                    CancellationToken = cancellationToken,
                    OnResultChunkReceived = batch =>
                    {
                        batch.ForEach(r =>
                        {
                            bindingsObsolete[r.InvokerFileName] = r.References.Select(pbRef => CreateWorkflowPackageBindingsObsolete(pbRef)).ToList().AsReadOnly();
                        });
                        batch.ForEach(r =>
                        {
                            bindings[r.InvokerFileName] = r.References.Select(pbRef => CreateWorkflowPackageBindings(pbRef)).ToList().AsReadOnly();
                        });
                    }
                });
            return (bindingsObsolete, bindings);
        }
        catch (Exception e)
        {
            e.Trace();
            throw new InvalidOperationException(e.Message, e);
        }
    }

    /// <summary>
    /// A null batch is treated as empty. Results are unwrapped to the concrete `WorkflowModel`
    /// type, and results that do not unwrap are skipped.
    /// </summary>
    private static void UpdateBindingsFromQueryResults(IReadOnlyCollection<QueryWorkflowModelResult>? batch, Dictionary<string, List<PackageBindingsJsonModel>> bindingsPerWorkflow)
    {
        foreach (var newModel in batch ?? Array.Empty<QueryWorkflowModelResult>())
        {
            var newWorkflowModel = newModel.WorkflowModel?.Unwrap<UiPath.Studio.DataBaseServer.Shared.Models.Workflow.WorkflowModel>();
            if (newWorkflowModel is not null)
            {
                var bindings = GetAllBindings(newWorkflowModel.Root);
                bindingsPerWorkflow.Add(newWorkflowModel.RelativePath, bindings.ToList()); // use ToList to produce copies
            }
        }
    }

    /// <summary>
    /// Pre-order traversal: a node's own bindings come first, then each child's in order. Example:
    /// a root with binding A, child 1 with B, and child 2 a `CommentOut` with C gives [A, B]. A
    /// null root yields an empty collection.
    /// </summary>
    private static IReadOnlyCollection<PackageBindingsJsonModel> GetAllBindings(IActivityModel? root)
    {
        if (root == null || root.Type.StartsWith(CommentOutActivityName))
        {
            return Array.Empty<PackageBindingsJsonModel>();
        }

        var result = new List<PackageBindingsJsonModel>();

        if(root.PackageBindings is not null)
        {
            foreach (var binding in root.PackageBindings)
            {
                result.Add(ToPackageBindingJsonModel(binding));
            }
        }

        if (root.Children != null)
        {
            foreach (var child in root.Children)
            {
                result.AddRange(GetAllBindings(child));
            }
        }
        

        return result;
    }

    /// <summary>
    /// Goes through `PackageBindingReference` so activity bindings use the same mapping as query
    /// results. Any additional metadata keys must not already exist in `MetadataV2`, or `Add`
    /// throws. Callers shown here pass none.
    /// </summary>
    private static PackageBindingsJsonModel ToPackageBindingJsonModel(Studio.Activities.Api.PackageBindings.IPackageBindingModel binding,
        params KeyValuePair<string, string>[] additionalMetadata)
    {
        var pb = new PackageBindingReference();
        pb.CopyFrom(binding);
        var model = CreateWorkflowPackageBindings(pb);
        foreach (var keyValuePair in additionalMetadata)
        {
            model.Metadata.Add(keyValuePair.Key, keyValuePair.Value);
        }
        return model;
    }

    /// <summary>
    /// Coded bindings are merged only into the current-format model. The obsolete file contains
    /// database results only.
    /// </summary>
    private async Task<Tuple<PackageBindingsJsonFileModelObsolete, PackageBindingsJsonFileModel>> GeneratePackageBindings(IReadOnlyCollection<string> workflows, IReadOnlyCollection<string> cSharpFiles, string projectDirectory, CancellationToken cancellationToken = default)
    {
        var (bindingsObsolete, bindings) = await QueryBindingsDiscardingDuplicateConnections(workflows, cancellationToken);

        var codedBindings = QueryCodedBindings(cSharpFiles, projectDirectory);

        return new Tuple<PackageBindingsJsonFileModelObsolete, PackageBindingsJsonFileModel>(
            ConvertObsolete(bindingsObsolete),
            Convert(bindings, codedBindings));
    }

    /// <summary>
    /// A null model writes nothing. Otherwise its JSON overwrites the target file.
    /// </summary>
    private void GenerateBindingsFile(string packageBindingsFilePath, PackageBindingsJsonFileModel packageBindings)
    {
        if (packageBindings == null)
        {
            return;
        }

        try
        {
            var str = packageBindings.ToJson();
            _fileSystem.File.WriteAllText(packageBindingsFilePath, str);
        }
        catch (Exception e)
        {
            e.Trace();
            throw new InvalidOperationException(e.Message, e);
        }
    }

    /// <summary>
    /// Files are read in parallel, so a `ConcurrentDictionary` serves as a thread-safe set and its
    /// byte value is unused. Keys have the form "Type.Name", e.g. "Slack.MyConn". A failed file
    /// read surfaces as an `AggregateException` from `Parallel.ForEach`.
    /// </summary>
    private HashSet<string> FindUsedConnections(IReadOnlyCollection<string> cSharpFiles)
    {
        var connections = new ConcurrentDictionary<string, byte>();
        Parallel.ForEach(cSharpFiles, cSharpFile =>
        {
            var fileContent = _fileSystem.File.ReadAllText(cSharpFile);

            var matches =
                _connectionsRegex.Matches(@fileContent);

            if (matches.Count > 0)
            {
                foreach (var match in matches.OfType<Match>().Select(m => m.Groups))
                {
                    var connectionName = match["connectionName"].Value;
                    var connectionType = match["connectionType"].Value;
                    // Both captures are trimmed and must be non-empty before the key is recorded.
                    // Duplicates across files collapse into one key.
                    if (!connectionType.IsNullOrEmpty() && !connectionName.IsNullOrEmpty())
                    {
                        connections.TryAdd(connectionType.Trim() + "." + connectionName.Trim(), 0);
                    }
                }
            }
        });
        return connections.Keys.ToHashSet();
    }

    /// <summary>
    /// Keeps only connections that are referenced in code and also present in the metadata file,
    /// whose keys use the same "Type.Name" form. Returns an empty list when the file is absent or
    /// deserializes to null. The output order follows hash set enumeration.
    /// </summary>
    private List<PackageBindingsJsonModel> QueryCodedBindings(IReadOnlyCollection<string> cSharpFiles, string projectDirectory)
    {
        HashSet<string> connections = FindUsedConnections(cSharpFiles);

        List<PackageBindingsJsonModel> bindings = new List<PackageBindingsJsonModel>();
        string dotProjectFolder = _fileSystem.Path.Combine(projectDirectory, ".project");
        string codedBindingsPath = _fileSystem.Path.Combine(dotProjectFolder, "CodedBindingsMetadata.json");

        if(!_fileSystem.File.Exists(codedBindingsPath))
        {
            return new List<PackageBindingsJsonModel>();
        }

        var fileContent = _fileSystem.File.SafeReadAllText(codedBindingsPath);
        var bindingsPerFile = Newtonsoft.Json.JsonConvert.DeserializeObject<Dictionary<string, PackageBindingsJsonModel>>(fileContent);
        // Reused as the out target for each lookup. Only successful lookups are added.
        PackageBindingsJsonModel binding = default;

        foreach (var connection in connections)
        {
            if (bindingsPerFile?.TryGetValue(connection, out binding) == true)
            {
                bindings.Add(binding);
            }
        }
        return bindings;
    }
    #region Conversion

    /// <summary>
    /// Flattens workflow bindings, appends coded ones, and keeps the first item for each
    /// `GetUniqueId`. A workflow binding therefore wins over a coded binding with the same id, and
    /// items stay in first-seen order.
    /// </summary>
    private static PackageBindingsJsonFileModel Convert(Dictionary<string, IReadOnlyCollection<PackageBindingsJsonModel>> workflowPackageBindings, IEnumerable<PackageBindingsJsonModel> codedBindings)
    {
        return new PackageBindingsJsonFileModel
        {
            BindingsData = new InternalPackageBindingsJsonFileData
            {
                Resources = workflowPackageBindings.SelectMany(x => x.Value).Concat(codedBindings).GroupBy(x => x.GetUniqueId()).Select(g => g.First()).ToList()
            }
        };
    }

    /// <summary>
    /// `Properties` become `Value` keyed by property name, and `MetadataV2` pairs become
    /// `Metadata`. In both maps the first occurrence of a name wins. `Value` is never null because
    /// `GetFromProperties` allocates it even when `Properties` is null.
    /// </summary>
    private static PackageBindingsJsonModel CreateWorkflowPackageBindings(
        PackageBindingReference workflowPackageBindingReference)
    {
        Dictionary<string, PackageBindingsPropertiesJsonModel> metadata = null;
        GetFromProperties(ref metadata, workflowPackageBindingReference.Properties);
        Dictionary<string, string> initializationMetadata = new ();

        if (workflowPackageBindingReference.MetadataV2 is not null)
        {
            foreach (var property in workflowPackageBindingReference.MetadataV2)
            {
                if (!initializationMetadata.ContainsKey(property.Name))
                {
                    initializationMetadata.Add(property.Name, property.Value);
                }
            }
        }
        
        return new PackageBindingsJsonModel
        {
            ActivityDisplayName = workflowPackageBindingReference.ActivityDisplayName,
            ActivityId = workflowPackageBindingReference.ActivityId,
            Resource = workflowPackageBindingReference.BindingType,
            Value = metadata,
            Metadata = initializationMetadata,
            Key = workflowPackageBindingReference.Key?.Value,
            Id = workflowPackageBindingReference.Id,
            Description = workflowPackageBindingReference.Description?.Value
        };
    }

    /// <summary>
    /// Passed by ref so the first call allocates the dictionary and later calls add to that same
    /// instance. Names already present are ignored, so earlier calls take precedence.
    /// </summary>
    private static void GetFromProperties(ref Dictionary<string, PackageBindingsPropertiesJsonModel> models, IEnumerable<Studio.Activities.Api.PackageBindings.PackageBindingProperty> properties)
    {
        models ??= new Dictionary<string, PackageBindingsPropertiesJsonModel>();

        if (properties == null)
        {
            return;
        }

        foreach (var property in properties)
        {
            if (!models.ContainsKey(property.Name))
            {
                models.Add(property.Name, new PackageBindingsPropertiesJsonModel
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

    #region Obsolete
    /// <summary>
    /// Uses static `Path` rather than `_fileSystem`. For a bare file name the directory is empty,
    /// giving a relative "bindings_v2.json".
    /// </summary>
    private static string GetObsoleteFileName(string packageBindingsFilePath)
    {
        return Path.Combine(System.IO.Path.GetDirectoryName(packageBindingsFilePath), "bindings_v2.json");
    }

    /// <summary>
    /// Merges `Properties` and then `MetadataV2` into one `Metadata` map. On a name clash, the
    /// value from `Properties` is kept.
    /// </summary>
    private static PackageBindingsJsonModelObsolete CreateWorkflowPackageBindingsObsolete(
        PackageBindingReference workflowPackageBindingReference)
    {
        Dictionary<string, PackageBindingsPropertiesJsonModel> metadata = null;
        GetFromProperties(ref metadata, workflowPackageBindingReference.Properties);
        GetFromProperties(ref metadata, workflowPackageBindingReference.MetadataV2);
        return new PackageBindingsJsonModelObsolete
        {
            Resource = workflowPackageBindingReference.BindingType,
            Metadata = metadata
        };
    }

    /// <summary>
    /// Flattens all workflows' lists as they are, with no deduplication, unlike `Convert`.
    /// </summary>
    private static PackageBindingsJsonFileModelObsolete ConvertObsolete(Dictionary<string, IReadOnlyCollection<PackageBindingsJsonModelObsolete>> workflowPackageBindings)
    {
        return new PackageBindingsJsonFileModelObsolete
        {
            BindingsData = new InternalPackageBindingsJsonFileDataObsolete
            {
                Resources = workflowPackageBindings.SelectMany(x => x.Value).ToList()
            }
        };
    }

    #endregion

    /// <summary>
    /// Despite the parameter name, the caller passes the obsolete "bindings_v2.json" path here.
    /// </summary>
    private void GenerateObsoleteBindingsFile(string packageBindingsFilePath, PackageBindingsJsonFileModelObsolete packageBindings)
    {
        if (packageBindings == null)
        {
            return;
        }

        try
        {
            var str = packageBindings.ToJson();
            _fileSystem.File.WriteAllText(packageBindingsFilePath, str);
        }
        catch (Exception e)
        {
            e.Trace();
            throw new InvalidOperationException(e.Message, e);
        }
    }
    #endregion
}
