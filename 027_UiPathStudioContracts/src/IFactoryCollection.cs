using System.Collections.Generic;
using System.Threading.Tasks;
namespace UiPath.Studio.Contracts
{
    public interface IFactoryCollection<TItem, TFactory, TTemplate> where TItem : IPersistableItem where TFactory : IFactory<TItem, TTemplate> where TTemplate : ITemplate
    {
        /// <summary>
        /// Creates a new <see cref="TItem" />.
        /// </summary>
        /// <param name="template">The template for the <see cref="TItem" />.</param>
        /// <returns>Returns the newly created <see cref="TItem" />.</returns>
        Task<TItem> CreateNewAsync(TTemplate template);

        /// <summary>
        /// Gets options that define what files this factory can open.
        /// </summary>
        IEnumerable<PersistenceOptions> GetOpenOptions();

        /// <summary>
        /// Gets options that define what files this factory can save.
        /// </summary>
        IEnumerable<PersistenceOptions> GetSaveOptions(TItem item);

        /// <summary>
        /// Opens file. File type is resolved compared to opening file path.
        /// </summary>
        /// <param name="openInfo">Information about the file to open.</param>
        Task<TItem> OpenAsync(OpenInformation openInfo);

        /// <summary>
        /// Registers the specified <see cref="TFactory" />.
        /// </summary>
        /// <param name="factory">The <see cref="TItem" /> factory to register.</param>
        void RegisterFactory(TFactory factory);

        /// <summary>
        /// Registers the specified <see cref="IReader" />.
        /// </summary>
        /// <param name="reader">The reader to register.</param>
        void RegisterReader(IReader reader);

        /// <summary>
        /// Saves the specified <see cref="TItem" />. If the item has never been saved before, it uses the first ISaveOptions capable of saving the item to present a save dialog to the user, allowing them to set the file name.
        /// </summary>
        /// <param name="item">The <see cref="TItem" /> to save</param>
        Task SaveAsync(TItem item, SaveInformation info = null);

        /// <summary>
        /// Unregisters the specified <see cref="TFactory" />.
        /// </summary>
        /// <param name="factory">The <see cref="TItem" /> factory to unregister.</param>
        void UnregisterFactory(TFactory factory);

        Task<IFactory<TItem, TTemplate>> ResolveFactory(OpenInformation openInfo);
    }
}
