using System.Threading.Tasks;

namespace UiPath.Studio.Contracts
{
    /// <summary>
    /// Interface for reading from various sources
    /// </summary>
    public interface IReader
    {
        /// <summary>
        /// Reads from a path.
        /// </summary>
        /// <param name="path">The file path to read</param>
        Task<object> ReadAsync(string path);
        /// <summary>
        /// Check if a path can be read.
        /// <param name="path">The file path to be read</param>
        /// </summary>
        bool CanRead(string path);
    }
}
