using System.Threading.Tasks;

namespace UiPath.Studio.Contracts
{ 
    /// <summary>
    /// Used when <see cref="IFactory{TItem,TTemplate}"/> opens items asynchronously.
    /// When opening items asynchronously there are two separate moments we should support - "Creation of opened item" and "Population of item data".
    /// An example is opening of generic document items: On first stage task an item is already created, not completely loaded but already populated in the UI
    /// On second stage task the item data is populated and IsLoaded becomes true.
    /// </summary>
    /// <typeparam name="TItem">Opened item type.</typeparam>
    public interface IFactoryOpenResult<out TItem> where TItem : IPersistableItem
    {
        /// <summary>
        /// Opened item.
        /// </summary>
        TItem Value { get; }

        /// <summary>
        /// Task for first stage of item opening.
        /// </summary>
        Task FirstStageTask { get; }

        /// <summary>
        /// Task for second stage of item opening.
        /// </summary>
        Task SecondStageTask { get; }

        /// <summary>
        /// File path to be redirected to.
        /// </summary>
        IFactoryOpenRedirect Redirect { get; }
    }
}
