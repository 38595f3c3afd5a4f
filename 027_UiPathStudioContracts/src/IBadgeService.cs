using System.Threading.Tasks;
using System.Windows.Media;

namespace UiPath.Studio.Contracts
{
    /// <summary>
    /// Used to provide a corner badge for a project trees nodes
    /// </summary>
    public interface IBadgeService<in T>
    {
        /// <summary>
        /// Get a Badge for the selected tree node
        /// </summary>
        /// <param name="item"></param>
        /// <returns></returns>
        Task<ImageSource> GetBadgeAsync(T item);
    }
}
