/*
 * Runs a workflow-model query without throwing. It checks the service is available, then gathers
 * every result chunk into one list. Each chunk's wrapped model is unwrapped as WorkflowModel, and
 * entries that are null or of another type are dropped. Any exception is traced and turned into
 * (false, null).
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using UiPath.Shared;
using UiPath.Studio.DataBaseServer.Shared.Models.JobArgs;
using UiPath.Studio.DataBaseServer.Shared.Models.Workflow;
using UiPath.Studio.DataBaseServer.Shared.Services;

namespace UiPath.Studio.DataBaseServer.Shared.Extensions;

public static class DataBaseQueryServiceExtensions
{
    /// <summary>
    /// The models of the workflows; (false, null) where the service is missing, has no project or the query fails.
    /// </summary>
    public static async Task<(bool Success, IReadOnlyCollection<WorkflowModel> Models)> TryGetWorkflowModels(
        this IDataBaseQueryService dataBaseQueryService, IReadOnlyCollection<string> workflows, CancellationToken cancellationToken = default)
    {
        // A null service also lands here, since the null-conditional gives null, which is not
        // true.
        if (dataBaseQueryService?.IsAvailble != true)
        {
            return (false, null);
        }

        var models = new List<WorkflowModel>();
        try
        {
            // Each chunk appends to models, so the list is complete only once the awaited query
            // has ended.
            await dataBaseQueryService.Query(new QueryWorkflowModelArgs { Workflows = workflows }, new DataBaseServiceCallArgs<QueryWorkflowModelResult>
            {
                CancellationToken = cancellationToken,
                OnResultChunkReceived = batch => models.AddRange(batch.Select(r => r.WorkflowModel?.Unwrap<WorkflowModel>()).Where(m => m != null))
            });
            return (true, models);
        }
        catch (Exception e)
        {
            // Cancellation ends here too, so a cancelled call returns (false, null) instead of
            // throwing.
            e.Trace();
            return (false, null);
        }
    }
}
