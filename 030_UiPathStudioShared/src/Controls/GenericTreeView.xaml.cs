/*
 * A reusable tree panel built from a tree list box, a search box, a toolbar and an info bar, whose
 * behaviour is driven by whichever interfaces its DataContext implements. Dependency properties
 * set the toolbar flags and push the search hint and tooltip into the search box. Buttons added to
 * ToolbarButtons are styled and given the control's DataContext as they arrive. Keyboard,
 * double-click and default-action input on the tree is turned into execute, rename, delete or help
 * calls on an IInteractActiveItemViewModel DataContext. Calls to the IInfoBarService members are
 * passed straight to the embedded info bar.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Input;
using ActiproSoftware.Windows.Controls.Grids;
using System.Collections.ObjectModel;
using System.Collections.Specialized;
using UiPath.Studio.Contracts;
using UiPath.Studio.Shared.Interfaces;
using UiPath.Studio.Shared.Utilities;

namespace UiPath.Studio.Shared.Controls
{
    public partial class GenericTreeView : UserControl, IInfoBarService
    {

        #region dependency properties

        public static readonly DependencyProperty NoResultsControlTemplateProperty = DependencyProperty.Register(nameof(NoResultsControlTemplate),
            typeof(ControlTemplate), typeof(GenericTreeView));

        public static readonly DependencyProperty ShowCollapseAllProperty = DependencyProperty.Register(nameof(ShowCollapseAll), typeof(bool),
            typeof(GenericTreeView), new PropertyMetadata(true));

        public static readonly DependencyProperty ShowExpandAllProperty = DependencyProperty.Register(nameof(ShowExpandAll), typeof(bool),
            typeof(GenericTreeView), new PropertyMetadata(true));

        public static readonly DependencyProperty ShowRefreshProperty = DependencyProperty.Register(nameof(ShowRefresh), typeof(bool),
            typeof(GenericTreeView), new PropertyMetadata(true));

        /// <summary>
        /// The property is read-only and registered with a null default, so only code holding this
        /// key can assign it; the constructor gives each instance its own collection.
        /// </summary>
        public static readonly DependencyPropertyKey ToolbarButtonsPropertyKey =
            DependencyProperty.RegisterReadOnly(nameof(ToolbarButtons), typeof(ObservableCollection<ButtonBase>), typeof(GenericTreeView), null);

        /// <summary>
        /// PropChangedCallback runs only when the value changes, so while SearchWatermark stays at
        /// its empty default the search box keeps its own hint; SearchTooltip below behaves the
        /// same way.
        /// </summary>
        public static readonly DependencyProperty SearchWatermarkProperty = DependencyProperty.Register(nameof(SearchWatermark),
            typeof(string), typeof(GenericTreeView), new PropertyMetadata(string.Empty, PropChangedCallback));

        public static readonly DependencyProperty SearchTooltipProperty = DependencyProperty.Register(nameof(SearchTooltip),
               typeof(string), typeof(GenericTreeView), new PropertyMetadata(string.Empty, PropChangedCallback));

        #endregion

        public GenericTreeView()
        {
            // The collection is created and subscribed before InitializeComponent, so every button
            // added from then on passes through ToolbarButtons_CollectionChanged and gets styled.
            SetValue(ToolbarButtonsPropertyKey, new ObservableCollection<ButtonBase>());
            ToolbarButtons.CollectionChanged += ToolbarButtons_CollectionChanged;
            InitializeComponent();
            // These match the registered defaults but store local values, which take precedence
            // over style setters.
            ShowCollapseAll = true;
            ShowExpandAll = true;
            ShowRefresh = true;
        }

        /// <summary>
        /// Resource keys resolved with FindResource when toolbar buttons are added; FindResource
        /// throws if a key is not found in scope.
        /// </summary>
        public const string ToolbarButtonStyleKey = "ToolbarButtonStyle";
        public const string ToolbarImageButtonStyleKey = "ImageButtonStyleKey";
        public const string ToolbarToggleButtonStyleKey = "ToolbarToggleButtonStyle";

        public ControlTemplate NoResultsControlTemplate
        {
            get => (ControlTemplate)GetValue(NoResultsControlTemplateProperty);
            set => SetValue(NoResultsControlTemplateProperty, value);
        }

        public string SearchTooltip
        {
            get => (string)GetValue(SearchTooltipProperty);
            set => SetValue(SearchTooltipProperty, value);
        }

        public string SearchWatermark
        {
            get => (string)GetValue(SearchWatermarkProperty);
            set => SetValue(SearchWatermarkProperty, value);
        }

        public bool ShowCollapseAll
        {
            get => (bool)GetValue(ShowCollapseAllProperty);
            set => SetValue(ShowCollapseAllProperty, value);
        }

        public bool ShowExpandAll
        {
            get => (bool)GetValue(ShowExpandAllProperty);
            set => SetValue(ShowExpandAllProperty, value);
        }

        public bool ShowRefresh
        {
            get => (bool)GetValue(ShowRefreshProperty);
            set => SetValue(ShowRefreshProperty, value);
        }

        public ObservableCollection<ButtonBase> ToolbarButtons => (ObservableCollection<ButtonBase>)GetValue(ToolbarButtonsPropertyKey.DependencyProperty);
        public void FocusSearchControl() => SearchControl.FocusAndSelectTextBox();

        #region IInfoBarService

        /// <summary>
        /// Null while no info bar message is showing.
        /// </summary>
        public int? CurrentInfoBarMessageId => infoBar.CurrentMessageId;

        /// <summary>
        /// With a null id any message is closed; with an id, only a message whose id matches is
        /// closed.
        /// </summary>
        public void CloseInfoBar(int? id = null)
        {
            infoBar.Hide(id);
        }

        /// <summary>
        /// Returns the id to pass to CloseInfoBar later to close this particular message.
        /// </summary>
        public int ShowInfoBar(InfoBarMessage message)
        {
            return infoBar.ShowMessage(message);
        }

        #endregion

        private void ContextMenu_ContextMenuOpening(object sender, ContextMenuEventArgs e)
        {
            var containerSender = sender as FrameworkElement;

            if (containerSender?.DataContext is IContextMenuViewModel contextMenu)
            {
                // Marking the event handled stops the menu from opening, so the menu opens only
                // when ContextMenuOpening returns true.
                e.Handled = !contextMenu.ContextMenuOpening();
            }
        }

        /// <summary>
        /// Returns true only when the key was handed to the view model, so callers can use the
        /// result as e.Handled; keys other than Return, F2, Delete and F1 return false and the
        /// event keeps routing.
        /// </summary>
        private bool ProcessKeyAction(RoutedEventArgs e, Key key, object param = null)
        {
            if (!(DataContext is IInteractActiveItemViewModel viewModel))
            {
                return false;
            }

            // if no item supplied (from popup menu), find the selected tree element
            param = param ?? VisualUpwardSearch(e?.OriginalSource as DependencyObject)?.DataContext;
            // Nothing to act on when the event did not originate inside a tree item and no item
            // was supplied.
            if (param == null)
            {
                return false;
            }

            switch (key)
            {
                case Key.Return: viewModel?.ExecuteItem(param); return true;
                case Key.F2: viewModel?.RenameItem(param); return true;
                case Key.Delete: viewModel?.DeleteItem(param); return true;
                case Key.F1: viewModel?.DisplayHelpForItem(param); return true;
                default: return false;
            }
        }

        /// <summary>
        /// Static because dependency property metadata needs a static callback; the owning control
        /// arrives as d.
        /// </summary>
        private static void PropChangedCallback(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            if (!(d is GenericTreeView control))
            {
                return;
            }

            if (e.Property == SearchWatermarkProperty)
            {
                control.SearchControl.WatermarkHint = (string)e.NewValue;
            }
            else if (e.Property == SearchTooltipProperty)
            {
                control.SearchControl.ToolTip = (string)e.NewValue;
            }
        }

        /// <summary>
        /// Only Add is handled, so removing buttons or resetting the collection leaves their styles
        /// and DataContext unchanged.
        /// </summary>
        private void ToolbarButtons_CollectionChanged(object sender, NotifyCollectionChangedEventArgs e)
        {
            if (e.Action != NotifyCollectionChangedAction.Add)
            {
                return;
            }

            foreach (var addeditem in e.NewItems)
            {
                var newButton = addeditem as ButtonBase;
                if (newButton != null)
                {
                    // ToggleButton does not derive from Button, so at most one of these two styles
                    // is applied; a ButtonBase of another kind keeps its own style.
                    if (newButton is Button)
                    {
                        newButton.Style = FindResource(ToolbarButtonStyleKey) as Style;
                    }

                    if (newButton is ToggleButton)
                    {
                        newButton.Style = FindResource(ToolbarToggleButtonStyleKey) as Style;
                    }

                    // Copies the control's DataContext at the time of adding, as a local value,
                    // and only when the button has none of its own.
                    if (newButton.DataContext == null)
                    {
                        newButton.DataContext = DataContext;
                    }

                    // An Image used as button content gets the image-button style in addition to
                    // the button's own style.
                    if (newButton.Content != null && newButton.Content is Image)
                    {
                        (newButton.Content as Image).Style = FindResource(ToolbarImageButtonStyleKey) as Style;
                    }
                }
            }
        }

        private void Tree_KeyDown(object sender, KeyEventArgs e)
        {
            // Key presses are matched against the tree item that the event originated in.
            e.Handled = ProcessKeyAction(e, e.Key);
        }

        private void Search_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.Key == Key.Down)
            {
                // Down in the search box moves focus to the first tree item; the event is marked
                // handled even when the tree has no item to focus.
                var firstItem = tree.GetFirstChildOfType<TreeListBoxItem>();
                firstItem?.Focus();
                e.Handled = true;
            }
        }

        private void Tree_PreviewMouseDoubleClick(object sender, MouseButtonEventArgs e)
        {
            if (e.LeftButton == MouseButtonState.Pressed)
            {
                TreeListBoxItem item = VisualUpwardSearch(e.OriginalSource as DependencyObject);

                // This needs to be called only if the user double clicked the tree node.                
                if (item?.IsExpandable == false)
                {
                    // The return value is ignored; the event is marked handled either way.
                    ProcessKeyAction(e, Key.Return);
                    e.Handled = true;
                }
            }
        }

        private void Tree_PreviewMouseDown(object sender, MouseButtonEventArgs e)
        {
            // Right-clicking selects the item under the pointer, so the item clicked becomes the
            // selected item before any context menu opens.
            if (e.RightButton == MouseButtonState.Pressed)
            {
                TreeListBoxItem item = VisualUpwardSearch(e.OriginalSource as DependencyObject);

                if (item != null)
                {
                    item.IsSelected = true;
                }
            }
        }

        // Search up the visual tree to find the first parent TreeListBoxItem of a given item
        private TreeListBoxItem VisualUpwardSearch(DependencyObject source)
        {
            // Visual elements are walked through the visual tree and content elements through
            // their logical Parent, until a tree item or the root is reached.
            while (source != null && !(source is TreeListBoxItem))
            {
                if (source is System.Windows.Media.Visual)
                {
                    source = System.Windows.Media.VisualTreeHelper.GetParent(source);
                }
                else if (source is FrameworkContentElement)
                {
                    FrameworkContentElement element = source as FrameworkContentElement;

                    source = element.Parent;
                }
            }

            // Null when the walk reached the root without passing a tree item.
            return source as TreeListBoxItem;
        }

        private void CommandBinding_CopyExecuted(object sender, ExecutedRoutedEventArgs e)
        {
            // Handled only when the command was raised on the tree list box itself; the selected
            // item's ToString() text is copied, and nothing is copied when no item is selected.
            if (e?.OriginalSource is TreeListBox lb)
            {
                var selectedString = lb?.SelectedItem?.ToString();
                if (selectedString != null)
                {
                    RetriableClipboard.SetText(selectedString);
                }
            }
        }

        private void Tree_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            var control = sender as TreeListBox;

            // Scrolls only when exactly one item is selected; multi-selection leaves the scroll
            // position unchanged.
            if (control?.SelectedItems.Count == 1)
            {
                control.BringItemIntoView(control.SelectedItems[0]);
            }
        }

        private void Tree_ItemDefaultActionExecuting(object sender, TreeListBoxItemEventArgs e)
        {
            if (!(DataContext is IInteractActiveItemViewModel viewModel))
            {
                return;
            }

            // The tree's default action on an item reaches the same ExecuteItem call as the Return
            // key.
            viewModel.ExecuteItem(e.Item);
        }

        private void SearchControl_ClearSearch(object sender, RoutedEventArgs e)
        {
            if (!(DataContext is ISearchableViewModel viewModel))
            {
                return;
            }

            // Clearing the search box is passed to a DataContext implementing
            // ISearchableViewModel; other data contexts ignore it.
            viewModel.ClearSearch();
        }
    }

}
