/*
 * Clears by removing items one at a time, so listeners get a Remove notification for each item and
 * not only the base Reset.
 */
using System.Collections.ObjectModel;
using System.Linq;

namespace UiPath.Studio.Shared
{
    public class ExtendedObservableCollection<T> : ObservableCollection<T>
    {
        protected override void ClearItems()
        {
            if (Count != 0)
            {
                // A snapshot is needed because Remove changes Items during the loop.
                var items = Items.ToList();
                foreach (var item in items)
                {
                    Remove(item);
                }
            }
            base.ClearItems();
        }
    }
}
