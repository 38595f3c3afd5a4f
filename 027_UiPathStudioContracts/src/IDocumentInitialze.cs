using System.Threading.Tasks;
namespace UiPath.Studio.Contracts
{
    /// <summary>
    /// Interface for custom initialization logic of <see cref="IDocument"/>s.
    /// </summary>
    public interface IDocumentInitialze
    {
        /// <summary>
        /// Called when a new document is created using this <see cref="IDocumentInitialze"/>.
        /// </summary>
        Task Initialize();

        /// <summary>
        /// Signals this that its <see cref="Initialize"/> method should stop executing if it has not completed execution yet.
        /// </summary>
        void CancelInitialization();
    }
}
