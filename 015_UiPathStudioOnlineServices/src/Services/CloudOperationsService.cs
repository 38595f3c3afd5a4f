/*
 * Reports whether Studio is cloud-connected by asking the studio operations for robot info and
 * treating a robot that isn't offline as connected; any exception is traced and counts as not
 * connected.
 */
using System.Threading.Tasks;
using UiPath.Service.Api;
using UiPath.Shared;

namespace UiPath.Studio.OnlineServices.Services
{
    public sealed class CloudOperationsService : ICloudOperationsService
    {
        private readonly IStudioOperations _studioOperations;

        public CloudOperationsService(IStudioOperations studioOperations)
            => _studioOperations = studioOperations;

        public async Task<bool> IsCloudConnected()
        {
            try
            {
                var robotInfo = await _studioOperations.GetRobotInfoCore(new StudioAgentMessage());
                return !robotInfo.Offline;
            }
            catch (System.Exception e)
            {
                e.Trace();
                return false;
            }
        }
    }
}
