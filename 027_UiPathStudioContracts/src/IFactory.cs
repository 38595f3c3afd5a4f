using System.Threading.Tasks;

namespace UiPath.Studio.Contracts
{
    public interface IFactory<TItem, TTemplate> where TItem : IPersistableItem where TTemplate : ITemplate
    {
        /// <summary>
        /// Id of the factory. Used as id by FactoryCollection
        /// </summary>
        string FactoryId { get; }

        /// <summary>
        /// Creates a new <see cref="TItem" />.
        /// </summary>
        /// <param name="template">The template for the <see cref="TItem" />.</param>
        /// <returns>Returns the newly created <see cref="TItem" />.</returns>
        Task<TItem> CreateNewAsync(TTemplate template);

        /// <summary>
        /// Returns an instance of <see cref="PersistenceOptions" />. That defines what the factory can open.
        /// </summary>
        /// <returns>An instance of <see cref="PersistenceOptions" />.</returns>
        PersistenceOptions GetOpenOptions();

        /// <summary>
        /// Returns an instance of <see cref="PersistenceOptions" />. That defines what the factory can save.
        /// </summary>
        /// <returns>An instance of <see cref="PersistenceOptions" />.</returns>
        PersistenceOptions GetSaveOptions(TItem doc);

        /// <summary>
        /// Opens new TItem from file path.
        /// </summary>
        /// <param name="path">The object file path.</param>
        /// <param name="options">Document open options.</param>
        /// <returns>Instance of TItem.</returns>
        Task<IFactoryOpenResult<TItem>> OpenAsync(string path, IOpenOptions options = null);

        /// <summary>
        /// Saves an instance of <see cref="IPersistableItem" />.
        /// </summary>
        /// <param name="item">The <see cref="TItem" /> to save.</param>
        /// <param name="info">Information about save process.</param>
        Task SaveAsync(TItem item, SaveInformation info);
    }
}
