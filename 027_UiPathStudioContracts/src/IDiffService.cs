/*
 * Runs a normal diff or a whole-file diff under a title, each completing with a bool, and accepts
 * factory registrations.
 */
using System.Threading.Tasks;

namespace UiPath.Studio.Contracts
{
    public interface IDiffService
    {
        Task<bool> Diff(string title, params DiffFileInfo[] files);

        Task<bool> WholeFileDiff(string title, params DiffFileInfo[] files);

        void RegisterFactory(IDiffFactory factory);
    }
}
