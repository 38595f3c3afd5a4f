using System.Threading.Tasks;

namespace UiPath.Studio.Contracts.EnvironmentSync
{
    /// <summary>
    /// Interface for handling current directory context switches.
    /// </summary>
    public interface ICurrentDirectoryHandler
    {
        /// <summary>
        /// Should push a new current directory context.
        /// </summary>
        /// <returns>Returns true if anything was changed, false otherwise.</returns>
        Task<bool> PushCurrentDirectory(string currentDirectory);

        /// <summary>
        /// Should pop a current directory context that was previously set with the same <see cref="ICurrentDirectoryContext"/> instance.
        /// </summary>
        Task PopCurrentDirectory();
    }
}
