using System.Threading.Tasks;
using UiPath.Studio.DataBaseServer.Shared.Models.JobArgs;

namespace UiPath.Studio.DataBaseServer.Shared.Services;

/// <summary>
/// Answers queries about the workflows of the open project. Results come in chunks through
/// <see cref="DataBaseServiceCallArgs{TResult}.OnResultChunkReceived"/>; the task ends when all have come.
/// </summary>
public interface IDataBaseQueryService
{
    /// <summary>True once the service knows its project (after Init).</summary>
    bool IsAvailble { get; }

    Task Query<TArgs, TResult>(TArgs args, DataBaseServiceCallArgs<TResult> callArgs) where TArgs : QueryArgs<TResult>;
}

/// <summary>
/// The database service: queries, once it has been told the project folder and the assemblies its
/// workflows use.
/// </summary>
public interface IDataBaseService : IDataBaseQueryService
{
    Task Init(DataBaseServerInitArgs args, DataBaseServiceCallArgs callArgs);
}
