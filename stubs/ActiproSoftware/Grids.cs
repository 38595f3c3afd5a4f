// Stand-in for the control suite's tree list box (ActiproSoftware.Windows.Controls.Grids): a list of
// tree items whose drag and drop goes through an item adapter.
using System.Windows;
using System.Windows.Controls;

namespace ActiproSoftware.Windows.Controls.Grids
{
    public enum TreeItemDropArea
    {
        None,
        Before,
        On,
        After,
    }

    public class TreeListBoxItemEventArgs : RoutedEventArgs
    {
        public TreeListBoxItemEventArgs(RoutedEvent routedEvent, object item) : base(routedEvent) => Item = item;

        public object Item { get; }
    }

    public class TreeListBoxItem : ListBoxItem
    {
        public static readonly DependencyProperty IsExpandableProperty = DependencyProperty.Register(
            nameof(IsExpandable), typeof(bool), typeof(TreeListBoxItem));

        public bool IsExpandable
        {
            get => (bool)GetValue(IsExpandableProperty);
            set => SetValue(IsExpandableProperty, value);
        }
    }

    /// <summary>Decides how the items of a tree list box are dragged and dropped.</summary>
    public class TreeListBoxItemAdapter
    {
        public virtual DragDropEffects InitializeDataObject(TreeListBox sourceControl, IDataObject dataObject, IEnumerable<object> items) =>
            DragDropEffects.None;

        public virtual TreeItemDropArea OnDragOver(DragEventArgs e, TreeListBox targetControl, object targetItem, TreeItemDropArea dropArea) =>
            TreeItemDropArea.None;

        public virtual void OnDrop(DragEventArgs e, TreeListBox targetControl, object targetItem, TreeItemDropArea dropArea)
        {
        }
    }

    public class TreeListBox : ListBox
    {
        public static readonly RoutedEvent ItemDefaultActionExecutingEvent = EventManager.RegisterRoutedEvent(
            nameof(ItemDefaultActionExecuting), RoutingStrategy.Bubble, typeof(EventHandler<TreeListBoxItemEventArgs>), typeof(TreeListBox));

        public TreeListBox() => AllowDrop = true;

        public TreeListBoxItemAdapter ItemAdapter { get; set; } = new TreeListBoxItemAdapter();

        public event EventHandler<TreeListBoxItemEventArgs> ItemDefaultActionExecuting
        {
            add => AddHandler(ItemDefaultActionExecutingEvent, value);
            remove => RemoveHandler(ItemDefaultActionExecutingEvent, value);
        }

        public void BringItemIntoView(object item) => ScrollIntoView(item);

        protected override bool IsItemItsOwnContainerOverride(object item) => item is TreeListBoxItem;

        protected override DependencyObject GetContainerForItemOverride() => new TreeListBoxItem();

        protected override void OnMouseDoubleClick(System.Windows.Input.MouseButtonEventArgs e)
        {
            base.OnMouseDoubleClick(e);
            if (SelectedItem != null)
            {
                RaiseEvent(new TreeListBoxItemEventArgs(ItemDefaultActionExecutingEvent, SelectedItem));
            }
        }

        protected override void OnDragOver(DragEventArgs e)
        {
            base.OnDragOver(e);
            var target = TargetItem(e);
            // Only On over an item or None elsewhere is passed; Actipro's control also reports
            // Before and After from the pointer's position, which never occur here.
            ItemAdapter?.OnDragOver(e, this, target, target == null ? TreeItemDropArea.None : TreeItemDropArea.On);
            e.Handled = true;
        }

        protected override void OnDrop(DragEventArgs e)
        {
            base.OnDrop(e);
            var target = TargetItem(e);
            ItemAdapter?.OnDrop(e, this, target, target == null ? TreeItemDropArea.None : TreeItemDropArea.On);
            e.Handled = true;
        }

        protected override void OnPreviewMouseMove(System.Windows.Input.MouseEventArgs e)
        {
            base.OnPreviewMouseMove(e);
            if (e.LeftButton == System.Windows.Input.MouseButtonState.Pressed && SelectedItems.Count > 0 && ItemAdapter != null)
            {
                var data = new DataObject();
                var effects = ItemAdapter.InitializeDataObject(this, data, SelectedItems.Cast<object>().ToList());
                if (effects != DragDropEffects.None)
                {
                    DragDrop.DoDragDrop(this, data, effects);
                }
            }
        }

        private object TargetItem(DragEventArgs e)
        {
            var element = e.OriginalSource as DependencyObject;
            while (element != null && element is not TreeListBoxItem)
            {
                element = System.Windows.Media.VisualTreeHelper.GetParent(element);
            }
            return element == null ? null : ItemContainerGenerator.ItemFromContainer(element);
        }
    }
}
