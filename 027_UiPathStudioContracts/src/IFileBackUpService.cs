/*
 * Starts and asynchronously stops file backup, and tries to recover files under a project root.
 */
using System.Threading.Tasks;

namespace UiPath.Studio.Contracts
{
    public interface IFileBackUpService
    {
        void Start();

        Task Stop();

        Task TryRecoverFiles(string projectRootPath);
    }
}
