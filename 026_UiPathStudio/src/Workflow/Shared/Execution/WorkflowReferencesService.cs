/*
 * Expands a set of workflow files into every file they reference, directly or through other files,
 * by querying a database service in rounds. Each round sends only the paths found in the previous
 * round, and result chunks append newly seen paths to both the pending and accumulated lists. If
 * the service is missing or unavailable, or any reference is not a literal, the result is flagged
 * as the entire project instead.
 */
using System.IO.Abstractions;
using UiPath.Shared.Extensions;
using UiPath.Studio.DataBaseServer.Shared.Models.JobArgs;
using UiPath.Studio.DataBaseServer.Shared.Services;

namespace UiPath.Studio.Workflow.Shared.Execution;

public sealed class WorkflowReferencesService : IWorkflowReferencesService
{
    private readonly Func<IDataBaseQueryService> _dbQueryServiceFunc;
    private readonly IFileSystem _fileSystem;
    private readonly IPerformanceLog _performanceLog;

    public WorkflowReferencesService(
        Func<IDataBaseQueryService> dbQueryServiceFunc,
        IFileSystem fileSystem,
        IPerformanceLog performanceLog)
    {
        _dbQueryServiceFunc = dbQueryServiceFunc;
        _fileSystem = fileSystem;
        _performanceLog = performanceLog;
    }

    public async Task<WorkflowReferences> GetWorkflowReferences(IReadOnlyCollection<string> documentFilePaths, string projectDir, CancellationToken ct = default)
    {
        using var _ = _performanceLog.TrackInterval($"Documents: {documentFilePaths.Count}", nameof(GetWorkflowReferences));
        // Referenced file names are combined with projectDir below, so a null or empty directory
        // is rejected up front.
        if (String.IsNullOrEmpty(projectDir))
            throw new NotSupportedException();

        var result = new WorkflowReferences();
        if (documentFilePaths.Count == 0)
            return result;

        // The factory runs on every call; a null service or one not reporting availability falls
        // back to the entire-project result.
        var dbQueryService = _dbQueryServiceFunc.Invoke();
        if (dbQueryService?.IsAvailble != true)
        {
            result.IsEntireProject = true;
            return result;
        }
        // Starts with the inputs and doubles as the visited set, so each discovered path is
        // queried at most once and reference cycles still end.
        var itemsToValidate = new List<string>(documentFilePaths);
        var pendingQueryFiles = new List<string>(documentFilePaths);
        while (pendingQueryFiles.Any() && !result.IsEntireProject)
        {
            // Snapshot then clear, so the chunk callback can queue the next round while this
            // round's list stays fixed. Example: A references B, and B references C; the rounds
            // query [A], then [B], then [C], and end with [A, B, C].
            var batchQuery = pendingQueryFiles.ToList();
            pendingQueryFiles.Clear();
            await dbQueryService.Query<QueryReferencedFilesArgs, QueryReferencedFilesResult>(new QueryReferencedFilesArgs
            {
                Workflows = batchQuery
            }, new DataBaseServiceCallArgs<QueryReferencedFilesResult>
            {
                CancellationToken = ct,
                OnResultChunkReceived = batch =>
                {
                    // One non-literal reference anywhere in a chunk makes the file set unknowable,
                    // and the loop condition then stops further rounds.
                    if (
                       batch.SelectMany(r => r.References)
                            .Any(r => r.HasLiteralExpression == false))
                    {
                        // it means we cannot restrict the scope of code analysis
                        result.IsEntireProject = true;
                        return;
                    }
                    foreach (var item in batch)
                        foreach (var path in item.References.Select(r => _fileSystem.Path.Combine(projectDir, r.ReferencedFileName)))
                        {
                            // Matching uses IsPathEqual in a linear scan rather than plain string
                            // equality.
                            if (!itemsToValidate.Any(p => p.IsPathEqual(path)))
                            {
                                pendingQueryFiles.Add(path);
                                itemsToValidate.Add(path);
                            }
                        }
                }
            });
        }


        // When flagged, Workflows keeps its empty default.
        if (!result.IsEntireProject)
            result.Workflows = itemsToValidate;
        return result;
    }

    public delegate IWorkflowReferencesService Factory(Func<IDataBaseQueryService> dbQueryServiceFunc);
}
