/*
 * Clearing removes items one at a time from a snapshot, so subscribers get a Remove notification
 * for each item before the final Reset.
 */
using System.Collections.ObjectModel;
using System.Linq;

namespace UiPath.Studio.App.Collections
{
    public sealed class ExtendedObservableCollection<T> : ObservableCollection<T>
    {
        protected override void ClearItems()
        {
            if (Count != 0)
            {
                foreach (var item in Items.ToList())
                {
                    Remove(item);
                }
            }

            base.ClearItems();
        }
    }
}
