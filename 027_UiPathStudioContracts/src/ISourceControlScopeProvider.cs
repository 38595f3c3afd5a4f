/*
 * Creates an async-disposable scope for a folder; awaiting its disposal closes it.
 */
using System.Threading.Tasks;

namespace UiPath.Studio.Contracts
{
    public interface ISourceControlScopeProvider
    {
        Task<System.IAsyncDisposable> CreateScope(string folder);
    }
}
