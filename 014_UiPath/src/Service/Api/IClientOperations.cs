/*
 * Defines an asynchronous operations contract that extends IAgentOperations and
 * ISettingsOperations. It adds calls for jobs, persistence files, server connection, settings,
 * feeds, process details, packages, user status and tokens, and every member returns a Task.
 */
using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;
using UiPath.Ipc;
using UiPath.Models;

namespace UiPath.Service.Api
{
    public interface IClientOperations : IAgentOperations, ISettingsOperations
    {
        Task<bool> StartJob(StartJobArgs args);
        Task RemovePersistenceFile(PersistenceIdMessage message);
        Task<bool> ConnectToServerOld(ConnectionInfoMessage message);
        Task<bool> DisconnectFromServerOld(Message message = null);
        Task<object> GetSettingValue(GetSettingArgs args);
        Task<bool> SetSettingValue(SetSettingArgs args);
        Task<string> GetRobotVersion();
        Task<IReadOnlyCollection<NuGetFeed>> GetFeeds(Message message = null);
        Task<PublishedProcess> GetProcessDetailsById(GetProcessDetailsByIdArgs args);
        Task<bool> PublishPackage(PublishPackageArgs args);
        /// <summary>
        /// Only this method and GetUserAuthenticationToken take a CancellationToken, and it
        /// defaults to none, so callers may omit it.
        /// </summary>
        Task<UserStatus> GetUserStatus(Message message = null, CancellationToken ct = default);
        Task<string> GetUserAuthenticationToken(Message message = null, CancellationToken ct = default);
        Task<string> GetAccessToken(GetAccessTokenArgs args);
        Task<string> GetResourceUrl(GetResourceUrlArgs args);
    }
}
