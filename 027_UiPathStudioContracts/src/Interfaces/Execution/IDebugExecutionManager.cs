/*
 * Adds to the execution manager a check and an async step for going to the execution point.
 */
using System.Threading.Tasks;

namespace UiPath.Studio.Contracts.Interfaces.Execution
{
    public interface IDebugExecutionManager : IExecutionManagerService
    {
        bool CanGoToExecutionPoint();

        Task GoToExecutionPointAsync();
    }
}
