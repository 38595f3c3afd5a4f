/*
 * Answers queries about a project's workflow files from models it reads through
 * WorkflowModelReader. Init loads the given assemblies, sets the project folder and clears the
 * cache, and Query throws until Init has set a folder. For each workflow in a query, GetModel
 * resolves it under the project folder. It reuses the cached model while the file's last write
 * time is unchanged and reads it again otherwise. Answer then turns the model into the result
 * matching the query's argument type, and all results of one query reach the callback in a single
 * chunk.
 */
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.IO.Abstractions;
using System.Linq;
using System.Threading.Tasks;
using UiPath.Shared;
using UiPath.Studio.Activities.Api.PackageBindings;
using UiPath.Studio.DataBaseServer.Services.Interfaces;
using UiPath.Studio.DataBaseServer.Shared;
using UiPath.Studio.DataBaseServer.Shared.Models.JobArgs;
using UiPath.Studio.DataBaseServer.Shared.Models.Workflow;
using UiPath.Studio.DataBaseServer.Shared.Services;
using UiPath.Studio.Plugin.Workflow.Shared.Api;

namespace UiPath.Studio.DataBaseServer.Services;

/// <summary>
/// The database service in this process: reads the project's workflows as queries ask for them and
/// keeps each model until its file changes.
/// </summary>
public sealed class DataBaseService : IDataBaseService
{
    /// <summary>
    /// Compared with the last dot-separated part of an activity's type name, so the namespace does
    /// not matter.
    /// </summary>
    private const string InvokeWorkflowFileType = "InvokeWorkflowFile";
    private const string WorkflowFileNameProperty = "WorkflowFileName";

    private readonly IFileSystem _fileSystem;
    private readonly IAssemblyLoader _assemblyLoader;
    private readonly WorkflowModelReader _reader;
    /// <summary>
    /// Keyed by full path, ignoring case, so "Main.xaml" and "main.xaml" share an entry; each entry
    /// keeps the write time it was read at.
    /// </summary>
    private readonly ConcurrentDictionary<string, (DateTime Written, WorkflowModel Model)> _models = new(StringComparer.OrdinalIgnoreCase);
    private string _projectFolder;

    public DataBaseService(IFileSystem fileSystem, IAssemblyLoader assemblyLoader, IPackageBindingsApiService packageBindingsService)
    {
        _fileSystem = fileSystem;
        _assemblyLoader = assemblyLoader;
        // The reader asks by activity type name; this keeps every registered entry with that exact
        // name and flattens their metadata. Without a bindings service the whole chain yields
        // null, which the reader takes as no bindings.
        _reader = new WorkflowModelReader(fileSystem, type => packageBindingsService?.EnumerateMetadata()
            .Where(m => m.Item1 == type)
            .SelectMany(m => m.Item2)
            .ToList());
    }

    /// <summary>
    /// True once Init has run with a non-null project folder; Init with a null folder leaves the
    /// service unavailable.
    /// </summary>
    public bool IsAvailble => _projectFolder != null;

    public Task Init(DataBaseServerInitArgs args, DataBaseServiceCallArgs callArgs)
    {
        // A null assembly list loads nothing.
        _assemblyLoader?.LoadAssemblies(args.Assemblies ?? []);
        _projectFolder = args.ProjectFolder;
        // Clearing drops models read for an earlier project or before these assemblies were
        // loaded.
        _models.Clear();
        return Task.CompletedTask;
    }

    public Task Query<TArgs, TResult>(TArgs args, DataBaseServiceCallArgs<TResult> callArgs) where TArgs : QueryArgs<TResult>
    {
        if (!IsAvailble)
        {
            throw new InvalidOperationException("The database service has no project: Init was not called.");
        }

        var results = new List<TResult>();
        foreach (var workflow in args.Workflows ?? [])
        {
            // Cancellation is checked between files, not during a read; a cancelled query sends no
            // chunk.
            callArgs?.CancellationToken.ThrowIfCancellationRequested();
            var model = GetModel(workflow);
            // Missing or unreadable files are skipped, so there can be fewer results than
            // workflows asked for.
            if (model != null)
            {
                // Answer's object must be a TResult: an argument type paired with another result
                // type fails this cast.
                results.Add((TResult)Answer(args, workflow, model));
            }
        }

        // Sent once with every result; a query with no workflows sends an empty list.
        callArgs?.OnResultChunkReceived?.Invoke(results);
        return Task.CompletedTask;
    }

    /// <summary>
    /// InvokerFileName carries the workflow as the query named it, not the resolved full path.
    /// </summary>
    private object Answer(object args, string workflow, WorkflowModel model) => args switch
    {
        QueryWorkflowModelArgs => new QueryWorkflowModelResult { WorkflowModel = new ModelWrapper(model) },
        QueryReferencedFilesArgs => new QueryReferencedFilesResult { InvokerFileName = workflow, References = GetReferencedFiles(model) },
        QueryPackageBindingReferencesArgs => new QueryPackageBindingReferencesResult { InvokerFileName = workflow, References = GetPackageBindings(model) },
        _ => throw new NotSupportedException($"The database service has no query {args.GetType().Name}.")
    };

    /// <summary>The model of a workflow file, read anew when the file changed; null where it is missing or can't be read.</summary>
    private WorkflowModel GetModel(string workflow)
    {
        // Project folder C:\P and workflow "Sub\A.xaml" give C:\P\Sub\A.xaml; a rooted workflow
        // path replaces the folder.
        var path = _fileSystem.Path.GetFullPath(_fileSystem.Path.Combine(_projectFolder, workflow));
        if (!_fileSystem.File.Exists(path))
        {
            return null;
        }

        // Only the write time is checked: a change that keeps the same time is not seen.
        var written = _fileSystem.File.GetLastWriteTimeUtc(path);
        if (_models.TryGetValue(path, out var cached) && cached.Written == written)
        {
            return cached.Model;
        }

        try
        {
            var model = _reader.Read(path, _projectFolder);
            _models[path] = (written, model);
            return model;
        }
        catch (Exception e)
        {
            // A failed read is traced and not cached, so the next query reads the file again.
            e.Trace(nameof(DataBaseService));
            return null;
        }
    }

    /// <summary>The files the workflow invokes; a literal file name is taken relative to the project folder, with either separator.</summary>
    private IReadOnlyCollection<FileReference> GetReferencedFiles(WorkflowModel model) =>
        Activities(model.Root)
            .Where(a => a.Type != null && a.Type.Split('.').Last() == InvokeWorkflowFileType)
            .Select(a => a.Arguments.Concat<Analyzer.Models.IMemberModel>(a.Properties).OfType<MemberModel>().FirstOrDefault(m => m.Name == WorkflowFileNameProperty))
            .Where(m => !string.IsNullOrEmpty(m?.DefinedExpression))
            .Select(m => new FileReference
            {
                ReferencedFileName = m.IsLiteral
                    ? _fileSystem.Path.GetFullPath(_fileSystem.Path.Combine(_projectFolder, m.DefinedExpression.Replace('\\', _fileSystem.Path.DirectorySeparatorChar)))
                    : m.DefinedExpression,
                HasLiteralExpression = m.IsLiteral
            })
            .ToList();

    /// <summary>
    /// Bindings of every activity in the tree, in walk order, each copied into a new
    /// PackageBindingReference.
    /// </summary>
    private static IReadOnlyCollection<PackageBindingReference> GetPackageBindings(WorkflowModel model) =>
        Activities(model.Root)
            .SelectMany(a => a.PackageBindings ?? [])
            .Select(b =>
            {
                var reference = new PackageBindingReference();
                reference.CopyFrom(b);
                return reference;
            })
            .ToList();

    /// <summary>
    /// Walks the tree parent first, then each child's subtree in order; a null root yields nothing,
    /// and every node's Children must be non-null.
    /// </summary>
    private static IEnumerable<Analyzer.Models.IActivityModel> Activities(Analyzer.Models.IActivityModel activity) =>
        activity == null ? [] : new[] { activity }.Concat(activity.Children.SelectMany(Activities));
}
