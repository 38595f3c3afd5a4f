// Stand-in for System.Activities.Presentation.Model (workflow designer): the model tree the designer edits.
using System.Windows;

namespace System.Activities.Presentation.Model
{
    public abstract class ModelItem
    {
        public abstract Type ItemType { get; }

        public abstract ModelItem Parent { get; }

        public abstract ModelPropertyCollection Properties { get; }

        public abstract DependencyObject View { get; }

        public abstract ModelEditingScope BeginEdit(string description);
    }

    public abstract class ModelProperty
    {
        public abstract ModelItem Parent { get; }

        public abstract ModelItemDictionary Dictionary { get; }
    }

    public abstract class ModelPropertyCollection : IEnumerable<ModelProperty>
    {
        public ModelProperty this[string name] => Find(name);

        protected abstract ModelProperty Find(string name);

        public abstract IEnumerator<ModelProperty> GetEnumerator();

        Collections.IEnumerator Collections.IEnumerable.GetEnumerator() => GetEnumerator();
    }

    public abstract class ModelItemDictionary : ModelItem
    {
    }

    public abstract class ModelEditingScope : IDisposable
    {
        private bool _done;

        public void Complete()
        {
            if (!_done)
            {
                _done = true;
                OnComplete();
            }
        }

        public void Revert()
        {
            if (!_done)
            {
                _done = true;
                OnRevert(false);
            }
        }

        protected abstract void OnComplete();

        protected abstract void OnRevert(bool finalizing);

        public void Dispose()
        {
            Revert();
            GC.SuppressFinalize(this);
        }
    }

    public static class ModelItemExtensions
    {
        /// <summary>
        /// Finds a context only through the item's view, so an item with no WorkflowViewElement
        /// view gives null; the designer's extension takes the context from the model tree instead.
        /// </summary>
        public static EditingContext GetEditingContext(this ModelItem modelItem) =>
            (modelItem?.View as WorkflowViewElement)?.Context;
    }
}
