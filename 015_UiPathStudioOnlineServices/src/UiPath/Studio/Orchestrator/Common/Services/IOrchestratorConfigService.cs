using UiPath.Studio.OnlineServices.Models;

namespace UiPath.Studio.Orchestrator.Common.Services
{
    /// <summary>The orchestration server folder that publishing targets.</summary>
    public interface IOrchestratorConfigService
    {
        IOrchestratorFolder GetCurrentOrchestratorFolder();
    }
}
